namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using Dalvato.Go.DataAcquisition.Common;

    /// <summary>
    /// The modbus serial handler.
    /// </summary>
    public class ModbusSerialHandler : GenericSerialHandler
    {
        /// <summary>
        /// The _serial handler.
        /// </summary>
        private static ModbusSerialHandler serialHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusSerialHandler"/> class. 
        /// </summary>
        public ModbusSerialHandler()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static ModbusSerialHandler Instance
        {
            get
            {
                // The lazy singleton has no lock, so the first calls made on several threads at
                // once may each create an instance.
                if (serialHandler == null)
                {
                    serialHandler = new ModbusSerialHandler();
                }

                return serialHandler;
            }
        }

        /// <summary>
        /// Gets the receive preload.
        /// </summary>
        /// <value>
        /// The receive preload.
        /// </value>
        public override byte[] ReceivePreload
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Stream validator.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="length">The length of the response that came from the czn.</param>
        /// <returns><c>True</c> if the stream
        /// is valid, <c>false</c> otherwise.</returns>
        public override bool StreamValidator(byte[] inputStream, ref int length)
        {
            // The whole received length is checked against the CRC, and length is never changed.
            return ModbusHelper.CheckCRC(inputStream, length);
        }
    }
}
