namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    /// <summary>
    /// The log and exception texts of the memory map.
    /// </summary>
    internal static class Resources
    {
        internal const string ExceptionBufferOverflow = "Buffer overflow";
        internal const string MsgErrorHighLevelRegisterRead = "Error reading a high level register";
        internal const string MsgErrorHighLevelRegisterNotEnoughDataIsSent = "Not enough data for a high level register";
    }
}
