/*
 * Holds one resource of an offline configuration, together with a block of settings the user can
 * edit. The resource is identified by an interface id, a device family and low address, and a type
 * code with an optional tie breaker and index. These identity values are set once in the
 * constructor and combined on demand into a ResourceCoordinates, which also provides the text
 * form. The settings live in one nested UserDefined instance that is created once and then
 * overwritten field by field. To learn whether an alarm threshold appeared or disappeared, call
 * DetectAlarmThresholdCreatedOrRemoved with the incoming values before SetUserDefined copies them
 * in.
 */
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Offline {
    public class OfflineResource {
        public OfflineResource(int offlineInterfaceId, int offlineDeviceIndex, int deviceFamily, int deviceLowAddress,
                               int offlineresourceIndex
                               , string resourceTypeCode, int? resourceTieBreaker, string resourceTypeCodeIndex,
                               ResourceType resourceType) {
            OfflineInterfaceId = offlineInterfaceId;
            OfflineDeviceIndex = offlineDeviceIndex;
            DeviceFamily       = deviceFamily;
            DeviceLowAddress   = deviceLowAddress;
            OfflineResourceIndex = offlineresourceIndex;
            ResourceTypeCode      = resourceTypeCode;
            ResourceTieBreaker    = resourceTieBreaker;
            ResourceTypeCodeIndex = resourceTypeCodeIndex;
            ResourceType          = resourceType;
            // This starts with the type defaults: IsOnline false, AlarmDelay 0 and every string
            // and threshold null. Color is therefore null here, whereas SetDefaultsForUserDefined
            // sets it to an empty string.
            UserDefinedValues     = new UserDefined();
        }

        public int OfflineResourceIndex { get; private set; }
        public int OfflineDeviceIndex { get; private set; }


        public int OfflineInterfaceId { get; private set; }
        public int DeviceFamily { get; private set; }
        public int DeviceLowAddress { get; private set; }




        public string ResourceTypeCode { get; private set; }
        public int?   ResourceTieBreaker { get; private set; }
        public string ResourceTypeCodeIndex { get; private set; }
        public ResourceType ResourceType { get; private set; }



        public bool IsUserDefinedAlarm { get; set; }

        public UserDefined UserDefinedValues { get; private set; }

        /// <summary>
        /// A new object is built on every read, so callers must not rely on reference identity
        /// between two reads.
        /// </summary>
        public ResourceCoordinates Coordinates {
            get {
                // A null or empty ResourceTypeCodeIndex yields no TypeCodeIndex, so the ResourceId
                // receives null instead of parsing an empty value.
                var       typeCodeIndex = !string.IsNullOrEmpty(ResourceTypeCodeIndex) ? new TypeCodeIndex(ResourceTypeCodeIndex) : null;
                var newResourceCoordinates = new ResourceCoordinates(
                    OfflineInterfaceId, 
                    new DeviceId(DeviceFamily, DeviceLowAddress),
                    new ResourceId(ResourceTypeCode, ResourceTieBreaker, typeCodeIndex));


                return newResourceCoordinates;
            }

        }


        public bool MarkedOnlineByUserButNotFoundInLastOfflineScan { get; set; }

        public override string ToString() => (Coordinates ?? (object)OfflineDeviceIndex).ToString();


        /// <summary>
        /// This mutates the existing UserDefined instance rather than replacing it, so any holder
        /// of UserDefinedValues sees the reset.
        /// </summary>
        public void SetDefaultsForUserDefined() {
            UserDefinedValues.IsOnline               = false;
            UserDefinedValues.AlarmDelay             = 0;
            UserDefinedValues.Color                  = "";
            UserDefinedValues.ShortName              = null;
            UserDefinedValues.LongName               = null;
            UserDefinedValues.UserDefinedAlarmThresholdLow   = null;
            UserDefinedValues.UserDefinedAlarmThresholdHigh = null;
        }

        /// <summary>
        /// The result is true only when a low or high threshold switches between null and a value.
        /// For example, low going from null to 3 gives true, while 5 to 7 gives false. Because it
        /// reads the current UserDefinedValues, it must run before SetUserDefined, or both sides
        /// will already match. A null newValues throws.
        /// </summary>
        public bool DetectAlarmThresholdCreatedOrRemoved(UserDefined newValues) {
            var oldValues = UserDefinedValues;

            var condition1 = (oldValues.UserDefinedAlarmThresholdLow  == null && newValues.UserDefinedAlarmThresholdLow  != null) ;
            var condition2 = (oldValues.UserDefinedAlarmThresholdLow  != null && newValues.UserDefinedAlarmThresholdLow  == null); 

            var condition3 = (oldValues.UserDefinedAlarmThresholdHigh == null && newValues.UserDefinedAlarmThresholdHigh != null) ;
            var condition4 = (oldValues.UserDefinedAlarmThresholdHigh != null && newValues.UserDefinedAlarmThresholdHigh == null);

            var result = condition1 || condition2 || condition3 || condition4;

            return result;
       }

        /// <summary>
        /// The fields are copied into the existing instance, so the argument is not retained and
        /// later edits to it do not affect this resource. IsUserDefinedAlarm is not touched.
        /// </summary>
        public void SetUserDefined(UserDefined userDefined) {
            UserDefinedValues.IsOnline               = userDefined.IsOnline;
            UserDefinedValues.AlarmDelay             = userDefined.AlarmDelay;
            UserDefinedValues.Color                  = userDefined.Color;
            UserDefinedValues.ShortName              = userDefined.ShortName;
            UserDefinedValues.LongName               = userDefined.LongName;
            UserDefinedValues.UserDefinedAlarmThresholdLow   = userDefined.UserDefinedAlarmThresholdLow;
            UserDefinedValues.UserDefinedAlarmThresholdHigh = userDefined.UserDefinedAlarmThresholdHigh;
        }

        public class UserDefined : ICloneable {

            public bool   IsOnline        { get; set; }
            public string ShortName       { get; set; }
            public string LongName        { get; set; }
            public int    AlarmDelay      { get; set; }
            public string Color           { get; set; }
            public decimal? UserDefinedAlarmThresholdLow   { get; set; }
            public decimal? UserDefinedAlarmThresholdHigh { get; set; }

            /// <summary>
            /// This copies all seven properties into a new instance; the strings are immutable, so
            /// the copy is independent. The return type is object, so callers must cast.
            /// </summary>
            public object Clone() =>
                new UserDefined {
                    AlarmDelay             = AlarmDelay,
                    Color                  = Color,
                    IsOnline               = IsOnline,
                    LongName               = LongName,
                    ShortName              = ShortName,
                    UserDefinedAlarmThresholdLow   = UserDefinedAlarmThresholdLow,
                    UserDefinedAlarmThresholdHigh = UserDefinedAlarmThresholdHigh
                };
        }
    }
}
