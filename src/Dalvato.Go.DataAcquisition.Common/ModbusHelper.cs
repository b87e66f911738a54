/*
 * Modbus RTU CRC-16: starts at 0xFFFF, takes each byte least significant bit first with the
 * reflected polynomial 0xA001, and is appended low byte first. CheckCRC expects the last two bytes
 * in that same order.
 */
namespace Dalvato.Go.DataAcquisition.Common
{
    public class ModbusHelper
    {
        public const int SIZE_OF_MODBUS_CRC = 2;

        private const uint MODBUS_CRC_POLYNOMIAL = 0xA001;

        private const uint MODBUS_CRC_START = 0xFFFF;
        public static ushort ComputeCRC (byte[] inputStream, int length)
        {
            // Fewer than two bytes, or a length beyond the array, returns 0.
            if (length < 2 || length > inputStream.Length)
            {
                return 0;
            }

            int itemPointer = 0;
            uint crc = MODBUS_CRC_START;

            while (length-- > 0)
            {
                byte item = inputStream[itemPointer++];
                for( int i = 0 ; i < 8 ; i++ )
                {
                    // The low bit of the byte XOR the CRC decides whether the polynomial is
                    // applied after the right shift.
                    uint carry = (uint) ((item ^ crc) & 0x01);
                    crc >>= 1;
                    if (carry != 0)
                        crc ^= MODBUS_CRC_POLYNOMIAL;
                    item >>= 1;
                }
            }

            return (ushort) crc;
        }
        public static bool CheckCRC (byte[] inputStream, int length )
        {
            if (length < 2 || length > inputStream.Length)
                return false;

            // length counts the two CRC bytes, low byte then high byte; the CRC is computed over
            // the first length-2 bytes.
            ushort crc2Add = (ushort)(inputStream[length - 1] * 256 + inputStream[length - 2]);
            if (ComputeCRC(inputStream, length - 2) == crc2Add)
                return true;
            else 
                return false;
        }
        public static bool AddCRC (byte[] inputStream, int length)
        {
            // Exit if the crc cannot be added into the array
            if ( length > inputStream.Length - 2)
                return false;

            ushort crc = ComputeCRC(inputStream, length);
            byte crc1 = (byte)(crc & 0xff);
            byte crc2 = (byte)(crc >> 8);

            // Low byte first, the reverse of the Micronet checksum order.
            inputStream[length] = crc1;
            inputStream[length+1] = crc2;
            
            return true;
        }
    }
}
