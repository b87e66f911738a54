/*
 * Parses a configuration change request from XML at construction. When a chunk is asked for, it
 * applies the request through the supplied changer and returns the serialized response as a single
 * final chunk. IsCorrect lets a caller test whether a string holds this request type before
 * constructing the carrier.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Services.DataTransfer;
using RequestType = Dalvato.Go.Business.Services.Configuration.ConfigurationChangeRequest;
using ResponseType = Dalvato.Go.Business.Services.Configuration.ConfigurationChangeResponse;


namespace Dalvato.Go.Business.Services.Configuration
{
    public sealed class ConfigurationChangeCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        public ConfigurationChangeCarrier(Func<RequestType, ResponseType> changer, string xmlRequest)
        {
            using (var stringReader = new StringReader(xmlRequest))
            {
                // A root element that deserializes to another type leaves Request null through the
                // as cast, while malformed XML makes Deserialize throw.
                Request = RequestSerializer.Deserialize(stringReader) as RequestType;
            }
            Changer = changer;
        }

        public static bool IsCorrect(string xmlRequest)
        {
            using (var stringReader = new StringReader(xmlRequest))
            {
                using (var xmlReader = XmlReader.Create(stringReader))
                {
                    try
                    {
                        // CanDeserialize checks the root element against the request type, and any
                        // exception raised while reading counts as not correct.
                        return RequestSerializer.CanDeserialize(xmlReader);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
        }

        protected override FeedbackChunk BuildNextChunk()
        {
            // The change runs each time a chunk is built; IsLastChunk true marks this as the only
            // chunk.
            var responseData = GenericSerializerXml.Serialize(Changer(Request));
            return new FeedbackChunk { Data = responseData, IsLastChunk = true };
        }
        
        private static XmlSerializer RequestSerializer { get { return responseSerializer ?? (responseSerializer = new XmlSerializer(typeof(RequestType))); } }
        private static XmlSerializer responseSerializer;

        private Func<RequestType, ResponseType> Changer { get; }
        private RequestType Request { get; }
    }
}
