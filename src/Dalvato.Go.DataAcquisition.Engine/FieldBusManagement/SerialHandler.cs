using System.IO.Ports;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings;

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    /// <summary>
    /// An object that implements this interface represent an access to a generic data structure, bi-directional, with generic properties and methods that can be used to in order to take advantage of them
    /// </summary>
    public abstract class SerialHandler
    {
        /// <summary>
        /// Each handler gets a sequential Id from a static counter, starting at 0 in the order
        /// constructed.
        /// </summary>
        private int _id;
        private static int PrivateSerialHandlerCounter = 0;

        public abstract void FieldSender(SerialPort serialPort, byte[] bytesToBeSent);

        //Detects if a stream really fits the required criteria and, if successful trims it
        public abstract bool StreamValidator(byte[] inputStream, ref int length);

        //Prepares the receiving buffer field if needed
        public abstract byte[] ReceivePreload { get; }

        //Sets up the SerialPort instance to match the serial handler settings
        public abstract void ConfigureSerial(SerialPort serialPort, SerialPortSettings settings);

        /// <summary>
        /// The counter increment is not atomic, so handlers built at the same time on different
        /// threads may share an Id.
        /// </summary>
        protected SerialHandler()
        {
            Id = PrivateSerialHandlerCounter++;
        }

        public int Id
        {
            get
            {
                return _id;
            }

            private set
            {
                _id = value;
            }
        }
    }
}
