/*
 * Builds Modbus function 0x16 (Mask Write Register) requests and checks the reply against the
 * request that was just sent. The request data is remembered on the instance, so GetCommandData
 * must run before ExtractData on the same object.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public class ModbusRegisterMaskWriteCommand_H16 : ModbusRegisterCommand<ModbusRegisterAddress>
    {
        #region Members

        /// <summary>
        /// Holds the last request data so ExtractData can compare the reply against it; it is null
        /// until GetCommandData has run.
        /// </summary>
        private byte[] _executeCommandDataConfirmation;

        #endregion

        #region Constructor

        public ModbusRegisterMaskWriteCommand_H16(NetworkCoordinates networkCoordinates, ModbusRegisterAddress modbusAddress) : base(networkCoordinates, modbusAddress)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Layout is address high, address low, AND mask 0x0000, then the OR mask from
        /// outgoingDatas[0] and [1]. With an AND mask of zero the register ends up equal to the OR
        /// mask. Example: StartAddress 0x0102 and data {0xAB, 0xCD} give {01 02 00 00 AB CD}.
        /// outgoingDatas needs at least two bytes.
        /// </summary>
        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            byte[] commandData = new byte[6];
            int idx = 0;

            // Only the low 16 bits of StartAddress reach the frame.
            commandData[idx++] = (byte)(Register.StartAddress >> 8);
            commandData[idx++] = (byte)(Register.StartAddress & 0xFF);
            commandData[idx++] = 0;
            commandData[idx++] = 0;
            commandData[idx++] = outgoingDatas[0];
            commandData[idx++] = outgoingDatas[1];

            _executeCommandDataConfirmation = commandData;

            return commandData;
        }

        protected override byte[] ExtractData(byte[] incomingBytes, int idx)
        {
            return VerifyReply(incomingBytes, idx, _executeCommandDataConfirmation);
        }

        #endregion

        #region Properties

        protected override byte CommandCode
        {
            get { return 0x16; }
        }

        #endregion
    }
}
