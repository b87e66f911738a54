using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Presentation
{
    /// <summary>
    /// How the business layer gets names, units and values shown to people: the presentation layer
    /// (014's PresentationFacade) gives it through <see cref="Presentation.SetFacade"/>.
    /// </summary>
    public interface IPresentationFacade
    {
        string AggregatedMeasurementUnit(CultureInfo culture, IEnumerable<string> measurementUnitCodes);

        string CommandName(CultureInfo culture, DeviceCommandDescriptor command);

        bool DataValueParser(string text, DataValueType type, CultureInfo culture, out object value);

        string DeviceName(IGeneralDevice device, NamingPriority priority);

        string ExternalResourceState(CultureInfo culture, ResourceExternalState resourceExternalState);

        string MeasurementUnit(CultureInfo culture, string verbatimUnit, string selectedUnitId);

        string ParameterName(CultureInfo culture, DeviceParameterAbstractInstance parameter);

        string ResourceMeasurementUnit(CultureInfo culture, IGeneralResource resource);

        string ResourceName(CultureInfo culture, IGeneralResource resource, NamingPriority priority);

        IEnumerable<IGeneralResource> SortedResources(IEnumerable<IGeneralResource> resources, ResourceSorting sorting);

        string TimeSpan(CultureInfo culture, TimeSpan timeSpan, TimeSpanFormat format);

        bool TryParse(CultureInfo culture, DeviceParameterAbstractInstance parameter, string textValue, out object value);

        string Value(IGeneralValue value, ValuePresentationOptions options);

        string Value(AbstractDataValue value, IGeneralDevice device, ValuePresentationOptions options);

        string Value(HistoricalResourceValue value, HistoricalDeviceValue deviceValue, IGeneralResource resource, ValuePresentationOptions options);
    }
}
