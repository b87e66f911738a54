namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    using System;
    using System.Xml.Serialization;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Archivable proxy of an interface type.
    /// </summary>
    [Serializable]
    [ArchiveType(40002)]
    [XmlInclude(typeof(SerialInterfaceProxy))]
    public abstract class InterfaceTypeProxy
    {
        protected InterfaceTypeProxy(InterfaceType interfaceType)
        {
            InterfaceType = interfaceType;
        }

        [XmlIgnore]
        public InterfaceType InterfaceType { get; }
    }

    [Serializable]
    [ArchiveType(40005)]
    public class PCInterfaceProxy : SerialInterfaceProxy
    {
        public PCInterfaceProxy()
            : base(new PCInterface())
        {
        }

        public PCInterfaceProxy(PCInterface pcInterface)
            : base(pcInterface)
        {
        }
    }
}
