/*
 * Default serial line settings and device protocol: 9600 baud, 8 data bits, even parity, one stop
 * bit, Modbus.
 */
using System.IO.Ports;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Constants {

   public static class FieldConstants {

        #region Default Values

        public const int        DefaultBaudRate = 9600;
        public const int        DefaultDataBits = 8;
        /// <summary>
        /// Parity and StopBits are the System.IO.Ports enums.
        /// </summary>
        public const Parity     DefaultParity   = Parity.Even;
        public const DeviceProtocol DefaultProtocol = DeviceProtocol.Modbus;

        public const StopBits   DefaultStopBits = StopBits.One;

        #endregion Default Values
    }
}
