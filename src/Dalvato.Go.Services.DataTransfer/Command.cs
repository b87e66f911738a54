namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// The command codes the pull server's states accept and send, by the names the states use;
    /// the values are those of <see cref="CommandCodes"/>. The shortcut and not-authenticated
    /// commands are the real-time request and keep-alive codes received before authentication.
    /// </summary>
    public enum Command : byte
    {
        GetConfiguration = CommandCodes.ConfigurationRequest,
        DataRequest = CommandCodes.HistoricalDataRequest,
        RealTimeRequest = CommandCodes.RealTimeDataRequest,
        RealTimeRequestShortcut = CommandCodes.RealTimeDataRequest,
        ConfigureRealTime = CommandCodes.RealTimeConfigure,
        ReadParameters = CommandCodes.ReadParametersRequest,
        WriteParameters = CommandCodes.WriteParametersRequest,
        ExecuteCommands = CommandCodes.ExecuteCommandsRequest,
        GetSystemInfo = CommandCodes.GetSystemInfoRequest,
        UpdateClock = CommandCodes.UpdateClock,
        ReadValues = CommandCodes.ReadValuesRequest,
        WriteValues = CommandCodes.WriteValuesRequest,
        ConfigurationChangeRequest = CommandCodes.ConfigurationChangeRequest,
        AuthRequest = CommandCodes.AuthenticationRequest,
        AuthChallenge = CommandCodes.AuthenticationChallenge,
        AuthResponse = CommandCodes.AuthenticationResponse,
        OpenConnectionToRemote = CommandCodes.OpenConnection,
        KeepAlive = CommandCodes.KeepAlive,
        KeepAliveNotAuthenticated = CommandCodes.KeepAlive
    }
}
