using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Services.DataTransfer;

namespace Dalvato.Go.Business.Services.Parameters
{
	/// <summary>
	/// This "chunk dispenser" is able to simplify the use of business write parameters service (launch the task in a thread + prevent timeouts).
	/// </summary>
	public sealed class WriteParametersCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
	{
        /// <summary>
        /// Determines whether a request object could be deserialized from an XML string.
        /// </summary>
        public static bool IsCorrect(string xmlRequest)
		{
			// The parse exceptions this reader raises are caught and turned into false. A null
			// string is not caught, because the StringReader constructor throws before the try.
			using (StringReader reader = new StringReader(xmlRequest))
			using (XmlReader xmlReader = XmlReader.Create(reader))
			{
				try
				{
					// CanDeserialize only checks the root element, not the body, so a true result
					// does not guarantee that the constructor will succeed.
					return WriteParametersCarrier.Serializer.CanDeserialize(xmlReader);
				}
				catch
				{
					return false;
				}
			}
		}

		public WriteParametersCarrier(IGeneralHierarchy hierarchy, string xmlRequest)
		{ 
			using (StringReader reader = new StringReader(xmlRequest))
			{
				// If the root type does not match, the "as" cast leaves Request null, which then
				// reaches the response writer.
				Request = WriteParametersCarrier.Serializer.Deserialize(reader) as ParameterWriteRequest;
			}
			Hierarchy = hierarchy;
		}

		#region IFeedbackDispenser

		protected override FeedbackChunk BuildNextChunk()
		{
			FeedbackChunk chunk = new FeedbackChunk();
			// The whole response is produced in one chunk marked as last, so there is never a
			// follow-up chunk.
			chunk.Data = ParameterWriteResponse.Write(this.Hierarchy, Request);
			chunk.IsLastChunk = true;
			return chunk;
		}

		protected override void StopAndClearRunningProcesses()
		{ 
		}

		#endregion

		#region private

		private ParameterWriteRequest Request
		{
			get;
		}

		private IGeneralHierarchy Hierarchy
		{
			get;
		}

		private static XmlSerializer _serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				// The serializer is created once, lazily, and reused because XmlSerializer
				// construction is costly. This lazy init has no lock, so concurrent first calls
				// may each build one.
				return _serializer ?? (_serializer = new XmlSerializer(typeof(ParameterWriteRequest)));
			}
		}

		#endregion
	}
}
