namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using System.IO.Ports;
    using Dalvato.Go.BusinessObjects.Settings;

    /// <summary>
    /// The custom serial handler.
    /// </summary>
    public class CustomSerialHandler : GenericSerialHandler
    {
        /// <summary>
        /// The _validator.
        /// </summary>
        private StreamValidator m_validator;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSerialHandler"/> class.
        /// </summary>
        /// <param name="validator">
        /// The validator.
        /// </param>
        public CustomSerialHandler(StreamValidator validator)
        {
            // The validator delegate is called on every received frame; a null delegate causes
            // StreamValidator to throw.
            this.Validator = validator;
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
                // Null means no receive preload is used for custom frames.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the validator.
        /// </summary>
        /// <value>
        /// The validator.
        /// </value>
        private StreamValidator Validator
        {
            get
            {
                return this.m_validator;
            }

            set
            {
                this.m_validator = value;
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
            // The delegate may shorten length to the actual frame length, in the same way the
            // Micronet validator does.
            return this.Validator(inputStream, ref length);
        }
    }
}
