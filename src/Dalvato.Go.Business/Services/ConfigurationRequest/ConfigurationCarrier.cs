using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.Trace;
using System.IO;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Common.Helpers;
using System.Xml;
using Dalvato.Go.Services.DataTransfer;

namespace Dalvato.Go.Business.Services.ConfigurationRequest
{
    /// <summary>
    /// Answers a configuration request with the whole response in a single chunk.
    /// </summary>
    public sealed class ConfigurationCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        /// <summary>
        /// Local xml serializer
        /// </summary>
        private static XmlSerializer _serializer;

        #region Static Methods

        /// <summary>
        /// Check if the XML request is correct, to avoid exception, this is the easiest way: use the encapsulated
        /// deserializer provided by .NET
        /// </summary>
        public static bool IsCorrect(string xmlRequest)
        {
            // Any failure while reading the request counts as an invalid request, so no exception
            // reaches the caller. An empty string fails in the same way.
            using (var stringReader = new StringReader(xmlRequest))
            using (var reader = XmlReader.Create(stringReader))
            {
                try
                {
                    return Serializer.CanDeserialize(reader);
                }
                catch
                {
                    return false;
                }
            }
        }

        #endregion Static Methods

        #region Ctor

        /// <summary>
        /// Deserialize throws on invalid XML, so callers are expected to check IsCorrect first.
        /// Request is null if the root element is of another type.
        /// </summary>
        public ConfigurationCarrier(CompactSite site, string xmlRequest)
        {
            // Parse request
            using (var stringReader = new StringReader(xmlRequest))
                Request = Serializer.Deserialize(stringReader) as CurrentConfigurationRequest;
            Site = site;
        }

        #endregion Ctor

        #region Properties

        private static XmlSerializer Serializer
        {
            get
            {
                // The serializer is created lazily and then reused, because building an
                // XmlSerializer is costly. The null check is not locked, so concurrent first calls
                // may each build one.
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof(CurrentConfigurationRequest));
                return _serializer;
            }
        }

        private CurrentConfigurationRequest Request { get; set; }
        private CompactSite Site { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Build the chunk
        /// </summary>
        protected override FeedbackChunk BuildNextChunk()
        {
            var result = new FeedbackChunk();
            // The response is produced whole when the chunk is built, so IsLastChunk is always
            // true.
            result.Data = CurrentConfigurationResponse.Write(Site, Request);
            result.IsLastChunk = true;
            return result;
        }

        /// <summary>
        /// This is not really needed by we have to respect the contract
        /// </summary>
        protected override void StopAndClearRunningProcesses()
        {
        }

        #endregion Methods
    }
}
