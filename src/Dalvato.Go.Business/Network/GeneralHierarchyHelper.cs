using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Parameters.WriteReport;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    ///     Helper class for working with an interface, site or device
    /// </summary>
    public static class GeneralHierarchyHelper
    {


        /// <summary>
        ///     Return all DeviceCoordinates under the site
        /// </summary>
        /// <param name="hierarchy">The site, interface, or device</param>
        /// <returns></returns>
        public static IEnumerable<DeviceCoordinates> DeviceCoordinates(this IGeneralHierarchy hierarchy)
            => hierarchy.Devices()?.Select(d => d.Coordinates) ?? System.Array.Empty<DeviceCoordinates>();

        /// <summary>
        ///     Return all devices under the site
        /// </summary>
        /// <param name="hierarchy">The site, interface, or device</param>
        /// <returns></returns>
        public static IEnumerable<IGeneralDevice> Devices(this IGeneralHierarchy hierarchy) =>
            hierarchy?.Networks?.SelectMany(network => network.Devices) ?? System.Array.Empty<IGeneralDevice>();


        /// <summary>
        /// Gets the list of all parameters from the devices' parameter session.
        /// Returns empty if device or its session is null.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static List<DeviceParameterAbstractInstance> GetAllParameters(this IGeneralDevice device)
            => device?.ParameterSession?.GetAllParameters() ?? new List<DeviceParameterAbstractInstance>();


        /// <summary>
        /// For a list of given devices retrieve all available command descriptors
        /// </summary>
        /// <param name="selectedDevices"></param>
        /// <returns></returns>
        public static IEnumerable<DeviceCommandDescriptor> GetCommandsFromDevices(IEnumerable<IGeneralDevice> selectedDevices)
        {
            // Descriptors from every device are gathered first, then repeated ones are collapsed.
            // Distinct uses the descriptors' own equality.
            var result = new List<DeviceCommandDescriptor>();

            // A null sequence or a null device throws here. An empty sequence gives an empty
            // result.
            foreach (var device in selectedDevices)
            {
                result.AddRange(device.GetCommandDescriptors());
            }

            // Distinct is deferred, so it runs each time the caller enumerates the result, but
            // always over this already-filled list.
            return result.Distinct();
        }


        /// <summary>
        /// Reads specified parameters from a source device and writes only those that are writable
        /// to all target devices. Parameters not found or not writable on the source are considered
        /// skipped and not written to target devices. Parameters requested on targets that are not
        /// available there are skipped on that specific device.
        /// </summary>
        /// <param name="sourceDevice">The device from which to read parameters.</param>
        /// <param name="targetDevices">The collection of devices to which writable parameters should be written.</param>
        /// <param name="labels">
        /// List of parameter labels to process. If null, all parameters from the source device are considered.
        /// </param>
        /// <param name="culture">Culture used to format parameter values for writing.</param>
        /// <returns>
        /// A <see cref="ParameterMultipleDevicesWriteResult"/> containing the overall result for
        /// all target devices and the list of labels skipped because they refer to missing or
        /// non-writable parameters on the source device. Parameters that are requested but do not exist
        /// on a specific target are reported as <see cref="ParameterWriteResultParameter.NotSupported"/>,
        /// read-only ones as <see cref="ParameterWriteResultParameter.ReadOnly"/>;
        /// successfully written parameters are reported as <see cref="ParameterWriteResultParameter.Ok"/>.
        /// </returns>
        /// <remarks>
        /// The method performs a single read on the source device. Then, for each target device,
        /// writable parameter values are applied. One write cycle per target device is performed.
        /// The write-result for each parameter follows normal <see cref="DeviceParameterAbstractInstance.LastWriteResult"/>
        /// semantics and maps to <see cref="ParameterWriteResultParameter"/> values.
        /// </remarks>
        public static ParameterMultipleDevicesWriteResult ReadParametersAndWriteOnTargetBatch(
            this IGeneralDevice sourceDevice,
            IEnumerable<IGeneralDevice> targetDevices,
            List<string> labels,
            System.Globalization.CultureInfo culture)
        {
            // A label with no parameter on the source resolves to null. This predicate drops it
            // together with the read-only ones.
            bool IsWriteable(DeviceParameterAbstractInstance p) => p != null && p.CanBeModified;

            // Retrieve source parameters session
            var sourceSession = sourceDevice.GetParameterSession();

            // dizionario di scrittura, inizializzato con tutti i parametri da leggere del dispositivo sorgente
            var textualValues = new Dictionary<string, string>();

            // A null label list means every source parameter. The replacement list only lives
            // inside this call, so the caller's argument is never modified.
            if (labels == null)
            {
                // These labels are taken from the source itself, so only the read-only ones can
                // end up in SkippedLabels.
                labels = sourceSession.GetAllParameters().Select(p => p.Label).ToList();
            }

            // prendi solo i parametri scrivibili dalla sorgente
            var writable = labels.Distinct().Select(sourceSession.GetParameterOfLabel).Where(IsWriteable);
            // ToList makes the label lookups run once. The same list is then used both for the
            // read and for building the found labels.
            var readAndWriteParameters = writable.ToList();
            // The labels come from the parameters, so their spelling may differ from the requested
            // label.
            var sourceFoundLabels = readAndWriteParameters.Select(p => p.Label).Distinct().ToList();

            // le label dei parametri skippati perche non presenti o non scrivibili
            var notFoundOrReadOnlyFromSource = labels.Except(sourceFoundLabels).ToList();

            // leggi i valori di tutti i parametri dal dispositivo sorgente
            foreach (var item in sourceSession.Read(readAndWriteParameters))
            {
                // Values are rendered as numeric text in the given culture. Each target later
                // parses this text back with the same culture.
                var txt = Dalvato.Go.Business.Presentation.Presentation.Facade.Value(
                    item.AbstractLastReadValue,
                    sourceDevice,
                    ValuePresentationOptions.Numeric(culture));

                // inserisci tutti, poi i target filtreranno per label disponibili
                if (item.CanBeModified && labels.ContainsInvariant(item.Label))
                {
                    // The parameter's writability is checked again after the read, so one that
                    // became read-only during the read is not copied.
                    textualValues.Introduce(item.Label, txt);
                }
            }

            // scrivi sui dispositivi di destinazione (eccetto la sorgente)
            var batch = new ParameterMultipleDevicesWriteResult() { ReadAndWrittenParameters = textualValues };

            // Each target gets its own write cycle. A failure reported for one target does not
            // stop the others.
            foreach (var device in targetDevices)
            {
                // The source is skipped by comparing coordinates, so it never appears in
                // DeviceResults even if it is listed among the targets.
                if (device.Coordinates == sourceDevice.Coordinates) continue;
                // Every target gets the same dictionary. Labels that a target lacks come back as
                // NotSupported for that device.
                var result = WriteParameters(device, textualValues, culture);
                batch.DeviceResults.Add(result);
            }

            // set parameters not found or not writable
            batch.SkippedLabels = notFoundOrReadOnlyFromSource;

            // ReadAndWrittenParameters holds the values read from the source, not the values read
            // back from the targets.
            return batch;
        }

        /// <summary>
        ///     Return all resources under the site/interface
        /// </summary>
        /// <param name="network">The site/interface</param>
        /// <returns></returns>
        public static IEnumerable<IGeneralResource> Resources(this IGeneralNetwork network)
            => network?.Devices?.SelectMany(device => device.Resources) ?? System.Array.Empty<IGeneralResource>();

        /// <summary>
        ///     Return all resources under the specified site/interface/device
        /// </summary>
        /// <param name="hierarchy">The site/interface</param>
        /// <returns></returns>
        public static IEnumerable<IGeneralResource> Resources(this IGeneralHierarchy hierarchy)
            => hierarchy?.Networks?.SelectMany(network => network?.Devices?.SelectMany(device => device.Resources)) ?? System.Array.Empty<IGeneralResource>();


        /// <summary>
        /// Scrive i parametri direttamente su una lista di dispositivi
        /// </summary>
        /// <param name="devices">Dispositivi su cui scrivere</param>
        /// <param name="textualValues">Dizionario label => valore testuale</param>
        /// <param name="culture">Cultura per interpretare i valori</param>
        /// <returns></returns>
        public static ParameterMultipleDevicesWriteResult WriteBatchParameters(
            IEnumerable<IGeneralDevice> devices,
            Dictionary<string, string> textualValues,
            System.Globalization.CultureInfo culture)
        {
            // Unlike the batch copy, this never skips a device, and it returns no skipped labels.
            var result = new ParameterMultipleDevicesWriteResult();

            foreach (var device in devices)
            {
                var deviceResult = WriteParameters(device, textualValues, culture);
                result.DeviceResults.Add(deviceResult);
            }

            return result;
        }

        /// <summary>
        /// Write a parameter value for the input device.
        /// This function create a session for the device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="label"></param>
        /// <param name="textualValue"></param>
        /// <param name="culture"></param>
        /// <param name="useExistingSession"></param>
        /// <returns></returns>
        public static ParameterResult WriteParameter(
            this IGeneralDevice device,
            string label,
            string textualValue,
            System.Globalization.CultureInfo culture,
            bool useExistingSession = false)
        {
            // The label and value are wrapped as a one-entry dictionary so the same write path and
            // result mapping is used.
            var parameters = new Dictionary<string,string> {{label, textualValue}};
            //write parameter source
            var parameterUpdateResult = WriteParameters(device, parameters, culture, useExistingSession);


            // Zero results means nothing was reported, for example a no-link device. This case
            // maps to NotSupported. More than one result maps to DuplicateLabel.
            return parameterUpdateResult.ParameterResults.Count switch
            {
                0 => new ParameterResult() {Label = label, Result = ParameterWriteResultParameter.NotSupported, Value = string.Empty},
                1 => parameterUpdateResult.ParameterResults[0],
                _ => new ParameterResult() {Label = label, Result = ParameterWriteResultParameter.DuplicateLabel, Value = string.Empty}
            };
        }



        /// <summary>
        /// Writes a parameter map file on the device. As WriteParameterMapAction does, a map file
        /// can't be read here, so it fits no device: nothing is written.
        /// </summary>
        public static Dalvato.Go.Business.Actions.WriteParameterMapAction.MapWritingFeedback WriteParameterMap(
            this IGeneralDevice device,
            string mapFileName,
            System.Globalization.CultureInfo culture)
        {
            return new Dalvato.Go.Business.Actions.WriteParameterMapAction.MapWritingFeedback
            {
                Overall = Dalvato.Go.Business.Actions.WriteParameterMapAction.MapWritingFeedback.MapWritingOverallState.MapIncompatible
            };
        }

        /// <summary>
        /// Write the parameter into the device.
        /// If no session device is create add function will create it,
        /// if it already exist use it to write the parameter values.
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="textualValues">Dictionary: (key -> parameter label) (value -> parameter textual value)</param>
        /// <param name="culture">culture used</param>
        /// <param name="useExistingSession"></param>
        /// <returns>ParameterDeviceResult object with result</returns>
        private static ParameterDeviceResult WriteParameters(
            this IGeneralDevice device,
            Dictionary<string,string> textualValues,
            System.Globalization.CultureInfo culture,
            bool useExistingSession = false )
        {
            // The result is keyed by the device's coordinates before any check, so even an early
            // return identifies the device.
            var result = new ParameterDeviceResult() {DeviceCoordinates = device.Coordinates};

            var writeLabels = textualValues.Keys.ToList();

            // A device with no link gets no parameter results at all, only the IsNoLink flag.
            if (device.IsNoLink)
            {
                result.IsNoLink = true;
                return result;
            }

            // Retrieve device parameters session
            var parameterSession = useExistingSession ? device.ParameterSession : device.GetParameterSession();

            // Without a session, every requested label is reported as NotSupported, and nothing is
            // written or waited for.
            if (parameterSession == null)
            {
                //device don't support parametrization
                foreach (var label in writeLabels)
                {
                    var parameterResult = new ParameterResult() { Label = label, MeasurementUnit = string.Empty, Value = string.Empty, Result = ParameterWriteResultParameter.NotSupported };
                    result.ParameterResults.Add(parameterResult);
                }
                return result;
            }


            //Let's write parameters!
            var textualParameters = new Dictionary<DeviceParameterAbstractInstance, object>();

            // A result entry is added before validation, so each requested label always yields
            // exactly one entry, whatever its outcome.
            foreach (var pair in textualValues)
            {
                var label = pair.Key;

                // Prepare resulting status
                var parameterResult = new ParameterResult() {
                    Label = label,
                    MeasurementUnit = "",
                    Value = ""};
                result.ParameterResults.Add(parameterResult);

                // Search through device session
                var parameters = parameterSession.GetParametersWithLabels(label.Singleton());
                switch (parameters.Count)
                {
                    case 0:
                        //device doesn't have the parameter
                        parameterResult.Result = ParameterWriteResultParameter.NotSupported;
                        continue;

                    case > 1:
                        parameterResult.Result = ParameterWriteResultParameter.DuplicateLabel;
                        continue;
                }

                // Take parameter
                var parameter = parameters.First();
                // The label is replaced with the device's own spelling so the later match against
                // the write results finds this entry.
                parameterResult.Label = parameter.Label;

                // Check is writable
                if (!parameter.CanBeModified)
                {
                    parameterResult.Result = ParameterWriteResultParameter.ReadOnly;
                    continue;
                }

                // Check value syntax
                var value = parameter.GetValueFromString(pair.Value, culture, out var conversionError);
                switch (conversionError)
                {
                    // Check value syntax
                    case true:
                        parameterResult.Result = ParameterWriteResultParameter.SyntaxError;
                        continue;

                    // Check still within limits
                    default:
                        // The limit check runs before the write, so a value out of range is never
                        // sent to the device.
                        if (parameter.IsOutOfLimits(value))
                        {
                            parameterResult.Result = ParameterWriteResultParameter.OutOfBounds;
                            continue;
                        }

                        break;
                }

                // Save to dictionary
                textualParameters.Add(parameter, value);
            };

            // Write parameter
            parameterSession.Write(textualParameters, false);

            //sleep the loop used by the express command to ensure that the controller has time to save the parameters values
            System.Threading.Thread.Sleep((int)GenericSettings.DeviceParameterWriteReadSleepTime.Value.TotalMilliseconds);
            //source device: read once
            parameterSession.Read(textualParameters.Keys.ToList());

            // The options produce a plain value in the caller's culture, with no glyphs and no
            // unit. The unit is reported separately.
            var valuePresentationOptions = new ValuePresentationOptions()
            {
                Culture = culture,
                Fallback = false,
                UseGlyphs = false,
                UseMetadataGlyphs = false,
                IncludeMeasurementUnit = false,
                Pattern = "{0}",
                AsNumber = false
            };

            foreach (var parameter in textualParameters.Select(pair => pair.Key))
            {
                // The match ignores case under the current culture. If two entries differ only by
                // case, the first one is updated.
                var matchingParameterResult = result.ParameterResults.FirstOrDefault(r =>
                    string.Equals(r.Label ?? "", parameter.Label ?? "", System.StringComparison.CurrentCultureIgnoreCase));
                if (matchingParameterResult == null) continue;

                // Only parameters that were actually sent reach this mapping. Entries rejected
                // earlier keep the result they were given then.
                switch (parameter.LastWriteResult)
                {
                    case ParameterWritingResult.Successful:
                        matchingParameterResult.Result = ParameterWriteResultParameter.Ok;
                        matchingParameterResult.Value = Dalvato.Go.Business.Presentation.Presentation.Facade.Value(parameter.AbstractLastReadValue, device, valuePresentationOptions);
                        matchingParameterResult.MeasurementUnit = Dalvato.Go.Business.Presentation.Presentation.Facade.MeasurementUnit(culture, string.Empty, parameter.MeasurementUnit);
                        break;
                    case ParameterWritingResult.IsReadOnly:
                        matchingParameterResult.Result = ParameterWriteResultParameter.ReadOnly;
                        break;
                    case ParameterWritingResult.OutOfLimits:
                        matchingParameterResult.Result = ParameterWriteResultParameter.OutOfBounds;
                        break;
                    // Any write outcome not listed above is reported as NotWritten.
                    default:
                        matchingParameterResult.Result = ParameterWriteResultParameter.NotWritten;
                        break;
                }
            }
            return result;
        }

    }
}
