namespace Dalvato.Go.BusinessObjects.Connections {
    using Settings;

    /// <summary>
    /// A modem answering AT commands on a serial port: the port and its settings the modem
    /// connections open it with, and the name of the RAS device dial-up (PPP) connections use.
    /// Two modem media are the same when they sit on the same port.
    /// </summary>
    public class ATModemMedium : Medium {
        public ATModemMedium(string name) : base(name) {
        }

        public string ComName { get; set; }

        public FullSerialPortSettings PortSettings { get; set; }

        public string RASName { get; set; }

        protected override bool SpecializedEquals(Medium other) {
            return ComName == ((ATModemMedium)other).ComName;
        }
    }
}
