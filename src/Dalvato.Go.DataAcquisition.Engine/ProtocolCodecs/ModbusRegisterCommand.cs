/*
 * Base for Modbus commands that target a register range of type T. It holds the register and
 * treats two commands as the same type when their registers compare equal. It encodes the start
 * address and register count as four big-endian bytes, and its VerifyReply reports a reply as a
 * one-byte array holding 1 on a match and 0 otherwise.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public abstract class ModbusRegisterCommand<T> : ModBusCommand where T : RegisterAddress
    {
        /// <summary>
        /// Modbus function codes; each name carries the hex value, so H10 is 16 and H16 is 22.
        /// </summary>
        protected const byte MODBUS_H01_COIL_READ_COMMAND_CODE = 1;
        protected const byte MODBUS_H02_DISCRETE_INPUT_READ_COMMAND_CODE = 2;
        protected const byte MODBUS_H03_REGISTER_READ_COMMAND_CODE = 3;
        protected const byte MODBUS_H04_INPUT_REGISTER_READ_COMMAND_CODE = 4;
        protected const byte MODBUS_H05_SINGLE_COIL_WRITE_COMMAND_CODE = 5;
        protected const byte MODBUS_H06_SINGLE_REGISTER_WRITE_COMMAND_CODE = 6;
        protected const byte MODBUS_H0F_MULTIPLE_COIL_WRITE_COMMAND_CODE = 15;
        protected const byte MODBUS_H10_MULTIPLE_REGISTER_WRITE_COMMAND_CODE = 16;
        protected const byte MODBUS_H16_REGISTER_MASKWRITE_COMMAND_CODE = 22;
        protected const int SIZE_OF_MULTIREGISTER_ENCODING = 4;

        public ModbusRegisterCommand(NetworkCoordinates networkCoordinates, T register)
            : base(networkCoordinates)
        {
            this.Register = register;
        }

        protected T Register { get; private set; }

        /// <summary>
        /// The test command is cast with as, so it must be a ModbusRegisterCommand of the same T.
        /// </summary>
        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            ModbusRegisterCommand<T> command = test as ModbusRegisterCommand<T>;
            T testReg = command.Register;
            if (this.Register.CompareTo(testReg) == 0) return true;
            return false;
        }

        /// <summary>
        /// Example: StartAddress 0x1234 with 2 registers gives 12 34 00 02, and idx advances by
        /// four.
        /// </summary>
        protected void EncodeMultiRegister(byte[] array, ref int idx)
        {
            array[idx++] = (byte)(Register.StartAddress >> 8);
            array[idx++] = (byte)(Register.StartAddress & 0x00ff);

            array[idx++] = (byte)(Register.NumberOfRegisters >> 8);
            array[idx++] = (byte)(Register.NumberOfRegisters & 0x00ff);
        }

        protected byte[] GetMultiRegisterEncoding()
        {
            byte[] array = new byte[SIZE_OF_MULTIREGISTER_ENCODING];
            int idx = 0;
            this.EncodeMultiRegister(array, ref idx);
            return array;
        }

        /// <summary>
        /// Requires at least two bytes after the expected block, so with idx 2 and a four-byte
        /// expectation the reply needs eight bytes. A shorter reply, or any differing byte, gives
        /// {0}.
        /// </summary>
        protected static byte[] VerifyReply(byte[] incomingBytes, int idx, byte[] expectedReply)
        {
            if (incomingBytes.Length < (idx + expectedReply.Length + 2))
            {
                return new byte[1] { 0 };
            }
            foreach (byte expectedByte in expectedReply)
            {
                if (incomingBytes[idx++] != expectedByte)
                {
                    return new byte[1] { 0 };            
                }
            }
            return new byte[1] { 1 };
        }
    }
}
