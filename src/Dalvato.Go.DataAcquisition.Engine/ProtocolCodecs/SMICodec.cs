/*
 * Micronet codec for a smart module interface. The constructor addresses the interface through
 * Micronet coordinates built from its interface address and adds a padding codec in cascade.
 * Create maps serial port settings onto the transfer arguments. CodeTimeoutValue converts a
 * millisecond timeout into a one-byte count of 50 ms steps.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using System;
    using Common;
    using Dalvato.Go.Constants.Enums;
    using BusinessObjects.Settings;
    using System.IO.Ports;

    public class SMICodec : SmartModuleTransferCommand
    {
        public SMICodec(byte interfaceAddress, MicronetTransferCommandArgsExtended commandArgsExtended)
            : base(new MicronetNetworkCoordinates(238, interfaceAddress), commandArgsExtended)
        {
            this.AddCascadedCodec(new MicronetXXPadderUnpadder(130));
        }

        /// <summary>
        /// Empty override: this codec does nothing at this step.
        /// </summary>
        protected override void ByPassTargetAddress() { }

        /// <summary>
        /// For Micronet, parity and protocol stay Micronet with one stop bit. Only for Modbus are
        /// parity and stop bits taken from the port settings. The module CRC check is always
        /// enabled, and timeout is passed through unchanged.
        /// </summary>
        public static SMICodec Create(SMInterface smi, FullSerialPortSettings fsps, NetworkProtocol networkProtocol, uint timeout)
        {
            var parity = MicronetTransferCommandParity.Micronet;
            var protocol = MicronetTransferCommandProtocol.Micronet;
            var stopBits = MicronetTransferCommandStopBits.OneStopBit;
            if (networkProtocol == NetworkProtocol.Modbus)
            {
                protocol = MicronetTransferCommandProtocol.Modbus;
                switch (fsps.Parity)
                {
                    case Parity.None:
                        parity = MicronetTransferCommandParity.None;
                        break;
                    case Parity.Even:
                        parity = MicronetTransferCommandParity.Even;
                        break;
                    case Parity.Odd:
                        parity = MicronetTransferCommandParity.Odd;
                        break;
                    // Mark, Space or any other parity is logged as an error, and the Micronet
                    // parity default stays in place.
                    default:
                        EngineLog.AddMessage(EngineLogClass.Error, EngineLogStrings.MissingTypeHandling(fsps.GetType(), typeof(SMICodec).ToString()));
                        break;
                }
                // Any stop-bit setting other than Two keeps one stop bit.
                if (fsps.StopBits == StopBits.Two)
                {
                    stopBits = MicronetTransferCommandStopBits.TwoStopBits;
                }
            }
            return new SMICodec(smi.InterfaceAddress,
                    new MicronetTransferCommandArgsExtended(fsps.BaudRate, 
                                                            parity, 
                                                            protocol, 
                                                            stopBits, 
                                                            MicronetTransferCommandCrcCheck.EnableModuleInterfaceCrcCheck, 
                                                            timeout));
        }

        /// <summary>
        /// Negative input makes Convert.ToUInt32 throw OverflowException, which is logged, and the
        /// fixed count 5 is returned. The converted value is not used otherwise.
        /// </summary>
        public static uint CodeTimeoutValue(int timeoutValueInMilliseconds)
        {
            uint timeoutValueInFiftyMillisecondsCounts;
            try
            {
                timeoutValueInFiftyMillisecondsCounts = Convert.ToUInt32(timeoutValueInMilliseconds);
            }
            catch (OverflowException)
            {
                EngineLog.AddMessage(EngineLogClass.Error, EngineLogStrings.ItemOfTheWrongType(typeof(UInt32), typeof(Int32), typeof(SMICodec).ToString()));
                return 5u;
            }
            
            // Up to 50 ms gives 0, and 12800 ms or more gives 255.
            if (timeoutValueInMilliseconds <= 50) return 0u;
            if (timeoutValueInMilliseconds >= 12800) return 255u;
            // Decimal Math.Round rounds halves to even. For example, 1000 ms gives 950 / 50 = 19.
            // 75 ms gives 0.5, which rounds to 0, and 125 ms gives 1.5, which rounds to 2.
            return (uint)Math.Round(((decimal)(timeoutValueInMilliseconds - 50)) / ((decimal)50));
        }
    }
}
