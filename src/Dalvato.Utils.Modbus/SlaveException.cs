using System;

namespace Dalvato.Utils.Modbus
{
    /// <summary>
    /// Modbus exception codes a slave answers with (function code | 0x80, then this code).
    /// </summary>
    public enum SlaveExceptionCode : byte
    {
        IllegalFunction = 1,
        IllegalDataAddress = 2,
        IllegalDataValue = 3,
        SlaveDeviceFailure = 4,
        GatewayPathUnavailable = 10
    }

    /// <summary>
    /// Thrown by a datastore provider to make the slave answer with a Modbus exception response.
    /// </summary>
    public class SlaveException : Exception
    {
        public SlaveException(SlaveExceptionCode code, string message) : base(message)
        {
            Code = code;
        }

        public SlaveExceptionCode Code { get; }
    }
}
