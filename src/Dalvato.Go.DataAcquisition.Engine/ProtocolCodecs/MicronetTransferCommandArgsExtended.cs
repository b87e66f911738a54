/*
 * Carries Micronet transfer settings beyond baud rate and parity: protocol, stop bits, CRC
 * checking and a module timeout toward the bus. Every value is fixed in the constructor, and only
 * the timeout can be changed afterwards.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public class MicronetTransferCommandArgsExtended : MicronetTransferCommandArgs
    {
        #region Protected variables

        protected MicronetTransferCommandProtocol _protocol;
        protected MicronetTransferCommandStopBits _stopBits;
        protected MicronetTransferCommandCrcCheck _crcCheck;
        /// <summary>
        /// Backs ModuleTimeoutToBus, the only field here with a setter; no range or unit is
        /// checked.
        /// </summary>
        protected uint _timeout;

        #endregion

        #region Constructor

        /// <summary>
        /// Baud rate and parity go to the base class; the other four values are stored as given,
        /// without validation.
        /// </summary>
        public MicronetTransferCommandArgsExtended(int baudRate, MicronetTransferCommandParity parity, MicronetTransferCommandProtocol protocol, MicronetTransferCommandStopBits stopBits, MicronetTransferCommandCrcCheck crcCheck, uint timeout)
            : base(baudRate, parity)
        {
            _protocol = protocol;
            _stopBits = stopBits;
            _crcCheck = crcCheck;
            _timeout = timeout;
        }

        #endregion

        #region Properties

        public MicronetTransferCommandProtocol Protocol
        {
            get
            {
                return _protocol;
            }
        }

        public MicronetTransferCommandStopBits NumberOfStopBits
        {
            get
            {
                return _stopBits;
            }
        }

        public MicronetTransferCommandCrcCheck EnableCrcCheck
        {
            get
            {
                return _crcCheck;
            }
        }

        /// <summary>
        /// Unlike the other properties, this one can be reassigned after construction, so a caller
        /// can adjust the timeout on an existing args object.
        /// </summary>
        public uint ModuleTimeoutToBus
        {
            get
            {
                return _timeout;
            }

            set
            {
                _timeout = value;
            }
        }

        #endregion
    }
}
