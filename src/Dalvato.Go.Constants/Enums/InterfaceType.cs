namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// The type numbers an interface carries in the stored interface settings XML (the "type"
    /// attribute of the Interface element), in the order the settings readers number them.
    /// </summary>
    public enum InterfaceType
    {
        LanAdapter = 0,
        SerialInterface = 1,
        PCInterface = 2,
        SMInterface = 3,
        ModbusTcpIpInterface = 4
    }
}
