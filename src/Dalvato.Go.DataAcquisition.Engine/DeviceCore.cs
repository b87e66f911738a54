/*
 * Describes an acquisition device as an archivable abstract base. The anagraphic record supplies
 * the name and parameter data, the identity code collection supplies typed codes, and the network
 * coordinates give the device Id. Communication settings are stored as nullable values. Subclasses
 * provide the driver through GetDriver, which is consulted only to resolve the network protocol
 * lazily. Properties marked ArchiveProperty are persisted under their numeric id, while the
 * XmlIgnore ones are derived and left out of XML serialization.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine
{
    [Serializable]
    [ArchiveType(33001)]
    public abstract class DeviceCore
    {
        /// <summary>
        /// Supplies the concrete driver. It may return null, which BasicNetworkProtocol handles by
        /// reporting Undefined.
        /// </summary>
        protected abstract Driver GetDriver();

        #region [Properties]
        #region [General]
        [XmlIgnore]
        public string Name
        {
            // Returns null until an anagraphic record is assigned, like the two derived properties
            // after it.
            get
            {
                if (_anagraphicRecord != null) return _anagraphicRecord.InstrumentName;
                return null;
            }
        }

        [XmlIgnore]
        public string ParamManagerName
        {
            get
            {
                if (_anagraphicRecord != null)
                    return _anagraphicRecord.ParamManagerName;
                return null;
            }
        }

        [XmlIgnore]
        public ParametersVisibilitySummary ParametersVisibilitySummary
        {
            get
            {
                if (_anagraphicRecord != null)
                    return _anagraphicRecord.ParametersVisibilitySummary;
                return null;
            }
        }

        private AnagraphicRecord _anagraphicRecord;
        [ArchiveProperty(15)]
        public AnagraphicRecord AnagraphicRecord
        {
            get { return _anagraphicRecord; }
            set { _anagraphicRecord = value; }
        }

        [XmlIgnore]
        public DeviceId Id
        {
            // Derived from the target address, so two devices with the same target address get
            // equal Ids. It reads _networkCoordinates directly, so NetworkCoordinates must be set
            // first.
            get
            {
                return new DeviceId((int)_networkCoordinates.TargetAddress);
            }
        }

        private IdentityCodeCollection _identityCodeCollection;
        [ArchiveProperty(11)]
        public IdentityCodeCollection IdentityCodeCollection
        {
            get { return _identityCodeCollection; }
            set { _identityCodeCollection = value; }
        }

        private MemoryMap _detectionMemoryMap;
        [ArchiveProperty(3)]
        public MemoryMap DetectionMemoryMap
        {
            get { return _detectionMemoryMap; }
            set { _detectionMemoryMap = value; }
        }

        private NetworkCoordinates _networkCoordinates;
        [ArchiveProperty(4)]
        public NetworkCoordinates NetworkCoordinates
        {
            get { return _networkCoordinates; }
            set { _networkCoordinates = value; }
        }

        /// <summary>
        /// Defaults to false, so a device joins automatic acquisition only when IsEnabled is set
        /// explicitly.
        /// </summary>
        private bool _isEnabledInAutoAcquisition = false;
        [ArchiveProperty(5)]
        public bool IsEnabled
        {
            get { return _isEnabledInAutoAcquisition; }
            set { _isEnabledInAutoAcquisition = value; }
        }

        private DetectionInfo _detectionInfo;
        [ArchiveProperty(12)]
        public DetectionInfo DetectionInfo
        {
            get { return _detectionInfo; }
            // The internal setter lets only code in this assembly record detection results, while
            // archiving still persists the value.
            internal set { _detectionInfo = value; }
        }

        #endregion

        #region [Communication]

        /// <summary>
        /// A null value means the setting has not been given for this device.
        /// </summary>
        private uint? _timeout;
        [ArchiveProperty(6)]
        public uint? Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        private uint? _retryCount;
        [ArchiveProperty(8)]
        public uint? RetryCount
        {
            get { return _retryCount; }
            set { _retryCount = value; }
        }

        private uint? _noLinkLimit;
        [ArchiveProperty(13)]
        public uint? NoLinkLimit
        {
            get { return _noLinkLimit; }
            set { _noLinkLimit = value; }
        }

        #endregion

        #endregion

        #region [Unordered Properties]

        private Guid _driverGuid;
        [ArchiveProperty(9)]
        public Guid DriverGuid
        {
            get { return _driverGuid; }
            set { _driverGuid = value; }
        }

        private uint? _pollingRate = null;

        #endregion

        #region [ArchiveProperty Ids]
        /// <summary>
        /// These archive ids must stay in step with the literal numbers in the ArchiveProperty
        /// attributes above, since renumbering either one changes how stored archives map to
        /// properties.
        /// </summary>
        private const uint NAME_PID = 1;
        private const uint SHORT_NAME_PID = 2;
        private const uint DETECTION_MEMORY_MAP_PID = 3;
        private const uint NETWORK_COORDINATES_PID = 4;
        private const uint IS_ENABLED_PID = 5;
        private const uint TIMEOUT_PID = 6;
        private const uint RETRY_COUNT_PID = 8;
        private const uint DRIVER_GUID_PID = 9;
        private const uint IDENTITY_CODE_COLLECTION_PID = 11;
        private const uint DETECTION_INFO_PID = 12;
        private const uint NO_LINK_LIMIT_PID = 13;
        private const uint PARAM_MANAGER_NAME_PID = 14;
        private const uint ANAGRAPHIC_RECORD_PID = 15;
        private const uint BASE_NETWORK_PROTOCOL_PID = 16;
        #endregion

        #region [BasicNetworkProtocol]


        private NetworkProtocol? _baseNetworkProtocol = null;

        [ArchiveProperty(BASE_NETWORK_PROTOCOL_PID)]
        public NetworkProtocol BasicNetworkProtocol
        {
            get
            {
                // The protocol is cached only once a driver with anagraphics answers. On a miss,
                // Undefined is returned without caching, so the next get asks the driver again.
                // For example, a get with no driver returns Undefined, and a later get with a
                // driver reporting some protocol caches that protocol.
                if (!_baseNetworkProtocol.HasValue)
                {
                    var driver = GetDriver();
                    if (driver != null && driver.Anagraphics != null)
                    {
                        _baseNetworkProtocol = driver.Anagraphics.NetworkProtocol;
                    }
                    else
                    {
                        return NetworkProtocol.Undefined;
                    }
                }
                return _baseNetworkProtocol.Value;
            }
            set
            {
                // An assigned value, including Undefined, makes HasValue true, so the driver is no
                // longer consulted.
                _baseNetworkProtocol = value;
            }
        }
        #endregion

        internal IdentityCode ModelCode
        {
            get
            {
                // Returns null when there is no collection; otherwise it returns whatever Get
                // yields for the model-code class.
                if (IdentityCodeCollection == null) return null;

                return IdentityCodeCollection.Get(IdentityCodeClass.AsModelCode);
            }
        }

        protected uint? ReturnIdentityCode(IdentityCodeClass codeClass)
        {
            // Both a missing collection and a missing code yield null, so callers cannot tell
            // these two cases apart.
            if (IdentityCodeCollection == null) return null;

            IdentityCode code = IdentityCodeCollection.Get(codeClass);
            if (code == null) return null;

            return code.AsUInt32;
        }
    }
}
