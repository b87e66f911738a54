namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    using System;
    using System.Xml.Serialization;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Archivable proxy of <see cref="Dalvato.Go.BusinessObjects.Ids.ResourceId"/>.
    /// </summary>
    [Serializable]
    [ArchiveType(40012U)]
    public class ResourceIdProxy
    {
        private const uint TYPE_CODE_PID = 1U;
        private const uint TYPE_CODE_INDEX_LEGACY_PID = 2U;
        private const uint TIEBREAKER_PID = 3U;
        private const uint TYPE_CODE_INDEX_PID = 4U;

        private readonly ResourceId _resourceId;

        /// <summary>
        /// An empty id, filled by the archiver.
        /// </summary>
        public ResourceIdProxy()
        {
            _resourceId = new ResourceId(null);
        }

        public ResourceIdProxy(ResourceId resourceId)
        {
            _resourceId = resourceId;
        }

        [XmlIgnore]
        public ResourceId ResourceId => _resourceId;

        [ArchiveProperty(TYPE_CODE_PID)]
        public string TypeCode
        {
            get { return _resourceId.TypeCode; }
            set { _resourceId.TypeCode = value; }
        }

        /// <summary>
        /// Old archives stored the index as a number; it is read into TypeCodeIndex.
        /// </summary>
        [ArchiveProperty(TYPE_CODE_INDEX_LEGACY_PID, true)]
        public int? TypeCodeIndexLegacy
        {
            set { _resourceId.Index = value.HasValue ? new TypeCodeIndex(value.Value) : null; }
        }

        [ArchiveProperty(TIEBREAKER_PID)]
        public int? Tiebreaker
        {
            get { return _resourceId.Tiebreaker; }
            set { _resourceId.Tiebreaker = value; }
        }

        [ArchiveProperty(TYPE_CODE_INDEX_PID)]
        public TypeCodeIndexProxy TypeCodeIndex
        {
            get { return _resourceId.Index == null ? null : new TypeCodeIndexProxy(_resourceId.Index); }
            set { _resourceId.Index = value?.Index; }
        }

        public override string ToString() => _resourceId.ToString();
    }
}
