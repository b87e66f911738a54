namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Which part of the architecture is able to start a data transfer in communications with other parts of the architecture
    /// </summary>
    public enum DataTransferInitiative
    {
        /// <summary>
        /// Implicitly numbered 0 to 2. ClientAndServer is its own value and not a bitwise
        /// combination.
        /// </summary>
        Client,
        Server,
        ClientAndServer,
        // The names the settings and the services' start use: in pull mode the remote side pulls
        // from this server.
        Both = ClientAndServer,
        Pull = Server
    }
}
