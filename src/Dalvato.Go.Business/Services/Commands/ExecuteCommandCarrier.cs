using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Services.DataTransfer;

namespace Dalvato.Go.Business.Services.Commands
{
	/// <summary>
	/// This "chunk dispenser" is able to simplify the use of business execute command service (launch the task in a thread + prevent timeouts).
	/// </summary>
	public sealed class ExecuteCommandCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
	{
		/// <summary>
		/// Determines whether a request object could be deserialized from an XML string.
		/// </summary>
		public static bool IsCorrect(string xmlRequest)
		{
			using (StringReader reader = new StringReader(xmlRequest))
			using (XmlReader xmlReader = XmlReader.Create(reader))
			{
				try
				{
					return ExecuteCommandCarrier.Serializer.CanDeserialize(xmlReader);
				}
				catch
				{
					return false;
				}
			}
		}

		public ExecuteCommandCarrier(IGeneralHierarchy hierarchy, string xmlRequest)
		{ 
			using (StringReader reader = new StringReader(xmlRequest))
			{
				// If the root type does not match, Request becomes null.
				Request = ExecuteCommandCarrier.Serializer.Deserialize(reader) as CommandRequest;
			}
			Hierarchy = hierarchy;
		}

		#region Chunk dispenser

		protected override FeedbackChunk BuildNextChunk()
		{
			FeedbackChunk chunk = new FeedbackChunk();
			// One chunk holds the whole command response, and it is marked as the last chunk.
			chunk.Data = CommandResponse.Write(this.Hierarchy, Request);
			chunk.IsLastChunk = true;
			return chunk;
		}

		#endregion

		#region private

		private CommandRequest Request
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
				// Created once and shared by all instances. The lazy init is unsynchronised.
				return _serializer ?? (_serializer = new XmlSerializer(typeof(CommandRequest)));
			}
		}

        #endregion
	}
}
