namespace Dalvato.Go.BusinessObjects.Connections {
    /// <summary>
    /// A network adapter of this machine, by the adapter's name. Ethernet connections take that
    /// name as their IP name.
    /// </summary>
    public class EthernetMedium : Medium {
        public EthernetMedium(string name) : base(name) {
        }

        protected override bool SpecializedEquals(Medium other) {
            return true;
        }
    }
}
