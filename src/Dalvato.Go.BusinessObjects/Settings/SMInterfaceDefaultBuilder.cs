using System.IO.Ports;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// Builds the serial (SM) interface a new network gets on a COM port: 9600 baud, 8 data bits,
    /// even parity, one stop bit (the fieldbus scan's 8E1), interface address 0.
    /// </summary>
    public static class SMInterfaceDefaultBuilder
    {
        public static SMInterface CreateDeafultComInterface(string comName)
        {
            return new SMInterface
            {
                ComName = comName,
                InterfaceAddress = 0,
                PortSettings = new FullSerialPortSettings(9600, Parity.Even, 8, StopBits.One)
            };
        }
    }
}
