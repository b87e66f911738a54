using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD
{
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

    /// <summary>
    /// An item of a driver's remote visual display (RVD): its id, its label and the condition
    /// under which the device has it.
    /// </summary>
    [Serializable]
    [ArchiveType(35000)]
    [XmlInclude(typeof(PublicRVDItem))]
    [XmlInclude(typeof(BufferDisplayPrereadSpecification))]
    [XmlInclude(typeof(RVDRefresherItemSpecification))]
    [XmlInclude(typeof(RvdInitializationItemSpecification))]
    public abstract class RVDItemSpecification
    {
        private const uint ID_PID = 1;
        private const uint LABEL_PID = 2;
        private const uint EXISTENCE_PID = 3;

        [ArchiveProperty(ID_PID)]
        public uint Id { get; set; }

        [ArchiveProperty(LABEL_PID)]
        public string Label { get; set; }

        /// <summary>
        /// Null when the item always exists.
        /// </summary>
        [ArchiveProperty(EXISTENCE_PID)]
        public ECondition Existence { get; set; }

        [XmlIgnore]
        public abstract InternalRVDType InternalType { get; }
    }
}
