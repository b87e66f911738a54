/*
 * Wraps one configured device inside a network of a lean hierarchy and exposes it through
 * IGeneralDevice. It combines three sources: the static configuration in LeanDevice (template,
 * coordinates, alias), runtime identification info fetched on demand from a finder delegate, and
 * an optional acquisition device (IDaDevice). The acquisition device supplies commands,
 * parameters, RVD handlers and resource reads. Status flags are recomputed on every access by
 * invoking the finder, while command lists, parameter presence and the parameter session are
 * cached lazily in private fields. Without an acquisition device, those operations return empty,
 * false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Network.Lean
{
    /// <summary>
    ///     Device of a <see cref="LeanHierarchy" />. Returned by navigation from other <see cref="LeanHierarchy" />
    ///     entities and from the methods of this class itself.
    /// </summary>
    /// <remarks>
    ///     Historically the instance of this class was directly what was over the network, so this class doesn't
    ///     support things like removing or adding devices from the hierarchy right now.
    /// </remarks>
    public sealed class LeanHierarchyDevice : IGeneralDevice
    {
        /// <summary>
        /// Resources starts empty and is filled by callers through the public list, as
        /// GetDetachedCopy does for its copy.
        /// </summary>
        public LeanHierarchyDevice(
            LeanDevice linked,
            LeanHierarchyNetwork parent,
            Func<LeanDeviceRuntimeInfo> runtimeInfoFinder,
            IDaDevice damDevice)
        {
            LinkedDevice = linked;
            ParentNetwork = parent;
            RuntimeInfoFinder = runtimeInfoFinder;
            DamDevice = damDevice;
            Resources = new List<LeanHierarchyResource>();
        }

        /// <summary>
        /// Configuration-only device: the null finder makes RuntimeInfoFinder fall back to a
        /// synthetic Identified runtime info, and the null acquisition device disables commands,
        /// parameters, RVD and resource reads.
        /// </summary>
        public LeanHierarchyDevice(LeanDevice linked)
        {
            LinkedDevice = linked;
            ParentNetwork = null;
            RuntimeInfoFinder = null;
            DamDevice = null;
            Resources = new List<LeanHierarchyResource>();
        }

        /// <summary>
        /// Counts only resources that are alarms, are online and whose current value is an
        /// AlarmStateResourceValue; each adds 1 to the counter matching its Last state, and a state
        /// outside the five listed adds nothing. Example: three online alarms, two Active and one
        /// Sleeping, give Active = 2 and Sleeping = 1.
        /// </summary>
        public AlarmCount AlarmCount
        {
            get
            {
                var result = default(AlarmCount);

                foreach (var resource in Resources.Where(r => r.IsAlarm && r.IsOnline))
                {
                    var state = resource.CurrentValue as AlarmStateResourceValue;

                    if (state != null)
                    {
                        result.Active += state.Last == AlarmInternalState.Active ? 1 : 0;
                        result.Confirmed += state.Last == AlarmInternalState.Acknowledged ? 1 : 0;
                        result.Sleeping += state.Last == AlarmInternalState.Sleeping ? 1 : 0;
                        result.Suppressed += state.Last == AlarmInternalState.Suppressed ? 1 : 0;
                        result.Unknown += state.Last == AlarmInternalState.Unknown ? 1 : 0;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// RuntimeInfo can only be null here if a supplied finder returns null, because the
        /// fallback finder always produces an Identified info; any status other than Identified
        /// also counts as unsafe.
        /// </summary>
        public bool AreOperationsUnsafe
        {
            get
            {
                return RuntimeInfo == null ||
                       RuntimeInfo.IdentificationStatus != DeviceIdentificationStatus.Identified;
            }
        }

        public DeviceCoordinates Coordinates => LinkedDevice.Coordinates;

        /// <summary>
        /// The result is cached in _hasCommands after the first computation; with no acquisition
        /// device it returns false without caching, which is stable because DamDevice is set once
        /// in the constructor.
        /// </summary>
        public bool HasCommands
        {
            get
            {
                if (DamDevice == null) return false;
                if (_hasCommands != null) return _hasCommands.Value;
                _hasCommands = DamDevice.NetworkCommands.Any();
                return _hasCommands.Value;
            }
        }

        public bool HasModbusProtocol
        {
            get
            {
                var template = LinkedDevice.Template;
                return template != null && template.Communication?.Protocol == DeviceProtocol.Modbus;
            }
        }

        public bool HasParameters
        {
            get
            {
                if (DamDevice == null) return false;
                if (_hasParameters != null) return _hasParameters.Value;
                // The parameter count is taken under a granularity obtained by evaluating a
                // license permission against the license alone, so the answer depends on the
                // license as well as on the device; the result is then cached.
                var granularity = LicensePermissions.Instance.GetPermission(3).EvaluateOn(LicenseWrapper.LicenseOnly);
                _hasParameters = DamDevice.HowManyParameters(granularity) > 0;
                return _hasParameters.Value;
            }
        }

        /// <summary>
        /// False when there is no acquisition device, since the null-conditional yields null and
        /// null is not equal to true.
        /// </summary>
        public bool HasRvd => DamDevice?.HasRVD == true;

        /// <summary>
        /// Values are hidden when the device does not match its configuration or its driver is
        /// missing; with no runtime info both checks are false.
        /// </summary>
        public bool HideResourceValue
        {
            get
            {
                return RuntimeInfo?.IdentificationStatus == DeviceIdentificationStatus.Mismatch ||
                       RuntimeInfo?.MissingDriver == true;
            }
        }

        /// <summary>
        /// Returns an empty identification object rather than null when no acquisition device is
        /// attached.
        /// </summary>
        public DeviceIdentificationInformation IdentificationInformation
        {
            get
            {
                if (DamDevice != null)
                {
                    return new DeviceIdentificationInformation
                    {
                        ModelNumber = DamDevice.ModelNumber,
                        PolycarbonateNumber = DamDevice.PolycarbonateNumber,
                        FirmwareMaskNumber = DamDevice.MaskNumber,
                        FirmwareRevision = DamDevice.RevisionNumber,
                    };
                }

                return new DeviceIdentificationInformation();
            }
        }

        public bool IsAlgorithm
        {
            // Algorithm devices are recognised only by their interface coordinates matching the
            // dedicated algorithms interface.
            get { return Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates; }
        }

        public bool IsChanged
        {
            get
            {
                // Copying RuntimeInfo to a local invokes the finder once, so the null check and
                // the status test see the same snapshot.
                var runtimeInfo = RuntimeInfo;
                return runtimeInfo != null && DeviceIdentificationHelper.IsMismatched(runtimeInfo.IdentificationStatus);
            }
        }

        public bool IsDriverMissing => RuntimeInfo?.MissingDriver == true;
        public bool IsInMaintenanceMode => RuntimeInfo?.IsInMaintenanceMode == true;

        public bool IsModbus => LinkedDevice.Template?.Communication?.Protocol == DeviceProtocol.Modbus;

        /// <summary>
        /// Only the NotDetected status counts as no link; missing runtime info does not.
        /// </summary>
        public bool IsNoLink
        {
            get
            {
                var runtimeInfo = RuntimeInfo;
                return runtimeInfo != null && runtimeInfo.IdentificationStatus == DeviceIdentificationStatus.NotDetected;
            }
        }

        public bool IsOnline
        {
            get
            {
                var runtimeInfo = RuntimeInfo;
                return runtimeInfo != null && DeviceIdentificationHelper.HasEverBeenKnown(runtimeInfo.IdentificationStatus);
            }
            // Online state is always derived from runtime info, so assigned values are discarded.
            set { }
        }

        public bool IsPhysical => true;

        /// <summary>
        /// The alias lives on the template; reading gives null and writing does nothing when there
        /// is no template.
        /// </summary>
        public string LongAlias
        {
            get
            {
                return LinkedDevice.Template?.Alias;
            }
            set
            {
                if (LinkedDevice?.Template != null)
                {
                    LinkedDevice.Template.Alias = value;
                }
            }
        }

        public string LongName => $"{Coordinates} {LinkedDevice.Template?.ComputedName}";

        public string ModelName => LinkedDevice.Template?.Model?.ModelName;

        public IGeneralNetwork Network => ParentNetwork;

        /// <summary>
        /// The session is created once and kept with CleanAfterReadWrite off so later parameter
        /// reads reuse it; a null session is not cached, so each access retries, which keeps
        /// returning null while DamDevice is null.
        /// </summary>
        public DeviceParameterSession ParameterSession
        {
            get
            {
                if (_parameterSession != null) return _parameterSession;
                _parameterSession = GetParameterSession();
                if (_parameterSession == null) return null;
                _parameterSession.CleanAfterReadWrite = false;
                return _parameterSession;
            }
        }

        public string ParamManagerName => DamDevice?.ParamManagerName ?? string.Empty;

        public List<LeanHierarchyResource> Resources { get; }

        /// <summary>
        /// Not cached: every read invokes the finder again and may return a different object.
        /// </summary>
        public LeanDeviceRuntimeInfo RuntimeInfo => RuntimeInfoFinder?.Invoke();

        public string ShortAlias
        {
            get { return null; }
            set { }
        }

        public string ShortName => LongName;

        /// <summary>
        /// A missing driver takes precedence over the identification status. Otherwise Mismatch
        /// maps to Changed, NotDetected to NoLink, and null or the other listed statuses to Ok. An
        /// unlisted enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public DeviceStatus Status
        {
            get
            {
                if (RuntimeInfo?.MissingDriver == true) return DeviceStatus.Changed;
                switch (RuntimeInfo?.IdentificationStatus)
                {
                    case null:
                    case DeviceIdentificationStatus.NoIdSet:
                    case DeviceIdentificationStatus.NotIdentified:
                    case DeviceIdentificationStatus.Identified:
                    case DeviceIdentificationStatus.SettingUp:
                        return DeviceStatus.Ok;
                    case DeviceIdentificationStatus.Mismatch:
                        return DeviceStatus.Changed;
                    case DeviceIdentificationStatus.NotDetected:
                        return DeviceStatus.NoLink;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public bool UsesShortAlias => false;

        /// <summary>
        /// Exposes the same resource list through the interface, typed as IGeneralResource.
        /// </summary>
        IEnumerable<IGeneralResource> IGeneralDevice.Resources => Resources;

        private IDaDevice DamDevice { get; }

        private LeanDevice LinkedDevice { get; }

        private LeanHierarchyNetwork ParentNetwork { get; }

        private Func<LeanDeviceRuntimeInfo> RuntimeInfoFinder
        {
            get
            {
                // When no finder was supplied, a fallback delegate is created and stored that
                // returns a fresh runtime info marked Identified and debut-acknowledged, so
                // config-only devices and detached copies appear identified.
                return _runtimeInfoFinder ?? (_runtimeInfoFinder = () => new LeanDeviceRuntimeInfo(Coordinates)
                {
                    DebutAcknowledged = true,
                    IdentificationStatus = DeviceIdentificationStatus.Identified,
                });
            }
            // Assigning null, as the constructors and GetDetachedCopy may do, leaves the fallback
            // to be created on the next read.
            set { _runtimeInfoFinder = value; }
        }

        /// <summary>
        /// Gets the cached rvd handler or generates a new one if there is none cached
        /// </summary>
        /// <returns> RVD handler of the device</returns>
        public IRVDHandler GetCachedRvdHandler()
        {
            // Reuses the stored handler if present; otherwise GetNewRvdHandler creates and stores
            // one, and with no acquisition device both give null.
            return _cachedRvdHandler ?? GetNewRvdHandler();
        }

        /// <summary>
        /// Retrieves all the command descriptors of the device
        /// </summary>
        /// <returns> command descriptors of the device</returns>
        public IEnumerable<DeviceCommandDescriptor> GetCommandDescriptors()
        {
            // Built once and cached as a set of descriptors; without an acquisition device the
            // shared empty set is cached instead.
            if (_commands != null) return _commands;
            _commands = DamDevice == null
                ? Set<DeviceCommandDescriptor>.Empty
                : new Set<DeviceCommandDescriptor>(DamDevice.NetworkCommands.Select(DeviceCommandDescriptor.Create));
            return _commands;
        }

        /// <summary>
        /// Gets the command instance of a specific command descriptor
        /// </summary>
        /// <param name="keyDescriptor"> descriptor of the command to be returned</param>
        /// <returns> command instance</returns>
        public DeviceCommandInstance GetCommandInstance(DeviceCommandDescriptor keyDescriptor)
        {
            // Builds a descriptor for each network command and compares it with the key, returning
            // an instance for the first match or null when none matches.
            if (keyDescriptor == null || DamDevice == null)
                return null;

            return
                DamDevice.NetworkCommands.Select(c => new {c, Descriptor = DeviceCommandDescriptor.Create(c)})
                    .Where(a => a.Descriptor.Equals(keyDescriptor))
                    .Select(a => new DeviceCommandInstance(a.c, this))
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets the command instance of a specific command descriptor
        /// </summary>
        /// <param name="keyDescriptorId"> id of the descriptor of the command to be returned</param>
        /// <returns> command instance</returns>
        public DeviceCommandInstance GetCommandInstance(ResourceId keyDescriptorId)
        {
            // Matches on the command's ResourceId directly instead of building descriptors;
            // returns null for a null id, a missing acquisition device or no match.
            if (keyDescriptorId == null || DamDevice == null) return null;
            return
                DamDevice.NetworkCommands.Where(command => command.ResourceId.Equals(keyDescriptorId))
                    .Select(command => new DeviceCommandInstance(command, this))
                    .FirstOrDefault();
        }

        /// <summary>
        /// Retrieves a device which is detached from the network
        /// </summary>
        /// <param name="newParent">Network to which the device actually belongs to </param>
        /// <returns> detached copy of the device of type LeanHierarchyDevice</returns>
        public LeanHierarchyDevice GetDetachedCopy(LeanHierarchyNetwork newParent)
        {
            // The copy gets a deep-cloned configuration and the new parent but no finder and no
            // acquisition device, so it reports as identified and has no commands or parameters;
            // caches are not carried over.
            var copy = new LeanHierarchyDevice(LinkedDevice?.DeepClone(), newParent, null, null);

            // Each resource is copied with the new device as its owner so navigation from the
            // copied resources stays inside the copy.
            copy.Resources.AddRange(Resources.Select(r => r.GetDetachedCopy(copy)));

            return copy;
        }

        /// <summary>
        /// Gets a new RVD operation handler
        /// </summary>
        /// <returns> a new RVD handler</returns>
        public IRVDHandler GetNewRvdHandler()
        {
            // Replaces whatever handler was cached without stopping it.
            _cachedRvdHandler = DamDevice?.GetRVDOperationHandler();
            return _cachedRvdHandler;
        }

        /// <summary>
        /// Find a parameter using its label
        /// </summary>
        /// <param name="label">label of parameter</param>
        /// <returns> the instance parameter found from the parameter manager</returns>
        public DeviceParameterAbstractInstance GetParameter(string label)
        {
            // Null or empty labels return null immediately; otherwise the label is wrapped in a
            // one-element sequence and the first match is returned.
            if (string.IsNullOrEmpty(label)) return null;
            var parametersFoundWithName = GetParameters(label.Singleton());
            return parametersFoundWithName.Count != 0 ? parametersFoundWithName[0] : null;
        }

        /// <summary>
        ///  Obtains a parameter container specifying this device
        /// </summary>
        /// <returns> a <see cref="DeviceParameterSession"/> to shut down device parameters transactions.</returns>
        public DeviceParameterSession GetParameterSession()
        {
            // Creates a new session on every call, separate from the cached ParameterSession used
            // by GetParameter.
            return DamDevice == null ? null : new DeviceParameterSession(this, DamDevice);
        }

       /// <summary>
       /// returns the resources of the a specific category
       /// </summary>
        /// <param name="rc">category to look for </param>
        /// <returns>Resource of the category</returns>
        public IEnumerable<IGeneralResource> ResourcesOfCategory(ResourceCategory rc)
        {
            // Only online resources are returned, and category matching uses Is rather than
            // equality.
            return Resources.Where(r => r.IsOnline && r.Category.Is(rc));
        }

        /// <summary>
        /// Stops the RVD notification messages handler
        /// </summary>
        public void StopRvd()
        {
            // Stops only the cached handler, if any; the handler stays cached afterwards.
            _cachedRvdHandler?.Stop();
        }

        /// <summary>
        /// Updates the resources values
        /// </summary>
        public void UpdateResources()
        {
            // Blocks the caller for up to about 4.5 seconds and returns silently when there is no
            // acquisition device.
            if (DamDevice == null) return;
            var readResHandler = DamDevice.GetReadResourcesOperationHandler(0);

            // Carries the completion signal from the reply callback back to this waiting method.
            var ended = new AutoResetEvent(false);

            readResHandler.GotReply +=
                (_, args) =>
                {
                    // The reply callback polls the operation every 100 ms until it reports
                    // completion, then releases the waiting caller.
                    var handler = args.Value;

                    while (!handler.IsExecutionComplete)
                        Thread.Sleep(100);

                    ended.Set();
                };

            readResHandler.Execute();
            // The result of WaitOne is ignored, so a read that did not finish within 4 seconds
            // looks the same to callers as one that did.
            ended.WaitOne(4000);

            // A fixed 500 ms pause follows the wait whether or not the read completed.
            Thread.Sleep(500);
        }

        private Set<DeviceCommandDescriptor> _commands;
        private IRVDHandler _cachedRvdHandler;
        private DeviceParameterSession _parameterSession;
        private Func<LeanDeviceRuntimeInfo> _runtimeInfoFinder;
        /// <summary>
        /// Null means not yet computed; once set, the value is never recomputed.
        /// </summary>
        private bool? _hasCommands;
        private bool? _hasParameters;
        /// <summary>
        /// Goes through the cached ParameterSession and returns an empty list when no session can
        /// be created.
        /// </summary>
        private List<DeviceParameterAbstractInstance> GetParameters(IEnumerable<string> labels)
        {
            var result = new List<DeviceParameterAbstractInstance>();

            var session = ParameterSession;
            return session != null ? session.GetParametersWithLabels(labels) : result;
        }
    }
}
