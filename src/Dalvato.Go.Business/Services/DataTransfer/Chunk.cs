/*
 * Builds one data-transfer chunk as indented XML text in memory: a raw declaration, a chunk
 * element with the plant name and an optional MAC, a header holding device rows, then a body
 * holding timestamped rows. ChunkFormatter uses two flags to open any missing section on demand,
 * so each public method can start writing wherever the chunk currently stands. Each row-adding
 * method reports whether the text is still under the configured size limit. Resources listed in
 * the header get running integer references, and value rows refer back to them by number through a
 * shared map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Business.Services.DataTransfer
{
	/// <summary>
	/// Renders one body row; a row that has a context change is written as attributes only, and any
	/// values added to it are then ignored.
	/// </summary>
	internal sealed class BodyValuesRow
	{
		private readonly List<Pair<string, object>> _contextAddOns;
		private string _contextChange;

		public BodyValuesRow(DateTime timestamp, int? id, string contextChange, List<Pair<string, object>> contextAddOns)
		{
			Timestamp = DateTimeHelper.TrimToSeconds(timestamp);
			Id = id;
			_contextChange = contextChange;
			_contextAddOns = contextAddOns;
			Values = new Dictionary<int, string>();
		}

		private int? Id { get; }

		private DateTime Timestamp { get; }

		private Dictionary<int, string> Values { get; }
		public void AddContextChange(string contextChanged)

		{
			_contextChange = contextChanged;
		}

		public void AddValue(int id, string value)
		{
			Values.Introduce(id, value);
		}

		public void Render(XmlWriter writer)
		{
			writer.WriteStartElement("row");

			writer.WriteStartAttribute("timestamp");
			writer.WriteValue(Timestamp);
			writer.WriteEndAttribute();

			if (Id != null)
			{
				writer.WriteAttributeString("id", Id.Value.ToString());
			}

			if (_contextChange != null)
			{
				RenderContextRow(writer);
			}
			else
			{
				RenderValueRow(writer);
			}

			writer.WriteEndElement();
		}

		private void RenderContextRow(XmlWriter writer)
		{
			writer.WriteAttributeString("context", _contextChange);
			if (_contextAddOns == null)
			{
				return;
			}
			foreach (var p in _contextAddOns)
			{
				// Each add-on becomes an attribute named by its first item; WriteValue turns the
				// boxed second item into XML text according to its runtime type.
				writer.WriteStartAttribute(p.FirstItem);
				writer.WriteValue(p.SecondItem);
				writer.WriteEndAttribute();
			}
		}

		private void RenderValueRow(XmlWriter writer)
		{
			foreach (var pair in Values)
			{
				writer.WriteStartElement("record");
				writer.WriteAttributeString("reference", pair.Key.ToString());
				writer.WriteAttributeString("value", pair.Value);
				writer.WriteEndElement();
			}
		}
	}

	internal sealed class ChunkFormatter : IDisposable
	{
		private readonly StringBuilder _builder = new StringBuilder();
		private bool _bodyStartWritten;
		private bool _disposed;
		private readonly IGeneralHierarchy _hierarchy;
		/// <summary>
		/// Next reference number to hand out; it keeps counting across devices, so references are
		/// unique within the whole chunk.
		/// </summary>
		private int _lastResourceReference;
		/// <summary>
		/// Pairs each reference number with its resource coordinates; AddValues looks it up by
		/// coordinates to get the number back.
		/// </summary>
		private readonly Map<int, ResourceCoordinates> _map;
		private bool _prequelWritten;
		private XmlTextWriter _writer;

		public ChunkFormatter(IGeneralHierarchy hierarchy)
		{
			_writer = new XmlTextWriter(new System.IO.StringWriter(_builder)) { Formatting = Formatting.Indented };
			_hierarchy = hierarchy;
			_lastResourceReference = 0;
			_map = new Map<int, ResourceCoordinates>();
		}

		public bool IncludeMac { get; set; }

		private bool Check()
		{
			// Compares the characters written so far with the limit in kilobytes times 1024, e.g.
			// a setting of 256 allows at most 262143 characters; the check runs after the row is
			// written, so one row can push past the limit.
			return _builder.Length < 1024 * (int)GenericSettings.DataTransferMaximumChunkSize;
		}

		public bool AddContextChange(DateTime dateTime, int? id, string contextChange, List<Pair<string, object>> addOns)
		{
			WriteBodyStart();

			var row = new BodyValuesRow(dateTime, id, contextChange, addOns);
			row.Render(_writer);

			return Check();
		}

		public void AddDevice(IGeneralDevice device, IEnumerable<ResourceCoordinates> itsResources,
			CategoryProvider<DeviceCoordinates> deviceCategoryProvider, CategoryProvider<ResourceCoordinates> resourceCategoryProvider, System.Globalization.CultureInfo culture)
		{
			WritePrequelAndHeaderStart();

			if (device == null)
			{
				return;
			}

			var row = new HeaderDeviceRow(device, deviceCategoryProvider, resourceCategoryProvider);
			// Resources missing from the hierarchy are skipped and use up no number, e.g. on a
			// fresh formatter three resources with the middle one absent get references 0 and 1.
			foreach (var coordinates in itsResources)
			{
				var resource = _hierarchy.LogicalSpace[coordinates];
				if (resource != null)
				{
					row.AddResource(_lastResourceReference, resource);
					_map.Add(_lastResourceReference, coordinates);
					_lastResourceReference++;
				}
			}

			row.Render(_writer, culture);
		}

		/// <summary>
		/// Opens the header and body first if needed, so the error row always falls inside the body.
		/// </summary>
		public void AddFatalError(DateTime timestamp)
		{
			WritePrequelAndHeaderStart();
			WriteBodyStart();

			_writer.WriteStartElement("row");

			_writer.WriteStartAttribute("timestamp");
			_writer.WriteValue(timestamp);
			_writer.WriteEndAttribute();

			_writer.WriteStartAttribute("error");
			_writer.WriteValue(true);
			_writer.WriteEndAttribute();

			_writer.WriteEndElement();
		}
		/// <summary>
		/// Values whose coordinates were never registered by AddDevice are dropped; if none remain,
		/// the row is still written, with no record elements.
		/// </summary>
		public bool AddValues(DateTime timestamp, int? id, Dictionary<ResourceCoordinates, string> values)
		{
			WriteBodyStart();

			var row = new BodyValuesRow(timestamp, id, null, null);
			foreach (var pair in values)
			{
				var rc = pair.Key;
				if (_map.ContainsB(rc))
				{
					row.AddValue(_map[rc], pair.Value);
				}
			}

			row.Render(_writer);

			return Check();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Opens any section not yet written, so even a chunk without devices or rows ends with a
		/// well-formed chunk, header and body; the header needs no closing here because
		/// WriteBodyStart already ended it.
		/// </summary>
		public void End()
		{
			WritePrequelAndHeaderStart();
			WriteBodyStart();

			_writer.WriteEndElement(); // body
			_writer.WriteEndElement(); // chunk
		}

		public override string ToString()
		{
			return _builder != null ? _builder.ToString() : string.Empty;
		}

		private void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			if (disposing && _writer != null)
			{
				_writer.Close();
				_writer = null;
			}

			_disposed = true;
		}

		private void WriteBodyStart()
		{
			if (_bodyStartWritten)
			{
				return;
			}

			// Closes the header element, so the header must be the open element when this runs;
			// WritePrequelAndHeaderStart is what opens it.
			_writer.WriteEndElement();
			_writer.WriteStartElement("body");
			_bodyStartWritten = true;
		}

		private void WritePrequelAndHeaderStart()
		{
			if (_prequelWritten)
			{
				return;
			}

			// Written raw, so the declaration carries only the version and no encoding attribute.
			_writer.WriteRaw("<?xml version=\"1.0\"?>");

			_writer.WriteStartElement("chunk");
			_writer.WriteAttributeString("compactName", GenericSettings.PlantName.Value);
			if (IncludeMac)
			{
				_writer.WriteAttributeString("macAddress", $"{HardwareAccess.GetChosenMAC()}");
			}

			_writer.WriteStartElement("header");
			_writer.WriteAttributeString("configurationId", _hierarchy.SurrogateId.ToString());

			_writer.WriteStartAttribute("from");
			_writer.WriteValue(_hierarchy.ValidStartTime);
			_writer.WriteEndAttribute();

			if (!_hierarchy.ValidEndTime.IsNever())
			{
				_writer.WriteStartAttribute("to");
				_writer.WriteValue(_hierarchy.ValidEndTime);
				_writer.WriteEndAttribute();
			}

			_prequelWritten = true;
		}
	}
}
