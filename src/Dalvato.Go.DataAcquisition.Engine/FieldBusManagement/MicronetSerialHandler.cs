namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using System.IO.Ports;
    using System.Threading;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.DataAcquisition.Common;

    /// <summary>
    /// Serial handler for Micronet devices.
    /// </summary>
    public class MicronetSerialHandler : SerialHandler
    {
        #region Constants

        /// <summary>
        /// The preload byte 1.
        /// </summary>
        private const byte PreloadByte1 = 0x55;

        /// <summary>
        /// The preload byte 2.
        /// </summary>
        private const byte PreloadByte2 = 0x82;

        /// <summary>
        /// The preloaded parity byte.
        /// </summary>
        private const byte PreloadedParityByte = 0;

        /// <summary>
        /// The position of length in the response.
        /// </summary>
        private const int PositionOfLengthInResponse = 4;

        /// <summary>
        /// The total length of the packet.
        /// </summary>
        private const int TotalLengthOfPacket = 7;

        #endregion

        /// <summary>
        /// The _serial handler.
        /// </summary>
        private static MicronetSerialHandler serialHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="MicronetSerialHandler"/> class. 
        /// </summary>
        public MicronetSerialHandler()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static MicronetSerialHandler Instance
        {
            get
            {
                if (serialHandler == null)
                {
                    serialHandler = new MicronetSerialHandler();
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
                // Received frames start with the preload byte 0x82, which the sender also sends
                // before every frame.
                return new byte[] { PreloadByte2 };
            }
        }

        /// <summary>
        /// Method used for sending the request's bytes.
        /// </summary>
        /// <param name="serialPort">The Serial port channel.</param>
        /// <param name="bytesToBeSent">Bytes to be sent.</param>
        public override void FieldSender(SerialPort serialPort, byte[] bytesToBeSent)
        {
            // Sequence: 0x55 sent with odd parity, then the first byte of the frame, then the
            // parity switches to even for the rest. Changing the order or the parity switches
            // changes what goes out on the line.
            serialPort.Handshake = Handshake.None;
            byte[] preload1 = { PreloadByte1 };
            byte[] preload2 = new byte[] { bytesToBeSent[0] };
            // Throws if bytesToBeSent is empty, because the first byte is always taken as the
            // second preload byte.
            byte[] cleanData = new byte[bytesToBeSent.Length - 1];

            for (int i = 1; i < bytesToBeSent.Length; i++)
            {
                cleanData[i - 1] = bytesToBeSent[i];
            }

            serialPort.Parity = Parity.Odd;
            serialPort.ParityReplace = PreloadedParityByte;
            serialPort.Write(preload1, 0, 1);
            // This short pause keeps the first preload byte apart from the one that follows.
            Thread.Sleep(1);
            // This byte is still written with odd parity; the parity is only switched to even
            // after it.
            serialPort.Write(preload2, 0, 1);
            serialPort.Parity = Parity.Even;
            serialPort.Write(cleanData, 0, cleanData.Length);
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
            // The byte at index 4 holds the payload length, and the frame adds 7 more bytes. For
            // example, 3 at index 4 means a frame of 10 bytes. A frame of 4 bytes or fewer is
            // never accepted.
            if (length > PositionOfLengthInResponse)
            {
                int expectedLength = inputStream[PositionOfLengthInResponse] + TotalLengthOfPacket;
                if (length >= expectedLength && MicronetHelper.CheckCRC(inputStream, expectedLength))
                {
                    // length is cut down to the frame size, so any bytes received after the frame
                    // are left out.
                    length = expectedLength;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method called from SerialPorts constructors.
        /// </summary>
        /// <param name="serialPort">The serial port.</param>
        /// <param name="settings">The serial settings.</param>
        public override void ConfigureSerial(SerialPort serialPort, SerialPortSettings settings)
        {
            // Unlike the generic handler, this has no null checks, and it always forces 8 data
            // bits, even parity and one stop bit; only the baud rate is taken from the settings.
            BasicSerialPortSettings fullSettings = settings as BasicSerialPortSettings;
            serialPort.BaudRate = fullSettings.BaudRate;
            serialPort.Parity = Parity.Even;
            serialPort.StopBits = StopBits.One;
            serialPort.DataBits = 8;
        }
    }
}
