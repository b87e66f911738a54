/*
 * Micronet transfer command that forwards a payload through a smart module. Requests use code 0x60
 * and replies use code 0x61. The request data is a three-byte preamble built from the extended
 * args, followed by the outgoing payload. ExtractData strips the reply framing and returns only
 * the forwarded response.
 */
using System.Collections.Generic;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public class SmartModuleTransferCommand : MicronetCommand
    {
        protected MicronetTransferCommandArgsExtended _commandArgsExtended;

        public SmartModuleTransferCommand(NetworkCoordinates networkCoordinates, MicronetTransferCommandArgsExtended commandArgsExtended)
                    : base(networkCoordinates)
        {
            this._commandArgsExtended = commandArgsExtended;
        }

        /// <summary>
        /// Changes the args object this command holds, so the next GetCommandData call emits the
        /// new timeout byte.
        /// </summary>
        public void ChangeTimeout(uint newTimeout)
        {
            _commandArgsExtended.ModuleTimeoutToBus = newTimeout;
        }

        protected override byte GetRequestCommandCode()
        {
            return 0x60;
        }

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            List<byte> micronetPreamble = new List<byte>();
            
            // Each of the first two preamble bytes is a byte sum: the mode byte plus the stop
            // bits, then the protocol plus the CRC-check setting.
            byte baudRateParityAndStopBits = _commandArgsExtended.ModeByte();
            baudRateParityAndStopBits += (byte)_commandArgsExtended.NumberOfStopBits;
            micronetPreamble.Add(baudRateParityAndStopBits); 

            byte protocolAndCrc = (byte)_commandArgsExtended.Protocol;
            protocolAndCrc += (byte)_commandArgsExtended.EnableCrcCheck;
            micronetPreamble.Add(protocolAndCrc);

            // The cast keeps only the low 8 bits; results of CodeTimeoutValue, from 0 to 255, fit
            // unchanged.
            byte moduleTimeoutToBus = (byte)_commandArgsExtended.ModuleTimeoutToBus;
            micronetPreamble.Add(moduleTimeoutToBus);

            byte[] preambleBytes = micronetPreamble.ToArray();
            byte[] commandData = new byte[preambleBytes.Length + outgoingDatas.Length];
            Array.Copy(preambleBytes, commandData, preambleBytes.Length);
            Array.Copy(outgoingDatas, 0, commandData, preambleBytes.Length, outgoingDatas.Length);
            return commandData;
        }

        protected override byte[] GetReplyCommandCode()
        {
            return new byte[1] { 0x61 };
        }

        /// <summary>
        /// Removes five leading bytes and the last two, so a 12-byte reply gives 5 bytes copied
        /// from index 5. Fewer than seven bytes gives null, and exactly seven gives an empty array.
        /// </summary>
        protected override byte[] ExtractData(byte[] incomingBytes)
        {
            int lengthOfActualResponse = ((int)incomingBytes.Length - 3 /* module address + lenght + errcode */
                                                                     - 2 /* total command length */
                                                                     - 2 /* CRC */
                                                                     );
            if (lengthOfActualResponse < 0) return null;
            byte[] actualResponse = new byte[lengthOfActualResponse];
            System.Array.Copy(incomingBytes, 5, actualResponse, 0, lengthOfActualResponse);
            return actualResponse;
        }

        /// <summary>
        /// Any two commands of this kind count as the same command type.
        /// </summary>
        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            return true;
        }
    }
}
