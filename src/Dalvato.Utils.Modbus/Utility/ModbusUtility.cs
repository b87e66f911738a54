using System;

namespace Dalvato.Utils.Modbus.Utility
{
    /// <summary>
    /// Conversions of values into register contents in network order (high byte first).
    /// </summary>
    public static class ModbusUtility
    {
        /// <summary>
        /// One register: the value rounded to a signed 16-bit integer. A value outside the
        /// 16-bit range throws OverflowException.
        /// </summary>
        public static byte[] GetNetworkOrderedBytesFromSignedInt(decimal value)
        {
            short register = Convert.ToInt16(value);
            return new[] { (byte)(register >> 8), (byte)register };
        }

        /// <summary>
        /// Two registers: the value as an IEEE 754 single-precision float, high word first.
        /// </summary>
        public static byte[] GetNetworkOrderedBytesFromIEEE754(decimal value)
        {
            byte[] bytes = BitConverter.GetBytes((float)value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
