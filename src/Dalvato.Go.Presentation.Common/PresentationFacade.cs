/*
 * Gives callers of IPresentationFacade one instance-based entry point to the presentation helpers,
 * turning devices, resources, commands, parameters, values and time spans into culture-dependent
 * text and parsing typed values back from text. The class holds no fields, so instances share no
 * state and calls can come in any order. Each method hands its arguments to a static formatter or
 * to Translation and returns that result unchanged. MeasurementUnit is the only method that picks
 * a path of its own, and ParameterName passes the parameter's description rather than the
 * parameter itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Presentation.Common
{
   //  ---------------------------------------------------------------------------
   /// <summary>
   /// Provides a mediator to access presentation services.
   /// </summary>
   public class PresentationFacade : IPresentationFacade
   {
      //  ------------------------------------------------------------------------
      public string AggregatedMeasurementUnit(CultureInfo culture, IEnumerable<string> measurementUnitCodes)
      { return ResourceFormatter.AggregatedMeasurementUnit(culture, measurementUnitCodes); }

      //  ------------------------------------------------------------------------
      public string CommandName(CultureInfo culture, DeviceCommandDescriptor command)
      { return CommandFormatter.GetCommandName(culture, command); }

      //  ------------------------------------------------------------------------
      public bool DataValueParser(string text, DataValueType type, CultureInfo culture, out object value)
      { return DataValueFormatter.TryParse(text, type, culture, out value); }

      //  ------------------------------------------------------------------------
      public string DeviceName(IGeneralDevice device, NamingPriority priority)
      { return DeviceFormatter.Name(device, priority); }

      //  ------------------------------------------------------------------------
      public string ExternalResourceState(CultureInfo culture, ResourceExternalState resourceExternalState)
      {return Translation.ExternalResourceState(culture, resourceExternalState);}

      //  ------------------------------------------------------------------------
      public bool TryParse(CultureInfo culture, DeviceParameterAbstractInstance parameter, string textValue, out object value)
      { return ParameterFormatter.TryParse(culture, parameter, textValue, out value); }

      //  ------------------------------------------------------------------------
      public string MeasurementUnit(CultureInfo culture, string verbatimUnit, string selectedUnitId)
      {
         // Without a selected unit the raw unit text is returned untranslated.
         if (string.IsNullOrEmpty(selectedUnitId)) return verbatimUnit;
         // Once a unit id is selected, the verbatim unit is ignored and the text comes from the id
         // alone. Two calls with different verbatim units but the same selected id therefore
         // return the same name, while a null or empty id gives back whatever verbatim text was
         // passed.
         return ResourceFormatter.MeasurementUnit(culture, selectedUnitId);
      }

      //  ------------------------------------------------------------------------
      public string ParameterName(CultureInfo culture, DeviceParameterAbstractInstance parameter)
      { return Translation.TranslatableDescription(culture, parameter.Description); }

      //  ------------------------------------------------------------------------
      public string ResourceMeasurementUnit(CultureInfo culture, IGeneralResource resource)
      { return ResourceFormatter.MeasurementUnit(culture, resource); }

      //  ------------------------------------------------------------------------
      public string ResourceName(CultureInfo culture, IGeneralResource resource, NamingPriority priority)
      { return ResourceFormatter.Name(culture, resource, priority); }

      //  ------------------------------------------------------------------------
      public IEnumerable<IGeneralResource> SortedResources(IEnumerable<IGeneralResource> resources, ResourceSorting sorting)
      { return ResourceFormatter.Sorted(resources, sorting); }

      //  ------------------------------------------------------------------------
      public string TimeSpan(CultureInfo culture, System.TimeSpan timeSpan, TimeSpanFormat format)
      { return Translation.TimeSpan(culture, timeSpan, format); }

      //  ------------------------------------------------------------------------
      public string Value(IGeneralValue value, ValuePresentationOptions options)
      { return ResourceFormatter.Value(value, options); }

      //  ------------------------------------------------------------------------
      public string Value(AbstractDataValue value, IGeneralDevice device, ValuePresentationOptions options)
      { return ResourceFormatter.Value(value, device, options); }

      //  ------------------------------------------------------------------------
      public string Value(HistoricalResourceValue value, HistoricalDeviceValue deviceValue, IGeneralResource resource, ValuePresentationOptions options)
      { return ResourceFormatter.Value(value, deviceValue, resource, options); }
   }
}
