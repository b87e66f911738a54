using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Services.DataTransfer;

namespace Dalvato.Go.Business.Services.Parameters
{
	/// <summary>
	/// Implements the carrier for parameters reading.
	/// </summary>
	public sealed class ReadParametersCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
	{
		#region Public properties

		/// <summary>
		/// Checks whether an XML request is a parameter read request.
		/// </summary>
		/// <param name="xmlRequest">The XML to test.</param>
		/// <returns>True if the XML may be used to start a parameter read request, false otherwise.</returns>
		/// <exception cref="ArgumentNullException">Thrown when a null object reference is passed as <paramref name="xmlRequest"/>.</exception>
		public static bool IsCorrect(string xmlRequest)
		{
			using ( var stringReader = new StringReader(xmlRequest) )
			using ( var reader = XmlReader.Create(stringReader) )
			{
				try
				{
					// Any failure while probing, such as malformed XML, counts as not a read
					// request instead of throwing.
					return Serializer.CanDeserialize(reader);
				}
				catch
				{
					return false;
				}
			}
		}
		#endregion

		#region Public constructors

		/// <summary>
		/// Build a new instance for given devices hierarchy and XML request.
		/// </summary>
		/// <param name="hierarchy">The hierarchy to search for devices.</param>
		/// <param name="xmlRequest">The incoming request.</param>
		/// <exception cref="ArgumentNullException">Thrown when a null object reference is passed as <paramref name="xmlRequest"/>.</exception>
		public ReadParametersCarrier(IGeneralHierarchy hierarchy, string xmlRequest)
		{
			using ( var stringReader = new StringReader(xmlRequest) )
			{
				// The as cast gives null if the root deserializes to another type; Deserialize
				// itself throws on invalid XML.
				Request = Serializer.Deserialize(stringReader) as ParameterReadRequest;
			}
			Hierarchy = hierarchy;
		}
		
		#endregion

		#region Private static properties

		/// <summary>
		/// Internal instance of the xml serializer (never access from outside).
		/// </summary>
		private static XmlSerializer _serializer;

		/// <summary>
		/// Get the XML serializer for parameters reading requests.
		/// </summary>
		private static XmlSerializer Serializer
		{
			// The lazy set is not locked, so two threads may each build a serializer; either one
			// works, and one is kept.
			get { return _serializer ?? (_serializer = new XmlSerializer(typeof( ParameterReadRequest ))); }
		}

		#endregion

		#region Overridden members of the base class

		/// <summary>
		/// Build next step message.
		/// </summary>
		/// <returns>The message is one step only.</returns>
		protected override FeedbackChunk BuildNextChunk()
		{
			// The whole response is built in one call, so there is always a single chunk marked as
			// last.
			var data = ParameterReadResponse.Write(Hierarchy, Request);

			var chunk = new FeedbackChunk();
			chunk.Data = data;
			chunk.IsLastChunk = true;

			return chunk;
		}

		/// <summary>
		/// The carrier is already stopped.
		/// </summary>
		protected override void StopAndClearRunningProcesses()
		{}

		#endregion

		#region Private Properties

		/// <summary>
		/// Read parameters request as a .NET object.
		/// </summary>
		private ParameterReadRequest Request { get; }

		/// <summary>
		/// The devices hierarchy to work on.
		/// </summary>
		private IGeneralHierarchy Hierarchy { get; }

		#endregion
	}
}
