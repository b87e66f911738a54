using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class LeanDeviceRuntimeInfo : IDeepCloneable<LeanDeviceRuntimeInfo>, ICloneable, IEquatable<LeanDeviceRuntimeInfo>, IComparable<LeanDeviceRuntimeInfo>, ISurrogateId
    {
        private ApplianceState _applianceState;

        private DeviceIdentificationStatus _identificationStatus;

        /// <param name="coordinates">The coordinates of the device this instance refers to.</param>
        public LeanDeviceRuntimeInfo(DeviceCoordinates coordinates)
            : this()
        {
            Coordinates = coordinates;
        }

        public LeanDeviceRuntimeInfo()
        {
        }

        /// <summary>
        /// Created lazily on first read; the check and assignment are not synchronized, so
        /// concurrent first reads may each build an instance.
        /// </summary>
        public ApplianceState ApplianceState => _applianceState ?? (_applianceState = new ApplianceState());

        /// <summary>
        ///     The Coordinates this LeanDeviceRuntimeInfo instance refers to.
        /// </summary>
        [DataMember(Name = "coordinates"), JsonConverter(typeof(DeviceCoordinates.JsonConverter))]
        public DeviceCoordinates Coordinates { get; set; }

        /// <summary>
        ///     Indicates whether the upper status or an HMI that this device is in debuting
        ///     state has been acknowledged.
        /// </summary>
        public bool DebutAcknowledged { get; set; }

        /// <summary>
        ///     Indicates whether the upper status this device has become the debuting one.
        /// </summary>
        public bool DebutHappened { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether this device recently defrosted.
        /// </summary>
        public bool HasRecentDefrost
        {
            get
            {
                if (LastKnownDefrost.HasValue)
                {
                    // Recent means within the configured latency of the last defrost; e.g. a
                    // defrost at 10:00 with a 30 minute latency stays recent until 10:30 UTC, so
                    // LastKnownDefrost is expected in UTC.
                    return LastKnownDefrost.Value + (TimeSpan)GenericSettings.HistoricalHaccpDefrostLatency > DateTime.UtcNow;
                }

                return false;
            }
        }

        /// <summary>
        ///     Gets or sets the identification status of this device.
        /// </summary>
        [DataMember(Name = "status"), JsonConverter(typeof(StringEnumConverter), true)]
        public DeviceIdentificationStatus IdentificationStatus
        {
            get => _identificationStatus;
            set
            {
                // Captured before assignment: true only on the first change from a never-known
                // status to a known one.
                bool hasBeenKnown =
                    !DeviceIdentificationHelper.HasEverBeenKnown(_identificationStatus)
                    && DeviceIdentificationHelper.HasEverBeenKnown(value);

                _identificationStatus = value;

                // DebutHappened is only ever set here and never reset, so later status changes,
                // including back to unknown, keep it true.
                if (hasBeenKnown)
                {
                    DebutHappened = true;
                }
            }
        }

        public object IdSurrogate
        {
            get => Coordinates.ToString();
            // A non-string value becomes null before parsing.
            set => Coordinates = DeviceCoordinates.Parse(value as string);
        }

        /// <summary>
        ///     Indicates whether the upper status or an HMI that this device has just become
        ///     the debuting one.
        /// </summary>
        public bool IsDebuting
        {
            // True from the first debut until the debut is acknowledged; acknowledging before any
            // debut leaves it false afterwards too.
            get { return DebutHappened && !DebutAcknowledged; }
        }

        /// <summary>
        ///     This is true as long as the maintenance mode must be active.
        /// </summary>
        public bool IsInMaintenanceMode
        {
            get
            {
                if (MaintenanceModeExpiration.HasValue)
                {
                    // Expiration is compared with UtcNow, so it must be stored in UTC; the mode
                    // ends exactly at the expiration instant.
                    return DateTime.UtcNow < MaintenanceModeExpiration.Value;
                }

                return false;
            }
        }

        /// <summary>
        ///     Indicates whether this instance's IdentificationStatus has been at least once
        ///     <see cref="DeviceIdentificationStatus.Identified" />.
        /// </summary>
        public bool IsKnown => DeviceIdentificationHelper.HasEverBeenKnown(IdentificationStatus);

        /// <summary>
        ///     Gets or sets the last firmware version detected from the diascan.
        /// </summary>
        public int? LastDetectedFirmwareVersion { get; set; }

        /// <summary>
        ///     Gets or sets the last configuration mask detected from the diascan.
        /// </summary>
        public int? LastDetectedMask { get; set; }

        /// <summary>
        ///     Gets or sets the last driver version detected from the diascan.
        /// </summary>
        public int? LastDetectedPoly { get; set; }

        /// <summary>
        ///     Gets or sets the last known date and time the device has been in defrost state
        /// </summary>
        [DataMember(Name = "lastKnownDefrost")]
        public DateTime? LastKnownDefrost { get; set; }

        /// <summary>
        ///     Gets or sets the maintenance mode expiration time.
        /// </summary>
        [DataMember(Name = "maintenanceExpiration")]
        public DateTime? MaintenanceModeExpiration { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the driver has been recognized as missing.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the driver is missing; otherwise, <c>false</c>.
        /// </value>
        public bool MissingDriver { get; set; }

        public int NetworkLoopCount { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether there could be a problem in communication with the device.
        /// </summary>
        /// <value>
        ///     <c>true</c> if there could be a problem in communication with the device; otherwise, <c>false</c>.
        /// </value>
        public bool PossibleCommunicationProblems { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            return DeepClone();
        }

        /// <inheritdoc />
        public int CompareTo(LeanDeviceRuntimeInfo other)
        {
            if (other == null)
            {
                // A null other sorts after this instance.
                return -1;
            }

            return Comparer<DeviceCoordinates>.Default.Compare(Coordinates, other.Coordinates);
        }

        /// <inheritdoc />
        public LeanDeviceRuntimeInfo DeepClone()
        {
            // Shallow copy shares the lazily created ApplianceState with the original; only
            // Coordinates is cloned.
            var instance = MemberwiseClone() as LeanDeviceRuntimeInfo;
            if (instance == null)
            {
                return null;
            }
            // Coordinates may be null on an instance made by the parameterless constructor, hence
            // the null-conditional clone.
            instance.Coordinates = Coordinates?.DeepClone();
            return instance;
        }
        
        /// <inheritdoc />
        public bool Equals(LeanDeviceRuntimeInfo other)
        {
            // Compares identity and detected status fields only; firmware version, defrost,
            // maintenance and debut flags are ignored, and GetHashCode is not overridden to match.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Uses the == operator of DeviceCoordinates, which compares references unless that
            // type overloads it.
            if (Coordinates != other.Coordinates)
            {
                return false;
            }
            if (IdentificationStatus != other.IdentificationStatus)
            {
                return false;
            }
            if (LastDetectedPoly != other.LastDetectedPoly)
            {
                return false;
            }
            if (LastDetectedMask != other.LastDetectedMask)
            {
                return false;
            }
            if (MissingDriver != other.MissingDriver)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        ///     Returns whether the device has recently had/has a communication problem.
        /// </summary>
        /// <returns></returns>
        public bool PossibleCommunicationFail()
        {
            // True when the status itself reports no communication or the flag was raised
            // separately.
            return DeviceIdentificationHelper.IsNoCommunication(IdentificationStatus) || PossibleCommunicationProblems;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Formats as mask/poly, with "--" for an undetected value, then the status, then "m"
            // in maintenance and "*" after a recent defrost.
            return string.Concat(
                LastDetectedMask ?? (object)"--", "/",
                LastDetectedPoly ?? (object)"--",
                $" {IdentificationStatus} ",
                IsInMaintenanceMode ? "m" : "",
                HasRecentDefrost ? "*" : ""
            );
        }
    }
}
