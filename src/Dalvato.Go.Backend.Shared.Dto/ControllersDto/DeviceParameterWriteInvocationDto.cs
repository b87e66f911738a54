using System;
using System.Runtime.Serialization;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Write request posted from the browser, using the same lower-case DataMember names as the
    /// read request.
    /// </summary>
    [DataContract]
    public class DeviceParameterWriteInvocationDto
    {
        [DataMember(Name = "action")] 
        public string Action { get; set; }

        /// <summary>
        /// Index is an int, so a missing "index" deserializes as 0 and IsValid cannot tell it apart
        /// from a real index 0.
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }

        /// <remarks>
        /// From device coordinates string to object conversion it does not work anymore
        /// because it is a simple string data type.
        /// </remarks>
        [DataMember(Name = "device")] 
        public string DeviceCoordinates { get; set; }

        /// <summary>
        /// Value travels as a string whatever the parameter's type. An empty string fails IsValid,
        /// so a write of an empty value is rejected.
        /// </summary>
        [DataMember(Name="value")]
        public string Value { get; set; }

        /// <summary>
        /// Monitor instance to check the write completion
        /// </summary>
        [DataMember(Name = "sessionId")]
        public string ParameterSessionId { get; set; }

        /// <summary>
        /// True only when Action is "write" in any letter case and both DeviceCoordinates and Value
        /// are non-empty. Index and ParameterSessionId are not checked.
        /// </summary>
        public bool IsValid()
        {
            return "write".Equals(Action, StringComparison.InvariantCultureIgnoreCase) &&
                   !string.IsNullOrEmpty(DeviceCoordinates) &&
                   !string.IsNullOrEmpty(Value);
        }
    }
}
