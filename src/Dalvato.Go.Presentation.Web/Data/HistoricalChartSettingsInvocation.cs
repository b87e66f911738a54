/*
 * Builds the chart-settings XML for the historical chart view and writes it to the response.
 * Process takes the resources of the request's aggregated hierarchy that are in the computed
 * profile's visible set and sorts them by coordinates. It emits a column entry for each resource,
 * an analog entry for each analog one and, only when no samples option is set, a digital entry for
 * each other one, each filled from an XML template file. These fragments, localized labels and
 * chart options are then substituted into the bulk template. Templates are kept in static fields
 * but are reread on every access while debug tools are enabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalChartSettingsInvocation : WebRemoteInvocation
    {
        #region Private Constants

        /// <summary>
        /// Each path is joined to Paths.WebApplicationFolder with Path.Combine; each file is a
        /// composite format string whose numbered placeholders must match the arguments passed to
        /// it in Process.
        /// </summary>
        private const string AnalogFormatSubpath = @"Data" + "\\" + "HistoricalChartSettingsAnalogFormat.xml";
        private const string BulkFormatSubpath = @"Data" + "\\" + "HistoricalChartSettingsBulkFormat.xml";
        private const string DigitalFormatSubpath = @"Data" + "\\" + "HistoricalChartSettingsDigitalFormat.xml";

        #endregion
        #region Private Static Fields

        /// <summary>
        /// Static, so shared by every instance; null until the matching property first reads its
        /// file.
        /// </summary>
        private static string _analogXmlFormat;
        private static string _bulkXmlFormat;
        private static string _digitalXmlFormat;

        #endregion
        #region Public Properties

        public override string Key
        {
            get
            {
                return "HistoricalChartSettingsInvocation";
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Rewrites the chart timestamp format with .NET custom-format tokens, for example
        /// "YYYY-MM-DD hh:mm" becomes "yyyy-MM-dd HH:mm"; in .NET "HH" is the 24-hour hour, while
        /// "hh" would give a 12-hour value; any other token passes through unchanged.
        /// </summary>
        internal static string DotNetDataTimestampFormat
        {
            get
            {
                string format = AmChartDataTimestampFormat;
                format = format.Replace("DD", "dd");
                format = format.Replace("YYYY", "yyyy");
                format = format.Replace("hh", "HH");
                return format;
            }
        }

        #endregion

        #region Private Static Properties

        private static string AmChartDataTimestampFormat
        {
            get
            {
                return (string)GenericSettings.HistoricalAmChartDataTimestampFormat;
            }
        }

        private static string AnalogXmlFormat
        {
            get
            {
                // With caching off, the file is read on every access, so edits to the template
                // take effect without a restart; with caching on, the first read is kept for the
                // life of the process.
                if (CacheSettings && (_analogXmlFormat != null))
                    return _analogXmlFormat;

                using (var streamReader = new StreamReader(Path.Combine(Paths.WebApplicationFolder, AnalogFormatSubpath)))
                    _analogXmlFormat = streamReader.ReadToEnd();

                return _analogXmlFormat;
            }
        }

        private static string BulkXmlFormat
        {
            get
            {
                if (CacheSettings && (_bulkXmlFormat != null))
                    return _bulkXmlFormat;

                using (var streamReader = new StreamReader(Path.Combine(Paths.WebApplicationFolder, BulkFormatSubpath)))
                    _bulkXmlFormat = streamReader.ReadToEnd();

                return _bulkXmlFormat;
            }
        }

        /// <summary>
        /// False whenever UseDebugToolsAndSettings is on, which makes the three template properties
        /// skip their cached copies.
        /// </summary>
        private static bool CacheSettings
        {
            get
            {
                return (!((bool)GenericSettings.UseDebugToolsAndSettings));
            }
        }

        private static string DigitalXmlFormat
        {
            get
            {
                if (CacheSettings && (_digitalXmlFormat != null))
                    return _digitalXmlFormat;

                using (var streamReader = new StreamReader(Path.Combine(Paths.WebApplicationFolder, DigitalFormatSubpath)))
                    _digitalXmlFormat = streamReader.ReadToEnd();

                return _digitalXmlFormat;
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Looks up the dictionary text by the culture's name, then module, then key.
        /// </summary>
        private static string Translate(CultureInfo cultureCode, int key, int module)
        {
            return DictionaryFacade.GetDictionaryItem(cultureCode.Name, module, key);
        }

        #endregion
        #region Protected Methods

        protected override void Process()
        {
            DebugHelper.WriteLine("HistoricalChartSettings.rix invoked");

            var columnsSettings = new StringBuilder();

            IGeneralHierarchy AggregatedHierarchy = SessionHelper.DataSession.Request.AggregatedHierarchy;

            Set<ResourceCoordinates> coordinatesList = SessionHelper.DataSession.Request.ComputedProfile.Visible;

            // Each hierarchy coordinate is resolved to its resource; entries that resolve to null,
            // or whose coordinates are not in the profile's Visible set, are dropped.
            IEnumerable<IGeneralResource> visibleResources = AggregatedHierarchy.ResourceCoordinates.Select(AggregatedHierarchy.GetResource).Where(r => ((r != null) && coordinatesList.Contains(r.Coordinates)));

            ReadOnlyList<IGeneralResource> sortedResources = ResourceFormatter.Sorted(visibleResources, ResourceSorting.CoordinatesAscending);

            // Column entries follow the sorted order and hold the string form of each coordinate.
            foreach (ResourceCoordinates resourceCoordinates in sortedResources.Select(r => r.Coordinates))
            {
                columnsSettings.Append("<column>");

                columnsSettings.Append(resourceCoordinates);

                columnsSettings.Append("</column>");
            }

            var analogSettings = new StringBuilder();

            // One colour is requested per visible coordinate; the analog and digital loops share
            // colorIndex, so analog series take the first colours and digital series continue from
            // where they stopped.
            List<string> colors = HtmlPalette.GetRandomColors(SessionHelper.DataSession.Request.ComputedProfile.Visible.Count);

            int colorIndex = 0;

            ResourceCoordinates firstVisibleOne = null;

            foreach (IGeneralResource resource in sortedResources)
            {
                if (firstVisibleOne == null)
                    firstVisibleOne = resource.Coordinates;

                if (!ResourceFormatter.IsOfAnalogType(resource))
                    continue;

                // Analog template arguments: {0} coordinates, {1} device and resource name, {2}
                // measurement unit for the current culture, {3} the colour passed through
                // Right(6).
                analogSettings.Append(string.Format(AnalogXmlFormat, resource.Coordinates, ComputeResourceAndDeviceName(resource), ResourceFormatter.MeasurementUnit(CultureInfo, resource), (colors[colorIndex]).Right(6)));

                ++colorIndex;
            }

            var digitalSettings = new StringBuilder();

            // When Samples is set, no digital entries are built and the bulk template receives an
            // empty digital fragment.
            if (SessionHelper.DataSession.Request.Options.Samples == null)
                foreach (IGeneralResource resource in sortedResources)
                {
                    if (firstVisibleOne == null)
                        firstVisibleOne = resource.Coordinates;

                    if (ResourceFormatter.IsOfAnalogType(resource))
                        continue;

                    digitalSettings.Append(string.Format(DigitalXmlFormat, resource.Coordinates, ComputeResourceAndDeviceName(resource), (colors[colorIndex]).Right(6)));

                    ++colorIndex;
                }

            // With no visible resources this is an empty string, so the template's initially
            // visible series field is left blank.
            string bulkInitiallyVisibleResourceCoordinatesString = (firstVisibleOne != null) ? firstVisibleOne.ToString() : string.Empty;

            // Argument order fixes the bulk template's indices: {0} timestamp format, {1} columns,
            // {2} analog, {3} digital, {4} initially visible coordinates, {5} decimal separator,
            // {6} plant name, {7} to {15} localized labels, {16} maximum rendered samples;
            // changing the order or count means editing the XML file too.
            Response.WriteFormat(BulkXmlFormat, AmChartDataTimestampFormat, columnsSettings.ToString(), analogSettings.ToString(), digitalSettings.ToString(), bulkInitiallyVisibleResourceCoordinatesString, CultureInfo.NumberFormat.NumberDecimalSeparator, GenericSettings.PlantName, Translate(CultureInfo, 30116, 1) + ":", DictionaryConstants.CUSTOM.Translate(CultureInfo) + ":", DictionaryConstants.HOUR.Translate(CultureInfo), DictionaryConstants.HOURS.Translate(CultureInfo), DictionaryConstants.DAY.Translate(CultureInfo), Translate(CultureInfo, 794, 1), Translate(DictionaryConstants.MONTH), Translate(CultureInfo, 30114, 1), Translate(CultureInfo, 227, 1), GenericSettings.HistoricalAmChartMaxRenderedSamples.Value);
        }

        #endregion      
        #region Private Methods

        /// <summary>
        /// Sanitizes the device and resource short names separately and joins them with one space,
        /// for example device "P1" and resource "Flow" give "P1 Flow" when sanitizing leaves them
        /// unchanged.
        /// </summary>
        private string ComputeResourceAndDeviceName(IGeneralResource resource)
        {
            string shortName = SanitizationHelper.Sanitize(DeviceFormatter.Name(resource.Device, NamingPriority.ShortName));
            string resourceName = SanitizationHelper.Sanitize(ResourceFormatter.Name(CultureInfo, resource, NamingPriority.ShortName));
            return shortName + " " + resourceName;
        }

        #endregion
    }
}
