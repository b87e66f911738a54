/*
 * Writes one device element for a chunk header: the device's presented name and optional category,
 * followed by one resource element per registered resource. Each resource element carries the
 * reference number it was registered under, its coordinates, its name and measurement unit
 * presented in the given culture, its resource type text and an optional category. Categories come
 * from caller-supplied delegates and are written only when a delegate is present and returns
 * non-empty text.
 */
using System.Collections.Generic;
using System.Xml;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Common;
using Dalvato.Go.BusinessObjects.Ids;
using System.Globalization;

namespace Dalvato.Go.Business.Services.DataTransfer
{
	internal sealed class HeaderDeviceRow
	{
		private readonly CategoryProvider<DeviceCoordinates> _deviceCategoryProvider;
		private readonly CategoryProvider<ResourceCoordinates> _resourceCategoryProvider;
		private readonly Dictionary<int, IGeneralResource> _resources;

		public HeaderDeviceRow(IGeneralDevice device, CategoryProvider<DeviceCoordinates> deviceCategoryProvider, CategoryProvider<ResourceCoordinates> resourceCategoryProvider)
		{
			Device = device;
			_deviceCategoryProvider = deviceCategoryProvider;
			_resourceCategoryProvider = resourceCategoryProvider;
			_resources = new Dictionary<int, IGeneralResource>();
		}

		private IGeneralDevice Device { get; }

		public void AddResource(int index, IGeneralResource resource)
		{
			// Registering a second resource under the same reference replaces the first, so each
			// reference appears in at most one resource element.
			if (_resources.ContainsKey(index))
			{
				_resources.Remove(index);
			}

			_resources.Add(index, resource);
		}

		public void Render(XmlWriter writer, CultureInfo culture)
		{
			var deviceName = Presentation.Presentation.Facade.DeviceName(Device, NamingPriority.LongAliasThenLongName);
			writer.WriteStartElement("device");
			writer.WriteAttributeString("deviceCoordinates", $"{Device.Coordinates}");
			writer.WriteAttributeString("name", deviceName);
			if (_deviceCategoryProvider != null)
			{
				var category = _deviceCategoryProvider(Device.Coordinates);
				if (!string.IsNullOrEmpty(category))
				{
					writer.WriteAttributeString("category", category);
				}
			}

			foreach (var pair in _resources)
			{
				var id = pair.Key;
				var resource = pair.Value;
				var resourceCoordinates = resource.Coordinates;
				var resourceName = Presentation.Presentation.Facade.ResourceName(culture, resource, NamingPriority.LongAliasThenLongName);
				var presentedMeasurementUnit = Presentation.Presentation.Facade.MeasurementUnit(culture, resource.MeasurementUnit, resource.MeasurementUnitCode);
				writer.WriteStartElement("resource");
				// Formatted with the invariant culture, so the number text does not depend on the
				// culture passed for names and units.
				writer.WriteAttributeString("reference", id.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("resourceCoordinates", $"{resourceCoordinates}");
				writer.WriteAttributeString("name", resourceName);
				writer.WriteAttributeString("measurementUnit", presentedMeasurementUnit);
				writer.WriteAttributeString("resourceType", XmlFormatting.ResourceTypeMap[resource.ResourceType]);
				if (_resourceCategoryProvider != null)
				{
					var category = _resourceCategoryProvider(resourceCoordinates);
					if (!string.IsNullOrEmpty(category))
					{
						writer.WriteAttributeString("category", category);
					}
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
