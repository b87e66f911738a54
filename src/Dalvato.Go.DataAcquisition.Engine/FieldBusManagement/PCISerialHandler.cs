using Dalvato.Go.BusinessObjects;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    /// <summary>
    /// Validates PCI frames with the Micronet helper; a single shared instance is exposed through
    /// Instance.
    /// </summary>
    public class PCISerialHandler : GenericSerialHandler
    {
        public PCISerialHandler()
        : base()
        { }

        //Invoked upon reading a stream. Shall split it according to the actual protocol
        public override bool StreamValidator(byte[] inputStream, ref int length)
        {
            // PurgeXX returns null when no candidate frame is found, which counts as invalid;
            // otherwise the candidate must pass the CRC check.
            var candidateStream = MicronetHelper.PurgeXX(inputStream, length, 130);

            if (candidateStream != null)
            {
                return MicronetHelper.CheckCRC(candidateStream, candidateStream.Length);
            }

            return false;
        }


        #region PCI Instance
        public override byte[] ReceivePreload
        {
            get
            {
                return null; //The PCI does not require any preload, just proceed with the stream reading task
            }
        }

        private static PCISerialHandler instance = null;
        /// <summary>
        /// The lazy creation has no lock, so two threads reaching it at the same time can each
        /// build an instance.
        /// </summary>
        public static PCISerialHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PCISerialHandler();
                }

                return instance;
            }
        }
        #endregion
    }
}
