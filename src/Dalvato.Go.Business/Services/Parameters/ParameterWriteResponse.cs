using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Parameters.WriteReport;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Services.Parameters
{
	/// <summary>
	/// Builds the XML parameters writing response.
	/// </summary>
	internal sealed class ParameterWriteResponse
	{
		#region Private fields

		/// <summary>
		/// Match a <see cref="ParameterWriteResultDevice"/> with corresponding XML value. 
		/// </summary>
		private static readonly Dictionary<ParameterWriteResultDevice, string> MapResultDevice =
			new Dictionary<ParameterWriteResultDevice, string> 
				{
					{ParameterWriteResultDevice.AllOk, "allOk"},
					{ParameterWriteResultDevice.SomeErrors, "someErrors"},
					{ParameterWriteResultDevice.NoLink, "noLink"}
				};

		/// <summary>
		/// Match a <see cref="ParameterWriteResultOverall"/> with corresponding XML value. 
		/// </summary>
		private static readonly Dictionary<ParameterWriteResultOverall, string> MapResultOverall =
			new Dictionary<ParameterWriteResultOverall, string>
				{
					{ParameterWriteResultOverall.AllOk, "allOk"}, 
					{ParameterWriteResultOverall.SomeErrors, "someErrors"}, 
					{ParameterWriteResultOverall.NoDeviceSelected, "noDeviceSelected"}
				};

		/// <summary>
		/// Match a <see cref="ParameterWriteResultParameter"/> with corresponding XML value. 
		/// </summary>
		private static readonly Dictionary<ParameterWriteResultParameter, string> MapResultParameter =
			new Dictionary<ParameterWriteResultParameter, string>
				{
					{ParameterWriteResultParameter.Ok, "ok"},
					{ParameterWriteResultParameter.NotSupported, "notSupported"},
					{ParameterWriteResultParameter.OutOfBounds, "outOfBounds"},
					{ParameterWriteResultParameter.ReadOnly, "readOnly"},
					{ParameterWriteResultParameter.SyntaxError, "syntaxError"},
					{ParameterWriteResultParameter.NotWritten, "notWritten"},
					{ParameterWriteResultParameter.DuplicateLabel, "duplicateLabel"}
				};
		
		/// <summary>
		/// Internal list used to back the property.
		/// </summary>
		private List<ParameterDeviceResult> _deviceResults;

		#endregion

		#region Public methods

		/// <summary>
		/// Build the response.
		/// </summary>
		/// <param name="hierarchy">Hierarchy to search for devices.</param>
		/// <param name="request">The request element to be processed, already in the form of a .NET object.</param>
		/// <returns>The response data.</returns>
		public static string Write(IGeneralHierarchy hierarchy, ParameterWriteRequest request)
		{
			// Every selected device and its results are gathered first, so the overall result can
			// be known before the root element is written.
			var response = Create(hierarchy, request);

			var responseData = new StringBuilder();
			var stringWriter = new StringWriter(responseData);
			using (var writer = new XmlTextWriter(stringWriter))
			{
				writer.Formatting = Formatting.Indented;

				// The declaration is written raw to leave out the encoding attribute, which would
				// otherwise say UTF-16 because the target is a string.
				writer.WriteRaw("<?xml version=\"1.0\"?>");

				writer.WriteStartElement("parameterWriteResponse");
				// The map lookups throw KeyNotFoundException for any enum value that has no entry,
				// so a new result value needs a matching XML name here.
				writer.WriteAttributeString("overallResult", MapResultOverall[response.OverallResult]);

				foreach (var deviceResult in response.DeviceResults)
				{
					writer.WriteStartElement("parameterWriteDeviceResult");
					writer.WriteAttributeString("deviceCoordinates", deviceResult.DeviceCoordinates.ToString());
					writer.WriteAttributeString("deviceResult", MapResultDevice[deviceResult.DeviceResult]);

					foreach (var parameterResult in deviceResult.ParameterResults)
					{
						writer.WriteStartElement("parameter");
						writer.WriteAttributeString("label", parameterResult.Label);
						writer.WriteAttributeString("value", parameterResult.Value);
						writer.WriteAttributeString("measurementUnit", parameterResult.MeasurementUnit);
						writer.WriteAttributeString("result", MapResultParameter[parameterResult.Result]);
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
				}

				writer.WriteEndElement();

				// The string is taken inside the using block, before the writer is closed, so the
				// XML text is returned without closing tags being added at disposal; all elements
				// are already ended above.
				return responseData.ToString();
			}
		}
		
		#endregion

		#region Private properties

		/// <summary>
		/// Parameters writing results for specific devices.
		/// </summary>
		/// <remarks>
		/// Has lazy initialization and never returns null.
		/// </remarks>
		private List<ParameterDeviceResult> DeviceResults
		{
			get { return _deviceResults ?? (_deviceResults = new List<ParameterDeviceResult>()); }
		}

		/// <summary>
		/// Parameters writing result for all subject devices.
		/// </summary>
		private ParameterWriteResultOverall OverallResult
		{
			get
			{
				if ( DeviceResults.Count == 0 )
					return ParameterWriteResultOverall.NoDeviceSelected;

				// A device marked no link, or one with any parameter not ok, keeps its
				// DeviceResult from being AllOk, which makes the overall result SomeErrors.
				var result = DeviceResults.All(r => r.DeviceResult == ParameterWriteResultDevice.AllOk) ? 
					ParameterWriteResultOverall.AllOk :
					ParameterWriteResultOverall.SomeErrors;

				return result;
			}
		}
		#endregion

		#region Private construction methods

		/// <summary>
		/// Create a response based on the parameters writing request.
		/// </summary>
		/// <param name="hierarchy">The hierarchy to search for devices.</param>
		/// <param name="request">The writing request.</param>
		/// <returns>A fresh instance of <see cref="ParameterWriteResponse"/>.</returns>
		private static ParameterWriteResponse Create(IGeneralHierarchy hierarchy, ParameterWriteRequest request)
		{
			// The null argument is passed on to EvaluateOn as it stands.
			var coordinates = request.DeviceFilter.EvaluateOn(hierarchy, null).DeviceCoordinates;
			var response = new ParameterWriteResponse();
			// Labels are kept in request order; a label given twice stays twice and is answered
			// twice per device.
			var requestedLabels = request.Parameters.Parameter.ConvertAll(p => p.Label);

			foreach (var deviceCoordinates in coordinates)
			{
				var device = hierarchy.LogicalSpace[deviceCoordinates];
				var deviceResult = new ParameterDeviceResult { DeviceCoordinates = deviceCoordinates };
				// The device result is added before any check, so a no link device still appears
				// in the response, with no parameter entries.
				response.DeviceResults.Add(deviceResult);

				if ( device.IsNoLink )
				{
					deviceResult.IsNoLink = true;
					continue;
				}

				// get parameters session
				var session = device.GetParameterSession();
				// Without a session every requested label is reported as not supported and nothing
				// is written or read.
				if ( session == null )
				{
					//OK: bypass
					foreach (var requestedLabel in requestedLabels)
					{
						//OK: for each parameter not supported --> notSupported
						var parameterResult = new ParameterResult
						{
							Label = requestedLabel,
							MeasurementUnit = string.Empty,
							Value = string.Empty,
							Result = ParameterWriteResultParameter.NotSupported
						};
						deviceResult.ParameterResults.Add(parameterResult);
					}
					continue;
				}

				// keep only supported parameters
				var availableOnDevice = session.GetParametersOfGroup("PGR00000");
				// After this the list holds only requested parameters, and it later becomes the
				// set read back, so failed ones are removed below to keep them out of the read.
				availableOnDevice.RemoveAll(p => !requestedLabels.Contains(p.Label));

				// this dictionary will hold writeable parameters and values
				var parametersToWrite = new Dictionary<DeviceParameterAbstractInstance, object>();
				foreach (var requestedParameter in request.Parameters.Parameter)
				{
					var requestedLabel = requestedParameter.Label;

					// create a new parameter result
					var parameterResult = new ParameterResult { Label = requestedLabel, MeasurementUnit = "", Value = ""};
					deviceResult.ParameterResults.Add(parameterResult);

					var parameter = availableOnDevice.FirstOrDefault(p => p.Label == requestedLabel);
					if (parameter == null)
						//OK: or not supported by constructor
						parameterResult.Result = ParameterWriteResultParameter.NotSupported;
					else if ( !parameter.CanBeModified)
					{
						//OK: parameter is not writeable --> readOnly
						parameterResult.Result = ParameterWriteResultParameter.ReadOnly;
						availableOnDevice.Remove(parameter);
					}
					else
					{
						var stringValue = requestedParameter.Value;
						object writeableValue;
						if ( ! Presentation.Presentation.Facade.DataValueParser(stringValue, parameter.ValueType, request.CultureInfo, out writeableValue) )
							//OK: couldn't be parsed
						{
							parameterResult.Result = ParameterWriteResultParameter.SyntaxError;
							availableOnDevice.Remove(parameter);
						}
						else
						{
							if (parameter.AbstractLowerLimitValue.AsObject != null && parameter.AbstractHigherLimitValue.AsObject != null)
							{
								var lowerLimitValue = parameter.AbstractLowerLimitValue.AsObject;
								var higherLimitValue = parameter.AbstractHigherLimitValue.AsObject;
								// Limits are checked only when both bounds are set; the bounds are
								// inclusive. Comparer.Default throws if the parsed value and a
								// limit are of types it cannot compare.
								if ( Comparer.Default.Compare(lowerLimitValue, writeableValue) > 0 || Comparer.Default.Compare(writeableValue, higherLimitValue) > 0)
								{
									//OK: but the value is beyond limits
									parameterResult.Result = ParameterWriteResultParameter.OutOfBounds;
									availableOnDevice.Remove(parameter);
									// The continue skips the add below, so an out of bounds value
									// is never sent to the device.
									continue;
								}
							}
							// When one parameter label appears twice in the request and both values
							// pass, only the first is written and the later one is reported as a
							// duplicate label.
							if ( parametersToWrite.ContainsKey(parameter) )
							{
								parameterResult.Result = ParameterWriteResultParameter.DuplicateLabel;
								continue;
							}
							parametersToWrite.Add(parameter, writeableValue);
						}
					}
				}

				//Ok: parametersToWrite now contains the parameters which can got through the verification

				// try to write
				session.DoReadBeforeWriting = true;
				// This runs even when nothing passed the checks, so the session may get an empty
				// dictionary.
				session.Write(parametersToWrite, false);

				// wait a little for the constructor...
				Thread.Sleep((int) GenericSettings.DeviceParameterWriteReadSleepTime.Value.TotalMilliseconds);

				// ...and read since not all write operations are allowed to back-propagate
				session.Read(availableOnDevice);

				// get back the values
				var presentationOptions = new ValuePresentationOptions
				{
					Culture = request.CultureInfo,
					Fallback = false,
					UseGlyphs = false,
					UseMetadataGlyphs = false,
					IncludeMeasurementUnit = false,
					Pattern = "{0}",
					AsNumber = false
				};

				// Only parameters sent to the device are revisited; results set during the checks
				// stay as they are.
				foreach (var pair in parametersToWrite)
				{
					var parameter = pair.Key;
					// With duplicate labels this finds the first result of that label, so a later
					// duplicate keeps only its check result.
					var parameterResult = deviceResult.ParameterResults.FirstOrDefault(r => r.Label == parameter.Label);
					if ( parameterResult == null )
						continue;
					
					switch (parameter.LastWriteResult)
					{
						case ParameterWritingResult.Successful:
							parameterResult.Result = ParameterWriteResultParameter.Ok;
							
							// get back the cleaned up value
							parameterResult.Value = Presentation.Presentation.Facade.Value(parameter.AbstractLastReadValue, device, presentationOptions);
							parameterResult.MeasurementUnit = Presentation.Presentation.Facade.MeasurementUnit(request.CultureInfo, null, parameter.MeasurementUnit);
							break;

						case ParameterWritingResult.IsReadOnly:
							parameterResult.Result = ParameterWriteResultParameter.ReadOnly;
							break;

						case ParameterWritingResult.OutOfLimits:
							parameterResult.Result = ParameterWriteResultParameter.OutOfBounds;
							break;

						default:
							// Any other write outcome, including none, is reported as not written.
							parameterResult.Result = ParameterWriteResultParameter.NotWritten;
							break;
					}
				}
			}

			return response;
		}

		#endregion
	}
}
