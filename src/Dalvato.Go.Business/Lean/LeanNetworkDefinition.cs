/*
 * Describes one network interface as a data contract: its coordinates, interface settings,
 * optional fieldbus settings and a fieldbus policy, serialised under lower-case member names. Name
 * and Origin are derived from the coordinates, and instances sort by coordinates alone.
 */
using System;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;
using Newtonsoft.Json;


namespace Dalvato.Go.Business.Lean
{


    [DataContract]
    public class LeanNetworkDefinition: IDeepCloneable<LeanNetworkDefinition>, IComparable<LeanNetworkDefinition>
    {
        #region Fields
        private FieldbusPolicy _policy = FieldbusPolicy.None;
        #endregion

        #region Construction

        public LeanNetworkDefinition()
        {
        }

        public LeanNetworkDefinition(InterfaceCoordinates coordinates, InterfaceSettings interfaceSettings): this()
        {
            Coordinates = coordinates;
            Settings = interfaceSettings;
        }

        #endregion

        #region Public Members

        [DataMember(Name = "coordinates")]
        [JsonConverter(typeof(InterfaceCoordinates.JsonConverter))]
        public InterfaceCoordinates Coordinates { get; private set; }

        [DataMember(Name = "fieldbus")]
        public FieldBusCommunicationSettings? FieldBusSettings { get; set; }

        public bool IsPhysical => Origin == OriginType.Physical;

        /// <summary>
        /// The algorithms and system coordinates get fixed names. Any other interface uses the
        /// short name of its settings' interface type, or "Error" when Settings is null.
        /// </summary>
        public string Name
        {
            get
            {
                if (Coordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates)
                {
                    return "Algorithms";
                }
                if (Coordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
                {
                    return "TelevisGo";
                }
                return Settings?.InterfaceType.ShortName ?? "Error";
            }
        }

        /// <summary>
        /// Only the system coordinates count as logical, so the algorithms interface is reported as
        /// physical and IsPhysical is true for it.
        /// </summary>
        public OriginType Origin => Coordinates == InterfaceCoordinates.SystemInterfaceCoordinates ? OriginType.Logical : OriginType.Physical;

        [DataMember(Name = "policy")]
        public FieldbusPolicy Policy
        {
            // An explicitly set policy other than None wins. Otherwise the policy is derived from
            // FieldBusSettings when present, else it is None, so setting None falls back to the
            // derived value.
            get
            {
                if (_policy != FieldbusPolicy.None)
                {
                    return _policy;
                }

                return FieldBusSettings == null ? _policy : FieldbusPolicy.GetPolicyFor(FieldBusSettings.Value);
            }
            set => _policy = value;
        }

        [DataMember(Name = "settings")]
        public InterfaceSettings Settings { get; set; }

        /// <summary>
        /// MemberwiseClone copies each field's value as it is; nothing is cloned recursively.
        /// </summary>
        public LeanNetworkDefinition DeepClone()
        {
            return MemberwiseClone() as LeanNetworkDefinition;
        }

        public int CompareTo(LeanNetworkDefinition other)
        {
            return Coordinates.CompareTo(other.Coordinates);
        }

        #endregion
    }
}
