namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    /// <summary>
    /// The log texts of the field buses.
    /// </summary>
    internal static class Strings
    {
        internal const string BytesReceivedAndDiscarded = "Bytes received out of turn were discarded";

        internal const string SocketReceiveException = "Receiving from the socket failed:";
    }
}
