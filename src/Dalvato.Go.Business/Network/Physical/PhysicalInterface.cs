using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network.Physical
{
    /// <summary>
    /// A field-bus interface of the compact site: the hardware and protocol settings and the
    /// field-bus settings the persistence stores, and the acquisition interface it is linked to, if any.
    /// </summary>
    public sealed class PhysicalInterface : CompactInterface
    {
        private InterfaceSettings _settings;
        private FieldBusCommunicationSettings? _fieldBusSettings;

        /// <summary>
        /// Only DeepClone uses this constructor; CopyTo fills the coordinates.
        /// </summary>
        private PhysicalInterface()
        {
        }

        public PhysicalInterface(InterfaceCoordinates coordinates, InterfaceSettings settings, FieldBusCommunicationSettings fieldBusSettings)
            : base(coordinates)
        {
            _settings = settings;
            _fieldBusSettings = fieldBusSettings;
        }

        /// <summary>
        /// A network with no name of its own is called by its interface type.
        /// </summary>
        public override string Name => _settings?.InterfaceType?.ShortName ?? Coordinates.ToString();

        public override OriginType Origin => OriginType.Physical;

        public override InterfaceSettings Settings => _settings;

        public override FieldBusCommunicationSettings? FieldBusSettings
        {
            get => _fieldBusSettings;
            set
            {
                if (!Equals(_fieldBusSettings, value))
                    PersistenceState.Stain();
                _fieldBusSettings = value;
            }
        }

        /// <summary>
        /// Whether an acquisition interface is linked to this interface.
        /// </summary>
        public bool IsAttached => _dataAcquisition != null;

        /// <summary>
        /// The acquisition interface linked to this interface, if any.
        /// </summary>
        internal Dalvato.Go.DataAcquisition.Common.Interfaces.IDaNetworkInterface DataAcquisition => _dataAcquisition;

        public override PhysicalInterfaceInfo AcquisitionLoopInfo => _dataAcquisition != null ? new PhysicalInterfaceInfo(_dataAcquisition) : null;

        /// <summary>
        /// As the lean networks report it: no acquisition interface, permission denied; one that
        /// is acquiring, disabled.
        /// </summary>
        public override DataAcquisitionStatus AcquisitionStatus
        {
            get
            {
                if (_dataAcquisition == null) return DataAcquisitionStatus.PermissionDenied;
                return _dataAcquisition.IsAcquiring ? DataAcquisitionStatus.Disabled : DataAcquisitionStatus.PermissionDenied;
            }
        }

        public override CompactInterface DeepClone()
        {
            var result = new PhysicalInterface();
            result.BeginEdit();
            CopyTo(result);
            result._settings = _settings;
            result._fieldBusSettings = _fieldBusSettings;
            result.EndEdit();
            return result;
        }

        public override void Detach()
        {
            Site = null;
        }

        internal override void Start()
        {
            _dataAcquisition?.Start();
        }

        internal override void Stop()
        {
            _dataAcquisition?.StopAutoAcquisition();
        }
    }
}
