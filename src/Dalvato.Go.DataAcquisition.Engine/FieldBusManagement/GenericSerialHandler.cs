namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using System.IO.Ports;
    using Dalvato.Go.BusinessObjects.Settings;

    /// <summary>
    /// Serial handler for the SerialRequester class.
    /// </summary>
    public abstract class GenericSerialHandler : SerialHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericSerialHandler"/> class. 
        /// </summary>
        protected GenericSerialHandler()
        {
        }

        /// <summary>
        /// Method used for sending the request's bytes.
        /// </summary>
        /// <param name="serialPort">The Serial port channel.</param>
        /// <param name="bytesToBeSent">Bytes to be sent.</param>
        public override void FieldSender(SerialPort serialPort, byte[] bytesToBeSent)
        {
            // The whole buffer is written in a single call, with no framing bytes added.
            serialPort.Write(bytesToBeSent, 0, bytesToBeSent.Length);
        }

        /// <summary>
        /// Method called from SerialPorts constructors.
        /// </summary>
        /// <param name="serialPort">The serial port.</param>
        /// <param name="settings">The serial settings.</param>
        public override void ConfigureSerial(SerialPort serialPort, SerialPortSettings settings)
        {
            // A null port, or settings that are not FullSerialPortSettings, leave the port as it
            // is, without an error.
            if (serialPort == null)
            {
                return;
            }

            FullSerialPortSettings fullSettings = settings as FullSerialPortSettings;
            if (fullSettings == null)
            {
                return;
            }

            serialPort.BaudRate = fullSettings.BaudRate;
            serialPort.Parity = fullSettings.Parity;
            serialPort.StopBits = fullSettings.StopBits;
            serialPort.DataBits = fullSettings.DataBits;
        }
    }
}
