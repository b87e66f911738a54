using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    /// <summary>
    /// Modbus functions 03 (holding registers) and 04 (input registers): reads the address's
    /// registers; the data are the register bytes, two per register, high byte first.
    /// </summary>
    public class ModbusRegisterReadCommand_HXX : ModbusRegisterCommand<ModbusRegisterAddress>
    {
        public ModbusRegisterReadCommand_HXX(NetworkCoordinates networkCoordinates, ModbusRegisterAddress register)
            : base(networkCoordinates, register)
        {
        }

        protected override byte CommandCode => Register.RegisterType == ModbusRegisterType.Input
            ? MODBUS_H04_INPUT_REGISTER_READ_COMMAND_CODE
            : MODBUS_H03_REGISTER_READ_COMMAND_CODE;

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            return GetMultiRegisterEncoding();
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            int byteCount = incomingBytes[idx++];
            if (byteCount != Register.NumberOfRegisters * 2 || incomingBytes.Length < idx + byteCount + 2)
            {
                return null;
            }

            byte[] data = new byte[byteCount];
            Array.Copy(incomingBytes, idx, data, 0, byteCount);
            return data;
        }
    }

    /// <summary>
    /// Modbus functions 01 (coils) and 02 (discrete inputs): the reply packs eight bits a byte,
    /// lowest address first; the data are one byte (0 or 1) per bit, as the memory map holds them.
    /// </summary>
    public class ModbusBooleanReadCommand_H01H02 : ModbusRegisterCommand<ModbusBooleanAddress>
    {
        public ModbusBooleanReadCommand_H01H02(NetworkCoordinates networkCoordinates, ModbusBooleanAddress register)
            : base(networkCoordinates, register)
        {
        }

        protected override byte CommandCode => Register.BooleanType == ModbusBooleanType.Coil
            ? MODBUS_H01_COIL_READ_COMMAND_CODE
            : MODBUS_H02_DISCRETE_INPUT_READ_COMMAND_CODE;

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            return GetMultiRegisterEncoding();
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            int count = Register.NumberOfRegisters;
            int byteCount = incomingBytes[idx++];
            if (byteCount != (count + 7) / 8 || incomingBytes.Length < idx + byteCount + 2)
            {
                return null;
            }

            byte[] data = new byte[count];
            for (int i = 0; i < count; i++)
            {
                data[i] = (byte)((incomingBytes[idx + i / 8] >> (i % 8)) & 1);
            }

            return data;
        }
    }

    /// <summary>
    /// Modbus function 05: sets one coil on (FF 00) when the first outgoing byte is not zero,
    /// off (00 00) otherwise. The reply echoes the request.
    /// </summary>
    public class ModbusCoilWriteCommand_H05 : ModbusRegisterCommand<ModbusBooleanAddress>
    {
        private byte[] _expectedReply;

        public ModbusCoilWriteCommand_H05(NetworkCoordinates networkCoordinates, ModbusBooleanAddress register)
            : base(networkCoordinates, register)
        {
        }

        protected override byte CommandCode => MODBUS_H05_SINGLE_COIL_WRITE_COMMAND_CODE;

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            bool on = outgoingDatas.Length > 0 && outgoingDatas[0] != 0;
            _expectedReply = new byte[]
            {
                (byte)(Register.StartAddress >> 8), (byte)(Register.StartAddress & 0xff),
                (byte)(on ? 0xff : 0x00), 0x00
            };
            return _expectedReply;
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            return VerifyReply(incomingBytes, idx, _expectedReply);
        }
    }

    /// <summary>
    /// The identification of a Dalvato Modbus device: function 2B (encapsulated interface),
    /// MEI 0E (read device identification), individual access to one private object. The data
    /// are the object's value, ASCII hex codes: the first four characters, a separator, the next
    /// four.
    /// </summary>
    public abstract class ModbusDalvatoIdentificationCommand : ModBusCommand
    {
        private const byte ENCAPSULATED_INTERFACE_COMMAND_CODE = 0x2B;
        private const byte MEI_READ_DEVICE_IDENTIFICATION = 0x0E;
        private const byte INDIVIDUAL_ACCESS = 0x04;

        protected ModbusDalvatoIdentificationCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates)
        {
        }

        /// <summary>
        /// The private object that holds the codes.
        /// </summary>
        public abstract byte ObjectId { get; }

        protected override byte CommandCode => ENCAPSULATED_INTERFACE_COMMAND_CODE;

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            return new[] { MEI_READ_DEVICE_IDENTIFICATION, INDIVIDUAL_ACCESS, ObjectId };
        }

        /// <summary>
        /// Reply: MEI, access code, conformity, more follows, next object, object count, then
        /// object id, length, value.
        /// </summary>
        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            const int objectIdOffset = 6;
            if (incomingBytes.Length < idx + objectIdOffset + 2 + 2 || incomingBytes[idx] != MEI_READ_DEVICE_IDENTIFICATION || incomingBytes[idx + objectIdOffset] != ObjectId)
            {
                return null;
            }

            int length = incomingBytes[idx + objectIdOffset + 1];
            int start = idx + objectIdOffset + 2;
            if (incomingBytes.Length < start + length + 2)
            {
                return null;
            }

            byte[] data = new byte[length];
            Array.Copy(incomingBytes, start, data, 0, length);
            return data;
        }

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            return ((ModbusDalvatoIdentificationCommand)test).ObjectId == ObjectId;
        }
    }

    /// <summary>
    /// Family code and release of a Dalvato Modbus device (object 0x80).
    /// </summary>
    public class ModbusDalvatoFamilyAndReleaseIdentificationCommand : ModbusDalvatoIdentificationCommand
    {
        public const byte FAMILY_AND_RELEASE_OBJECT_ID = 0x80;

        public ModbusDalvatoFamilyAndReleaseIdentificationCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates)
        {
        }

        public override byte ObjectId => FAMILY_AND_RELEASE_OBJECT_ID;
    }

    /// <summary>
    /// PCH (circuit) code and polycarbonate code of a Dalvato Modbus device (object 0x81).
    /// </summary>
    public class ModbusDalvatoPolycarbonateAndCIMIdentificationCommand : ModbusDalvatoIdentificationCommand
    {
        public const byte POLYCARBONATE_AND_CIM_OBJECT_ID = 0x81;

        public ModbusDalvatoPolycarbonateAndCIMIdentificationCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates)
        {
        }

        public override byte ObjectId => POLYCARBONATE_AND_CIM_OBJECT_ID;
    }
}
