/*
 * Answers a parameter read request with an XML report. Create evaluates the request's device
 * filter on the hierarchy and reads parameters from each selected device's parameter session. It
 * builds one ParameterDeviceResult per device, holding one ParameterResult per reported parameter.
 * Write then serializes that tree, turning the result enums into XML strings through the static
 * maps. The device-level and overall results are not stored; they are derived on each read from
 * the rows beneath them. Write is the only entry point, so each call works on a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;

namespace Dalvato.Go.Business.Services.Parameters
{
	/// <summary>
	/// Describes the result of a read parameter request.
	/// </summary>
    internal sealed class ParameterReadResponse
    {
		/// <summary>
		/// Generates an XML string describing the result of the read parameter action.
		/// </summary>
        public static string Write(IGeneralHierarchy hierarchy, ParameterReadRequest request)
        {
            // Null items become empty strings, and a pipe inside an item is escaped with a
            // backslash before items are joined with pipes. For example, "a|b" and "c" give
            // "a\|b|c", and an empty list gives "".
            string JoinDescriptions(IEnumerable<string> items)
            {
                var escaped = items.Select(x => (x ?? "").Replace("|", "\\|")).ToArray();
                return String.Join("|", escaped);
            }
            // The whole result tree is built before any XML is written, so the overall attribute
            // can be computed up front.
            ParameterReadResponse response = Create(hierarchy, request);

            StringBuilder str = new StringBuilder();

            using (XmlTextWriter writer = new XmlTextWriter(new System.IO.StringWriter(str)) { Formatting = Formatting.Indented })
            {
                // The declaration is written raw, so it carries no encoding attribute.
                writer.WriteRaw(@"<?xml version=""1.0""?>");

                //
                // parameterReadResponse
                writer.WriteStartElement("parameterReadResponse");
                // A map lookup throws KeyNotFoundException for any enum value missing from the
                // maps below. Each maps dictionary must therefore cover every member of its enum.
                writer.WriteAttributeString("overallResult", MapResultOverall[response.OverallResult]);

                foreach (var deviceResult in response.DeviceResults)
                {
                    // parameterReadDeviceResult
                    writer.WriteStartElement("parameterReadDeviceResult");
                    writer.WriteAttributeString("deviceCoordinates", deviceResult.DeviceCoordinates.ToString());
                    writer.WriteAttributeString("deviceResult", MapResultDevice[deviceResult.DeviceResult]);

                    foreach (var parameter in deviceResult.ParameterResults)
                    {
                        writer.WriteStartElement("parameter");
                        writer.WriteAttributeString("label", parameter.Label);
                        writer.WriteAttributeString("value", parameter.Value);
                        writer.WriteAttributeString("measurementUnit", parameter.MeasurementUnit);
                        writer.WriteAttributeString("result", MapResultParameter[parameter.Result]);

                        // Each optional attribute is written only when its value is non-null.
                        // FillParameterResultOptionalDescriptions leaves them null unless the
                        // request asked for them.
                        if (parameter.Description != null)
                        {
                            writer.WriteAttributeString("description", parameter.Description);
                        }
                        if (parameter.Description2 != null)
                        {
                            writer.WriteAttributeString("description2", parameter.Description2);
                        }
                        if (parameter.GroupLabels != null)
                        {
                            writer.WriteAttributeString("groupLabels", JoinDescriptions(parameter.GroupLabels));
                        }
                        if (parameter.GroupNames != null)
                        {
                            writer.WriteAttributeString("groupNames", JoinDescriptions(parameter.GroupNames));
                        }
                        if (parameter.GroupNames2 != null)
                        {
                            writer.WriteAttributeString("groupNames2", JoinDescriptions(parameter.GroupNames2));
                        }

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            return str.ToString();
        }

        private List<ParameterDeviceResult> DeviceResults
        {
            get
            {
                return _deviceResults ?? (_deviceResults = new List<ParameterDeviceResult>());
            }
        }
        private List<ParameterDeviceResult> _deviceResults;

        /// <summary>
        /// No selected devices gives NoDeviceSelected. For example, two devices where one is AllOk
        /// and the other NoLink give SomeErrors, because only all-AllOk devices give AllOk.
        /// </summary>
        private ParameterReadResultOverall OverallResult
        {
            get
            {
                if (DeviceResults.Count == 0)
                {
                    return ParameterReadResultOverall.NoDeviceSelected;
                }
                else if (DeviceResults.All(r => r.DeviceResult == ParameterReadResultDevice.AllOk))
                {
                    return ParameterReadResultOverall.AllOk;
                }
                else
                {
                    return ParameterReadResultOverall.SomeErrors;
                }
            }
        }

        private static ParameterReadResponse Create(IGeneralHierarchy hierarchy, ParameterReadRequest request)
        {
            // The filter decides which devices appear in the report and in what order.
            ReadOnlyList<DeviceCoordinates> requestedDevices = request.DeviceFilter.EvaluateOn(hierarchy).DeviceCoordinates;
            ParameterReadResponse response = new ParameterReadResponse();

            bool readAll = request.Parameters.ReadAll;

            // Labels keep the request's order, which the selective branch below uses as the output
            // order.
            var requestedLabels = request.Parameters.Parameter.ConvertAll(p => p.Label);

            foreach (var path in requestedDevices)
            {
                IGeneralDevice device = hierarchy.LogicalSpace[path];

                var deviceResult = new ParameterDeviceResult();
                // The device result is added before any check, so every selected device appears in
                // the report, even one with no link or no session.
                response.DeviceResults.Add(deviceResult);
                deviceResult.DeviceCoordinates = path;
                
                // A device with no link gets no parameter rows, and its DeviceResult becomes
                // NoLink.
                if (device.IsNoLink)
                {
                    deviceResult.IsNoLink = true;
                    continue;
                }
                // Cannot Read.
                DeviceParameterSession session = device.GetParameterSession();
                if (session == null)
                {
                    // Without a session, every requested label is reported as NotSupported. The
                    // rows come from the requested labels even when readAll is set.
                    foreach (var requestedLabel in requestedLabels)
                    {
                        var parameterResult = new ParameterResult() { Label = requestedLabel, MeasurementUnit = string.Empty, Value = string.Empty, Result = ParameterReadResultParameter.NotSupported };
                        deviceResult.ParameterResults.Add(parameterResult);
                    }
                    continue;
                }
                 
                // Both branches below start from the parameters of this single group, so
                // parameters outside it are never reported.
                List<DeviceParameterAbstractInstance> parameters = session.GetParametersOfGroup("PGR00000");

                // The value is formatted in the request culture, without the unit or glyphs,
                // because the unit goes into its own measurementUnit attribute.
                Presentation.ValuePresentationOptions options = new Presentation.ValuePresentationOptions()
                {
                    Culture = request.CultureInfo,
                    Fallback = false,
                    UseGlyphs = false,
                    UseMetadataGlyphs = false,
                    IncludeMeasurementUnit = false,
                    Pattern = "{0}",
                    AsNumber = false
                };

                // In read-all mode, rows follow the order of the instances returned by
                // session.Read, and the requested labels are ignored.
                if (readAll)
                {
                    foreach (var instance in session.Read(parameters))
                    {
                        ParameterResult parameterResult = new ParameterResult()
                        {
                            Label = instance.Label,
                            Value = Presentation.Presentation.Facade.Value(instance.AbstractLastReadValue, device, options),
                            MeasurementUnit = Presentation.Presentation.Facade.MeasurementUnit(request.CultureInfo, null, instance.MeasurementUnit),
                            Result = instance.AbstractLastReadValue == null ? ParameterReadResultParameter.NotRead :ParameterReadResultParameter.Ok
                        };

                        FillParameterResultOptionalDescriptions(request, instance, parameterResult);


                        deviceResult.ParameterResults.Add(parameterResult);
                    }
                }
                else
                {
                    // remove parameters not wanted
                    parameters.RemoveAll(p => !requestedLabels.Contains(p.Label));
                    // The list is filtered in place first, so only requested parameters are passed
                    // to Read. The return value is ignored, and values are taken from the
                    // instances in the list afterwards.
                    session.Read(parameters);

                    // for each parameter (already ordered)
                    foreach (var requestedLabel in requestedLabels)
                    {
                        ParameterResult parameterResult = new ParameterResult() { Label = requestedLabel };

                        // If the group holds two instances with the same label, only the first is
                        // used. A label requested twice yields two rows.
                        var instance = parameters.FirstOrDefault(p => p.Label == requestedLabel);
                        if (instance == null)
                        {
                            // device does not have this parameter
                            parameterResult.Result = ParameterReadResultParameter.NotSupported;
                            // MeasurementUnit stays null here, and no descriptions or groups are
                            // filled in.
                            parameterResult.Value = string.Empty;
                        }
                        else
                        {
                            parameterResult.Value = Presentation.Presentation.Facade.Value(instance.AbstractLastReadValue, device, options);
                            parameterResult.MeasurementUnit = Presentation.Presentation.Facade.MeasurementUnit(request.CultureInfo, null, instance.MeasurementUnit);
                            parameterResult.Result = instance.AbstractLastReadValue == null ? ParameterReadResultParameter.NotRead : ParameterReadResultParameter.Ok;

                            FillParameterResultOptionalDescriptions(request, instance, parameterResult);
                        }
                        
                        deviceResult.ParameterResults.Add(parameterResult);
                    }
                }
            }

            return response;
        }

        private static void FillParameterResultOptionalDescriptions(ParameterReadRequest request, DeviceParameterAbstractInstance parameter, ParameterResult parameterResultToFill)
        {
            // Description uses the request culture. Description2 is added only when a second
            // culture was given.
            if (request.RetrieveDescriptions)
            {
                parameterResultToFill.Description = Presentation.Presentation.Facade.ParameterName(request.CultureInfo, parameter);
                if (request.Culture2 != null)
                {
                    parameterResultToFill.Description2 = Presentation.Presentation.Facade.ParameterName(request.CultureInfo2, parameter);
                }
            }

            // Reset first, so the group attributes are omitted unless RetrieveGroups is set.
            parameterResultToFill.GroupLabels = null;
            parameterResultToFill.GroupNames = null;
            parameterResultToFill.GroupNames2 = null;
            if (request.RetrieveGroups)
            {
                var groupLabels = new List<string>();
                var groupsNames = new List<string>();
                var groupsNames2 = new List<string>();
                // Groups are sorted by their code strings, and the three lists are filled in the
                // same loop. Index i therefore refers to the same group in each list.
                foreach (var group in parameter.Groups.OrderBy(g => g))
                {
                    groupLabels.Add(group);
                    groupsNames.Add(Dictionary.DictionaryFacade.WithStringCode(request.CultureInfo.Name, group));
                    if (request.CultureInfo2 != null)
                    {
                        groupsNames2.Add(Dictionary.DictionaryFacade.WithStringCode(request.CultureInfo2.Name, group));
                    }
                }
                parameterResultToFill.GroupLabels = groupLabels;
                parameterResultToFill.GroupNames = groupsNames;

                // Without a second culture, GroupNames2 stays null, so no groupNames2 attribute is
                // written even though the list was built empty.
                if (request.CultureInfo2 != null)
                {
                    parameterResultToFill.GroupNames2 = groupsNames2;
                }
            }
        }


        #region Data Model


        private enum ParameterReadResultOverall
        {
            AllOk,
            SomeErrors,
            NoDeviceSelected
        }
        /// <summary>
        /// The strings here are the exact values written to the overallResult attribute.
        /// </summary>
        private static readonly Dictionary<ParameterReadResultOverall, string> MapResultOverall = new Dictionary<ParameterReadResultOverall, string>{
			{ParameterReadResultOverall.AllOk, "allOk"},
			{ParameterReadResultOverall.SomeErrors, "someErrors"},
			{ParameterReadResultOverall.NoDeviceSelected, "noDeviceSelected"}
        };

        private enum ParameterReadResultDevice
        {
            AllOk,
            NoLink,
            SomeErrors,
        }
        private static readonly Dictionary<ParameterReadResultDevice, string> MapResultDevice = new Dictionary<ParameterReadResultDevice, string>{
			{ParameterReadResultDevice.AllOk, "allOk"},
			{ParameterReadResultDevice.NoLink, "noLink"},
			{ParameterReadResultDevice.SomeErrors, "someErrors"}
        };

        private enum ParameterReadResultParameter
        {
            Ok,
            NotSupported,
            NotRead,
        }
        private static readonly Dictionary<ParameterReadResultParameter, string> MapResultParameter = new Dictionary<ParameterReadResultParameter, string>{
			// write in xml
			{ParameterReadResultParameter.Ok, "ok"},
			{ParameterReadResultParameter.NotSupported, "notSupported"},
			{ParameterReadResultParameter.NotRead, "notRead"},
        };

        /// <summary>
        /// One entry per selected device, holding its coordinates, its link state and its parameter
        /// rows.
        /// </summary>
        private sealed class ParameterDeviceResult
        {

            public ParameterReadResultDevice DeviceResult
            {
                get
                {
                    // NoLink takes priority over the rows. Otherwise the device is AllOk only when
                    // every row is Ok, which includes a device with no rows at all.
                    if (IsNoLink)
                    {
                        return ParameterReadResultDevice.NoLink;
                    }
                    else
                    {
                        if (ParameterResults.All(r => r.Result == ParameterReadResultParameter.Ok))
                        {
                            return ParameterReadResultDevice.AllOk;
                        }
                        else
                        {
                            return ParameterReadResultDevice.SomeErrors;
                        }
                    }
                }
            }

            public DeviceCoordinates DeviceCoordinates
            {
                get;
                set;
            }

            internal List<ParameterResult> ParameterResults
            {
                get
                {
                    return this._parameterResults ?? (this._parameterResults = new List<ParameterResult>());
                }
            }
            private List<ParameterResult> _parameterResults = new List<ParameterResult>();

            /// <summary>
            /// The getter is private because the derived DeviceResult is the only reader of this
            /// flag.
            /// </summary>
            internal bool IsNoLink
            {
                private get;
                set;
            }
        }

        /// <summary>
        /// One parameter row. Null optional fields mean the matching attribute is left out of the
        /// XML.
        /// </summary>
        private sealed class ParameterResult
        {
            public string Label
            {
                get;
                set;
            }

            public string Value
            {
                get;
                set;
            }

            public string MeasurementUnit
            {
                get;
                set;
            }

            public string Description
            {
                get;
                set;
            }

            public string Description2
            {
                get;
                set;
            }

            public List<string> GroupLabels
            {
                get;
                set;
            }

            public List<string> GroupNames
            {
                get;
                set;
            }

            public List<string> GroupNames2
            {
                get;
                set;
            }

            public ParameterReadResultParameter Result
            {
                get;
                set;
            }
        }

        #endregion
    }
}
