/*
 * Answers a current-configuration request. The constructor parses the XML request and keeps the
 * hierarchy; building a chunk then generates the whole response from both as one final chunk.
 * IsCorrect lets a caller check the request's root element before constructing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Services.DataTransfer;


namespace Dalvato.Go.Business.Services.Configuration
{
    public sealed class CurrentConfigurationCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        public static bool IsCorrect(string xmlRequest)
        {
            using (var stringReader = new StringReader(xmlRequest))
            using (var xmlReader = XmlReader.Create(stringReader))
                try
                {
                    // CanDeserialize compares the root element with the request type, and any
                    // exception counts as no match.
                    return Serializer.CanDeserialize(xmlReader);
                }
                catch
                {
                    return false;
                }
        }

        public CurrentConfigurationCarrier(IGeneralHierarchy hierarchy, string xmlRequest)
        {
            using (var stringReader = new StringReader(xmlRequest))
                Request = Serializer.Deserialize(stringReader) as CurrentConfigurationRequest;
            Hierarchy = hierarchy;
        }

        private static XmlSerializer Serializer { get { return _serializer ?? (_serializer = new XmlSerializer(typeof(CurrentConfigurationRequest))); } }
        private static XmlSerializer _serializer;

        private CurrentConfigurationRequest Request { get; }
        private IGeneralHierarchy Hierarchy { get; }

        protected override FeedbackChunk BuildNextChunk()
        {
            // The response reflects the hierarchy as it stands when the chunk is built, not at
            // construction.
            return new FeedbackChunk
            {
                Data = CurrentConfigurationResponse.GetResponse(Hierarchy, Request),
                IsLastChunk = true
            };
        }
    }
}
