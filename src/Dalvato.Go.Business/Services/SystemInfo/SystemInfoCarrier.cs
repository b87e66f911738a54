namespace Dalvato.Go.Business.Services.SystemInfo
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using Dalvato.Go.Services.DataTransfer;

    /// <summary>
    /// The object that manages XML responses to XML requests.
    /// </summary>
    public sealed class SystemInfoCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        /// <summary>
        /// Built lazily on first use and shared by all instances, because constructing an
        /// XmlSerializer is costly.
        /// </summary>
        private static XmlSerializer _serializer;

        /// <summary>
        /// Gets a value indicating whether a request string can be deserialized.
        /// </summary>
        /// <param name="xmlRequest">The string to deserialize.</param>
        /// <returns>True if the string can be deserialized, false otherwise.</returns>
        public static bool IsCorrect(string xmlRequest)
        {
            // Any parse failure, such as malformed XML, is reported as false instead of an
            // exception, so callers can probe a request before building a carrier.
            using (TextReader stringReader = new StringReader(xmlRequest))
            using(XmlReader xmlReader = XmlReader.Create(stringReader))
            {
                try
                {
                    return Serializer.CanDeserialize(xmlReader);
                }
                catch { return false; }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInfoCarrier"/> class.
        /// </summary>
        public SystemInfoCarrier(string xmlRequest)
        {
            using (TextReader stringReader = new StringReader(xmlRequest))
            {
                // The cast yields null if the root is not a systemInfoRequest; a malformed string
                // throws here instead.
                Request = Serializer.Deserialize(stringReader) as SystemInfoRequest;
            }
        }
               
                
        private static XmlSerializer Serializer
        {
            get
            {
                // This check is not locked, so concurrent first calls may each build a serializer;
                // they are equivalent, and the last one assigned is kept.
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof(SystemInfoRequest));
                
                return _serializer;
            }
        }
        
        private SystemInfoRequest Request { get; set; }

        /// <summary>
        /// Builds the last chunk of data relative to this sequence of chunks. Do not dispense the chunk; simply construct it.
        /// </summary>
        /// <remarks>
        /// This method can return null to indicate that it is not possible to send a response to a request; for example, in case of 
        /// a malformed request.
        /// </remarks>
        protected override FeedbackChunk BuildNextChunk()
        {
            FeedbackChunk chunk = new FeedbackChunk();
            // The whole response fits in one chunk, so it is marked last and no further chunks are
            // built.
            chunk.Data = SystemInfoResponse.Write();
            chunk.IsLastChunk = true;
            return chunk;
        }

        /// <summary>
        /// Called when a ChunkCessation occurs; the implemention must stop and clear all running processes.
        /// </summary>
        protected override void StopAndClearRunningProcesses()
        {
            // do nothing.
        }
    }
}
