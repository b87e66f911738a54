using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Network.Lean
{
    /// <summary>
    ///     Network of a <see cref="LeanHierarchy" />. Returned by navigation from other <see cref="LeanHierarchy" />
    ///     entities and from the methods of this class itself.
    /// </summary>
    /// <remarks>
    ///     Historically the instance of this class was directly what was over the network, so this class doesn't
    ///     support things like removing or adding networks to the hierarchy right now.
    /// </remarks>
    public sealed class LeanHierarchyNetwork : IGeneralNetwork
    {
        public LeanHierarchyNetwork(LeanNetworkDefinition linked, LeanHierarchy parent, Func<LeanNetworkDefinition, IDaNetworkInterface> damNetworkFinder)
        {
            // The finder is passed the network definition on every DamNetwork access, so the
            // interface found can change between calls.
            ParentHierarchy = parent;
            LinkedNetwork = linked;
            DamNetworkFinder = damNetworkFinder;
            Devices = new List<LeanHierarchyDevice>();
        }

        public PhysicalInterfaceInfo AcquisitionLoopInfo
        {
            get { return DamNetwork != null ? new PhysicalInterfaceInfo(DamNetwork) : null; }
        }

        public DataAcquisitionStatus AcquisitionStatus
        {
            get
            {
                // A network with no settings is not physical and always reports Disabled.
                if (!IsPhysical) return DataAcquisitionStatus.Disabled;

                // A network whose data-acquisition interface is missing reports PermissionDenied.
                // One that is present but acquiring reports Disabled.
                const DataAcquisitionStatus defaultStatus = DataAcquisitionStatus.PermissionDenied;
                if (DamNetwork == null) return defaultStatus;

                return DamNetwork.IsAcquiring ? DataAcquisitionStatus.Disabled : defaultStatus;
            }
        }

        public InterfaceCoordinates Coordinates => LinkedNetwork.Coordinates;

        public IDaNetworkInterface DamNetwork => DamNetworkFinder?.Invoke(LinkedNetwork);

        public List<LeanHierarchyDevice> Devices { get; }

        public TimeSpan? EstimatedLoopTime => AcquisitionLoopInfo?.EstimatedLoopTime;

        public FieldBusCommunicationSettings? FieldBusSettings
        {
            get { return LinkedNetwork.FieldBusSettings; }
            set { LinkedNetwork.FieldBusSettings = value; }
        }

        public bool IsPhysical => LinkedNetwork.Settings != null;

        public int? LoopCount => AcquisitionLoopInfo?.LoopCount;

        public string Name => LinkedNetwork.Name;

        /// <summary>
        /// This dereferences DamNetwork with no null check, unlike the other members that use it.
        /// </summary>
        public NetworkInterfaceStatus NetworkInterfaceStatus => DamNetwork.NetworkInterfaceStatus;

        public IGeneralHierarchy Parent => ParentHierarchy;

        public InterfaceSettings Settings 
        {
            get { return LinkedNetwork.Settings; }
        }

        /// <summary>
        /// The interface view orders devices by coordinates. The Devices list itself keeps the
        /// order in which devices were added.
        /// </summary>
        IEnumerable<IGeneralDevice> IGeneralNetwork.Devices => Devices.OrderBy(d => d.Coordinates);

        private Func<LeanNetworkDefinition, IDaNetworkInterface> DamNetworkFinder { get; set; }

        private LeanNetworkDefinition LinkedNetwork { get; set; }

        private LeanHierarchy ParentHierarchy { get; }

        public LeanHierarchyNetwork GetDetachedCopy(LeanHierarchy newParent)
        {
            // The copy keeps the same finder and so can still reach the data-acquisition
            // interface, while its device copies lose theirs.
            var copy = new LeanHierarchyNetwork(LinkedNetwork?.DeepClone(), newParent, DamNetworkFinder);

            copy.Devices.AddRange(Devices.Select(d => d.GetDetachedCopy(copy)));

            return copy;
        }

        /// <summary>
        /// Finds a device witin a network
        /// </summary>
        /// <param name="deviceCoordinates"> coordinates of  the device</param>
        /// <returns> a device</returns>
        public IGeneralDevice GetDevice(DeviceCoordinates deviceCoordinates)
        {
            // Returns the first device with equal coordinates, or null if there is none.
            return Devices.FirstOrDefault(d => d.Coordinates == deviceCoordinates);
        }
    }
}
