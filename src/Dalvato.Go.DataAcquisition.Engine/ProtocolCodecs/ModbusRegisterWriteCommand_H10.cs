/*
 * Modbus function 16, a write to several registers. The request body is the four-byte address and
 * count encoding, a byte count, then the register data. The reply only has to echo the address and
 * count encoding, which ExtractData rebuilds on each call.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using System;

    public class ModbusRegisterWriteCommand_H10 : ModbusRegisterCommand<ModbusRegisterAddress>
    {
       public ModbusRegisterWriteCommand_H10(NetworkCoordinates networkCoordinates, ModbusRegisterAddress modbusAddress)
            : base(networkCoordinates, modbusAddress)
        {
        }

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            // Example: 3 registers give num 6 and an 11-byte body, and outgoingDatas must contain
            // at least num bytes.
            int num = Register.NumberOfRegisters * 2;
            Byte[] ExpectedReply = new Byte[num + 4 + 1];
            int index = 0;
            this.EncodeMultiRegister(ExpectedReply, ref index);
            ExpectedReply[index++] = (byte)(num);
            Array.Copy(outgoingDatas, 0, ExpectedReply, index, num);
            return ExpectedReply;
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            byte[] multiRegisterEncoding = GetMultiRegisterEncoding();
            return VerifyReply(incomingBytes, idx, multiRegisterEncoding);
        }

        protected override byte CommandCode
        {
            get { return MODBUS_H10_MULTIPLE_REGISTER_WRITE_COMMAND_CODE; }
        }
    }
}
