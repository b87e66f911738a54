/*
 * Serves historical data as a sequence of XML chunks. HistoricalDataCarrier hands out chunks one
 * at a time, each built by HistoricalDataChunk.Prepare. Prepare lists the request's devices and
 * profiled resources in a header, then pulls coalesced rows from the request into the body until
 * the row count or the size limit stops it. HistoricalDataQuery is the request document; it is
 * validated against an XSD file before deserialization and is turned into a profile against a
 * hierarchy, and TimeFrame holds its requested time range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Profiles;
using System.Threading;
using System.Linq;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.BusinessObjects;
using System.Xml.Serialization;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Services.DataTransfer
{
	/// <summary>
	/// Pulls successive chunks from one request. Start is called lazily on the first chunk, and the
	/// chunk built after the request stops running is marked last; every call after that, or after
	/// an abort, returns null.
	/// </summary>
	public sealed class HistoricalDataCarrier : NextChunkEngine<DataTransferChunk>, IDataTransferCarrier
	{
		/// <summary>
		/// Counts the chunks built, starting at 1; it only labels trace lines.
		/// </summary>
		private int _current = 1;
		private bool _requestEnded;
		private bool _requestStarted;

		public HistoricalDataCarrier(HistoricalDataQuery query, IHistoricalDataRequest request, IGeneralHierarchy hierarchy)
		{
			Request = request;
			Query = query;
			Hierarchy = hierarchy;
		}

		private IGeneralHierarchy Hierarchy { get; }

		private HistoricalDataQuery Query { get; }

		private IHistoricalDataRequest Request { get; }

		protected override DataTransferChunk BuildNextChunk()
		{
			var tHeaderId = $"{nameof(HistoricalDataCarrier)}.{nameof(BuildNextChunk)} [{_current}] -";
			if (_requestEnded || NoDataLeftOrOperationAborted)
			{
				Tracer.Trace(ServiceCommon.ServicesScope, $"{tHeaderId} Request ended");
				return null;
			}

			if (!_requestStarted)
			{
				Tracer.Trace(ServiceCommon.ServicesScope, $"{tHeaderId} Request start");
				Request.Start();
				_requestStarted = true;
			}

			TimeInterval pulledInterval;
			// Passes false, so carrier chunks never begin with a configurationChange row; the out
			// interval spans the timestamps of the context and data coalescences this pull
			// handled.
			var data = HistoricalDataChunk.Prepare(false, Query, Request, Hierarchy, out pulledInterval);

			// IsRunning is read after the pull, so a chunk is last when the request stopped before
			// or while it was being filled.
			var chunk = new DataTransferChunk { Data = data, Start = pulledInterval.Since, End = pulledInterval.Until, IsLastChunk = !Request.IsRunning };
			var historyMarker = chunk.IsLastChunk ? ". Last one" : "";
			Tracer.Trace(ServiceCommon.ServicesScope, $"{tHeaderId} Chunk created{historyMarker}. {pulledInterval}");
			_current++;
			_requestEnded = !Request.IsRunning;

			return chunk;
		}
	}

	internal static class HistoricalDataChunk
	{
		/// <summary>
		/// None maps to empty text, so AddContextRow writes nothing for it; each of the other three
		/// states names a context attribute value.
		/// </summary>
		private static readonly Map<ResourceExternalState, string> ContextMap = new Map<ResourceExternalState, string>(ResourceExternalState.None, string.Empty, ResourceExternalState.PowerOn, "startAcquisition", ResourceExternalState.PowerOff, "stopAcquisition", ResourceExternalState.Failure, "powerOff");

		/// <summary>
		/// Builds the whole chunk text in one pass; the header must be inserted before the body,
		/// since value rows keep only the resources to which the header gave reference numbers.
		/// </summary>
		public static string Prepare(bool startsConfiguration, HistoricalDataQuery query, IHistoricalDataRequest request, IGeneralHierarchy hierarchy, out TimeInterval interval)
		{
			// One culture, taken from the query's filter, governs names, units and values
			// throughout the chunk.
			var culture = query.Filter.CultureInfo;

			// prepare the formatter
			var formatter = new ChunkFormatter(hierarchy) { IncludeMac = query.GetMacAddress };

			// the header: devices and their resources
			InsertHeader(formatter, request, hierarchy, culture);

			// the body (will also retrieve timestamp
			InsertBody(formatter, startsConfiguration, query, request, hierarchy, out interval);

			// close the formatter
			formatter.End();

			return formatter.ToString();
		}

		/// <summary>
		/// Returns the formatter's size check, or true when no row was written, as the chunk did not
		/// grow. InsertBody combines this result with &=.
		/// </summary>
		private static bool AddContextRow(IHistoricalCoalescence coalescence, ChunkFormatter formatter, int? id)
		{
			// A system time change takes priority over an external state change; a coalescence
			// holding both yields only the dateTimeChange row.
			if (coalescence.ContextChange.SystemTimeChange != null)
			{
				var itemPairs = Utilities.Singleton(new Pair<string, object>("timeChange", coalescence.ContextChange.SystemTimeChange.Value));
				return formatter.AddContextChange(coalescence.Timestamp, id, "dateTimeChange", itemPairs);
			}

			var knownContext = coalescence.ContextChange.External != null ? ContextMap[coalescence.ContextChange.External.Value] : null;
			if (string.IsNullOrEmpty(knownContext))
			{
				return true;
			}

			return formatter.AddContextChange(coalescence.Timestamp, id, knownContext, null);
		}

		private static bool AddDataRow(IHistoricalCoalescence coalescence, IHistoricalDataRequest request, IGeneralHierarchy hierarchy, ChunkFormatter formatter, CultureInfo culture, int? id)
		{
			var values = new Dictionary<ResourceCoordinates, string>();
			var presentationOptions = ValuePresentationOptions.Numeric(culture);

			// Keeps only profile resources that are still present in the hierarchy and have
			// non-empty presented text; the formatter then drops any that the header did not
			// register.
			foreach (var itsResourceCoordinates in request.ComputedProfile)
			{
				var resource = hierarchy.LogicalSpace[itsResourceCoordinates];
				if (resource == null)
				{
					continue;
				}

				var rv = coalescence[itsResourceCoordinates];
				var device = coalescence[itsResourceCoordinates.DeviceCoordinates];
				var value = Presentation.Presentation.Facade.Value(rv, device, resource, presentationOptions);
				if (string.IsNullOrEmpty(value))
				{
					continue;
				}

				values.Add(itsResourceCoordinates, value);
			}

			return formatter.AddValues(coalescence.Timestamp, id, values);
		}

		/// <summary>
		/// Null means no category, which HeaderDeviceRow turns into an omitted category attribute.
		/// </summary>
		private static string GetDeviceProperty(DeviceCoordinates deviceCoordinates, IHistoricalDataRequest request)
		{
			if (!request.ComputedProfile.Categories.DeviceCategories.ContainsKey(deviceCoordinates))
			{
				return null;
			}

			return request.ComputedProfile.Categories.DeviceCategories[deviceCoordinates];
		}

		private static string GetResourceProperty(ResourceCoordinates resourceCoordinates, IHistoricalDataRequest request)
		{
			if (!request.ComputedProfile.Categories.ResourceCategories.ContainsKey(resourceCoordinates))
			{
				return null;
			}

			return request.ComputedProfile.Categories.ResourceCategories[resourceCoordinates];
		}

		private static int? GetRowId(IHistoricalCoalescence coalescence, HistoricalDataQuery query)
		{
			// Null unless the query asks for row ids, so by default the id attribute is left out.
			return !query.GetRowId ? (int?)null : coalescence.Id;
		}

		private static void InsertBody(ChunkFormatter formatter, bool startsConfiguration, HistoricalDataQuery query, IHistoricalDataRequest request, IGeneralHierarchy hierarchy, out TimeInterval interval)
		{
			var since = DateTimeHelper.Never;
			var until = DateTimeHelper.Ever;
			var ctr = 0;
			// Pull receives a delegate that reads this flag, so the request can see when a row has
			// pushed the chunk past its size limit; &= keeps the flag false once any row fails the
			// check.
			var mayContinue = true;

			foreach (IHistoricalCoalescence coalescence in request.Pull(query.RowsPerChunk, () => mayContinue))
			{
				// memorize fatal error
				if (coalescence.FatalError)
				{
					formatter.AddFatalError(coalescence.Timestamp);
					// The error row ends the body: nothing after a fatal coalescence goes into
					// this chunk, and its timestamp does not widen the interval.
					break;
				}

				// if this very chunk is start of a configuration, produce a configuration change phony start entry
				int? rowId;
				// Checked after the fatal-error test, so a first coalescence that is a fatal error
				// gets no configurationChange row; this added row uses that coalescence's
				// timestamp and id.
				if (startsConfiguration && ctr == 0)
				{
					rowId = GetRowId(coalescence, query);
					mayContinue &= formatter.AddContextChange(coalescence.Timestamp, rowId, "configurationChange", null);
				}

				// Only context changes and coalescences with data on the profile produce a row and
				// widen the interval; any other coalescence is pulled and counted but leaves
				// nothing in the chunk.
				if (coalescence.Type == CoalescenceType.ContextChange)
				{
					// upgrade the interval bounds (both)
					UpgradeInterval(coalescence, ref since, ref until);

					rowId = GetRowId(coalescence, query);
					mayContinue &= AddContextRow(coalescence, formatter, rowId);
				}
				else if (coalescence.HasResourceDataOn(request.ComputedProfile))
				{
					// upgrade the interval bounds (both)
					UpgradeInterval(coalescence, ref since, ref until);

					rowId = GetRowId(coalescence, query);
					try
					{
						mayContinue &= AddDataRow(coalescence, request, hierarchy, formatter, query.Filter.CultureInfo, rowId);
					}
					catch (OutOfMemoryException exception)
					{
						// An out-of-memory failure while adding a row stops further pulling
						// instead of failing the whole chunk.
						Tracer.Trace(TraceLevel.Error, typeof(HistoricalDataChunk), "AddDataRow(...)", null, $"Happened after {ctr} rows (requested rows = {query.RowsPerChunk}, max chunk size = {GenericSettings.DataTransferMaximumChunkSize}KB).", exception);
						mayContinue = false;
					}
				}

				// +1
				ctr++;

				// allow client a chance to graceful end this carrier
				Thread.Sleep(1);
			}

			// If no context or data row was handled, since and until keep their starting Never and
			// Ever values.
			interval = new TimeInterval(since, until);
		}

		private static void InsertHeader(ChunkFormatter formatter, IHistoricalDataRequest request, IGeneralHierarchy hierarchy, CultureInfo culture)
		{
			foreach (var deviceCoordinates in request.DeviceSet)
			{
				var device = hierarchy.LogicalSpace[deviceCoordinates];
				if (device == null)
				{
					continue;
				}

				// Offers only the device's resources that are also in the computed profile; a
				// device with none of them still gets a device element.
				var resourcesOfInterest = request.ComputedProfile.Intersection(device.Resources.Select(r => r.Coordinates));
				formatter.AddDevice(device, resourcesOfInterest, c => GetDeviceProperty(c, request), c => GetResourceProperty(c, request), culture);
			}
		}

		private static void UpgradeInterval(IHistoricalCoalescence coalescence, ref DateTime currentMin, ref DateTime currentMax)
		{
			var timestamp = coalescence.Timestamp;
			// Widens the running bounds to include this timestamp, so rows need not arrive in time
			// order for the bounds to hold.
			currentMin = DateTimeHelper.Min(currentMin, timestamp);
			currentMax = DateTimeHelper.Max(currentMax, timestamp);
		}
	}

	[XmlType(AnonymousType = true)] [XmlRoot("query", Namespace = "", IsNullable = false)]
	public sealed class HistoricalDataQuery
	{
		private const string HistoricalDataQueryXsdFilename = "HistoricalDataQuery.xsd";
		/// <summary>
		/// Schema, serializer and reader settings are built on first use and then reused; the
		/// schema is read from a file in the validation folder.
		/// </summary>
		private static XmlSchema _schema;
		private static XmlSerializer _serializer;
		private static XmlReaderSettings _settings;

		private int _rowsPerChunk;

		public HistoricalDataQuery()
		{
			TimeFrame = new TimeFrame();
			Filter = new AdaptiveFilter();
		}

		private static XmlSchema Schema => _schema ?? (_schema = XmlSchema.Read(new System.IO.StreamReader(System.IO.Path.Combine(Paths.ValidationFolder, HistoricalDataQueryXsdFilename)), null));

		private static XmlSerializer Serializer => _serializer ?? (_serializer = new XmlSerializer(typeof(HistoricalDataQuery)));

		private static XmlReaderSettings Settings
		{
			get
			{
				if (_settings != null)
				{
					return _settings;
				}

				_settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, IgnoreComments = true, IgnoreProcessingInstructions = true, IgnoreWhitespace = true };
				// _settings is already assigned here, so reading Settings returns that instance
				// instead of recursing.
				Settings.Schemas.Add(Schema);
				return _settings;
			}
		}

		[XmlAttribute("rowsPerChunk")]
		public int RowsPerChunk
		{
			get
			{
				// Zero, negative or absent values fall back to the configured records-per-chunk
				// setting; serialization reads this getter, so ToXml writes the effective count
				// rather than zero.
				if (_rowsPerChunk > 0)
				{
					return _rowsPerChunk;
				}

				return (int)GenericSettings.DataTransferRecordsPerChunk;
			}
			set => _rowsPerChunk = value;
		}

		[XmlElement("filter")] public AdaptiveFilter Filter { get; set; }

		[XmlAttribute("getMacAddress")] public bool GetMacAddress { get; set; }

		[XmlAttribute("getRowId")] public bool GetRowId { get; set; }

		[XmlElement("timeFrame")] public TimeFrame TimeFrame { get; set; }

		public static HistoricalDataQuery Create(string xml)
		{
			HistoricalDataQuery query;
			// Any validation or deserialization failure yields null, as does a query whose filter
			// reports itself invalid.
			try
			{
				Validate(xml);
				query = (HistoricalDataQuery)Serializer.Deserialize(new System.IO.StringReader(xml));
			}
			catch
			{
				query = null;
			}

			return query != null && !query.Filter.IsValid ? null : query;
		}

		public HistoricalDataProfile CreateProfile(IGeneralHierarchy hierarchy, TimeInterval interval)
		{
			if (hierarchy == null)
			{
				return null;
			}

			var profile = new HistoricalDataProfile();
			var ev = Filter.EvaluateOn(hierarchy, ResourceLabel.None);
			profile.AddRange(ev.ResourceCoordinates);
			// Combines the requested interval with the hierarchy's validity range through
			// TimeInterval's & operator.
			profile.Absolute = interval & new TimeInterval(hierarchy.ValidStartTime, hierarchy.ValidEndTime);
			profile.Categories = ev.Categories;
			return profile;
		}

		public string ToXml()
		{
			var stringBuilder = new StringBuilder();
			using (var stringWriter = new System.IO.StringWriter(stringBuilder))
			{
				Serializer.Serialize(stringWriter, this);
			}

			return stringBuilder.ToString();
		}

		private static void Validate(string text)
		{
			var reader = XmlReader.Create(new System.IO.StringReader(text), Settings);
			// Reading to the end drives schema validation; with no ValidationEventHandler set, the
			// first validation error throws, and Create catches it.
			while (reader.Read())
			{
			}
		}
	}

	[XmlType(AnonymousType = true)]
	public sealed class TimeFrame
	{
		public TimeFrame()
		{
			To = null;
		}

		[XmlElement("from")] public DateTime From { get; set; }

		/// <summary>
		/// When the to element is missing, To stays null and Interval passes null as its end.
		/// </summary>
		[XmlIgnore] public TimeInterval Interval => new TimeInterval(From, To);

		[XmlElement("to", IsNullable = true), DefaultValue(null)]
		public DateTime? To { get; set; }
	}
}
