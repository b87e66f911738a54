/*
 * Modbus function 06, a write to one register. GetCommandData builds the four-byte request body:
 * address high byte, address low byte, then the first two bytes of outgoingDatas. It keeps that
 * body in ExpectedReply because the reply to this function echoes it, and ExtractData compares the
 * reply against it. GetCommandData must therefore run on the same instance before ExtractData.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    public class ModbusRegisterWriteCommand_H06 : ModbusRegisterCommand<ModbusRegisterAddress>
    {
        private byte[] ExpectedReply;

        public ModbusRegisterWriteCommand_H06(NetworkCoordinates networkCoordinates, ModbusRegisterAddress modbusAddress)
            : base(networkCoordinates, modbusAddress)
        {
        }

        /// <summary>
        /// outgoingDatas must hold at least two bytes; any bytes beyond the first two are ignored.
        /// </summary>
        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            Byte[] ExpectedReply = new Byte[4];
            int index = 0;
            ExpectedReply[index++] = (byte)(this.Register.StartAddress >> 8);
            ExpectedReply[index++] = (byte)(this.Register.StartAddress & 0x00ff);
            ExpectedReply[index++] = outgoingDatas[0];
            ExpectedReply[index++] = outgoingDatas[1];
            this.ExpectedReply = ExpectedReply;
            return ExpectedReply;
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            return VerifyReply(incomingBytes, idx, this.ExpectedReply);
        }

        protected override byte CommandCode
        {
            get { return MODBUS_H06_SINGLE_REGISTER_WRITE_COMMAND_CODE; }
        }
    }
}
