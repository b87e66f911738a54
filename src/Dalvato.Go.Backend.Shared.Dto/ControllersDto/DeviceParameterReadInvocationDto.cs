using System;
using System.Runtime.Serialization;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, and they use the
    /// lower-case wire names given here.
    /// </summary>
    [DataContract]
    public class DeviceParameterReadInvocationDto
    {
        [DataMember(Name = "action")] 
        public string Action { get; set; }

        /// <summary>
        /// A null array fails IsValid, but an empty array passes it.
        /// </summary>
        [DataMember(Name = "indexes")] 
        public int[] Indexes { get; set; }

        /// <remarks>
        /// It comes serialized from the browser as a string, example: "u1A0a000"
        /// </remarks>
        [DataMember(Name = "device")] 
        public string DeviceCoordinates { get; set; }

        /// <summary>
        /// Monitor instance to check the read completion
        /// </summary>
        [DataMember(Name = "sessionId")] 
        public string ParameterSessionId { get; set; }

        /// <summary>
        /// True only when Action is "read" in any letter case, the device string is non-empty, and
        /// Indexes is not null. A null Action gives false rather than an exception, because Equals
        /// is called on the literal.
        /// </summary>
        public bool IsValid()
        {
            return "read".Equals(Action, StringComparison.InvariantCultureIgnoreCase) &&
                   !string.IsNullOrEmpty(DeviceCoordinates) && 
                   Indexes != null;
        }
    }
}
