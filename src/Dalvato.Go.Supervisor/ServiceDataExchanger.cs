namespace Dalvato.Go.Supervisor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Helpers;
    using Constants;
    using Constants.Enums;
    using Business.Commands;
    using Business.Data.Historical;
    using Business.Filters.Orthogonal;
    using Business.Functions;
    using Business.Helpers;
    using Business.Network;
    using Business.Network.Lean;
    using Business.Parameters;
    using Business.Presentation;
    using static Business.Presentation.Presentation;
    using Business.Profiles;
    using Business.Services;
    using Business.Services.Algorithms;
    using Business.Services.Commands;
    using Business.Services.Configuration;
    using Business.Services.DataTransfer;
    using Services.DataTransfer;
    using Business.Services.Parameters;
    using Business.Services.RealTime;
    using Business.Services.SystemInfo;
    using Common.Interfaces;
    using Common.DataTypes;
    using BusinessObjects;
    using BusinessObjects.Connections;
    using BusinessObjects.Ids;
    using BusinessObjects.Settings.GenericSettings;
    using Trace;
    using Business.Users;
    
    /// <summary>
    /// This class implements all the services available in the supervisor.
    /// </summary>
    public sealed class ServiceDataExchanger : IDataExchanger
    {
        /// <summary>
        /// all different temporal operators allowed.
        /// </summary>
        private static readonly Dictionary<string, HistoricalResourceAggregation> FunctionMap = new Dictionary<string, HistoricalResourceAggregation>()
        {
            { "average", HistoricalResourceValueFunctionLibrary.DecimalAverage },
            { "%on", HistoricalResourceValueFunctionLibrary.NonZeroPercentOverTime }
        };

        /// <summary>
        /// a sinc. object.
        /// </summary>
        private static readonly object InstanceSynchronization = new object();

        /// <summary>
        /// the singleton instance of the supervisor.
        /// </summary>
        private static ServiceDataExchanger _instance;

        /// <summary>
        /// the list of running tag for filtering traces.
        /// </summary>
        private static readonly List<string> ScopeTags = Constants.TraceScopes.Services
            .Concat(Constants.TraceScopes.Algorithms)
            .ToList();

        /// <summary>
        /// Gets the singleton instance of the <see cref="ServiceDataExchanger"/>.
        /// </summary>
        public static ServiceDataExchanger Instance
        {
            get
            {
                lock (InstanceSynchronization)
                {
                    return _instance ??
                           (_instance = new ServiceDataExchanger());
                }
            }
        }

        private static TraceScope I
        {
            get
            {
                return TraceLevel.Information.Scope(ScopeTags);
            }
        }

        private static TraceScope V
        {
            get
            {
                return TraceLevel.Verbose.Scope(ScopeTags);
            }
        }

        
        private static TraceScope W
        {
            get
            {
                return TraceLevel.Warning.Scope(ScopeTags);
            }
        }


        /// <summary>
        /// Processes a read values request coming from the DCM, launching the filter
        /// and converting the result in a specific <see cref="Business.Services.Algorithms.ReadValuesResponse"/> response.
        /// </summary>
        /// <param name="valuesRequest">The request received from the DCM.</param>
        /// <returns>The response to be sent back to the DCM.</returns>
        public static ReadValuesResponse ReadValuesRequest(ReadValuesRequest valuesRequest)
        {
            ReadValuesResponse response = new ReadValuesResponse();
            foreach (ReadVariableRequest variableRequest in valuesRequest.VariableRequests)
            {
                Tracer.Trace(I, "Read Value request initiated.");
                Tracer.Trace(V, "DeviceFilter ---------------------------------------------------------------------");
                Tracer.Trace(V, string.Format("{0}\n\r", variableRequest.DeviceFilter));

                DeviceRecordSet records = new DeviceRecordSet() { Identifier = variableRequest.Identifier, Max = variableRequest.Max };
                response.Variables.Add(records);

                List<IGeneralDevice> deviceBase = new List<IGeneralDevice>();
                if (variableRequest.DeviceFilter != null)
                {
                    deviceBase.AddRange(((SiteProjection)variableRequest.DeviceFilter.EvaluateOn(TheSupervisor.Instance.GetCurrentHierarchy(), null)).Devices.Where(d => d.IsOnline));
                }
                Tracer.Trace(I, string.Format("Device filter evaluated: {0} device(s) found.", deviceBase.Count));
                Tracer.Trace(V, "                   list: " + deviceBase.Select(d => d.LongName).Listing());

                int filtersCount = variableRequest.SubsidiaryFilters.Count;
                Tracer.Trace(I, string.Format("Number of subsidiary filters: {0}.", filtersCount));
                int index = 1;
                List<SubsidiaryFilterResult> subsidiaryResults = new List<SubsidiaryFilterResult>();
                foreach (SubsidiaryFilter subsidiaryFilter in variableRequest.SubsidiaryFilters)
                {
                    Tracer.Trace(V, string.Format("Subsidiary Filter {0} [{1}]------------------------------------------------------", index++, subsidiaryFilter.Group));
                    Tracer.Trace(V, string.Format("{0}\n\r", subsidiaryFilter));
                    SubsidiaryFilterResult subsidiaryResult = subsidiaryFilter.Apply(true, deviceBase);
                    subsidiaryResults.Add(subsidiaryResult);
                    Tracer.Trace(I, string.Format("\tResult on entire device list: {0} resources, {1} parameters, {2} commands.", subsidiaryResult.Resources.Count, subsidiaryResult.Parameters.Count, subsidiaryResult.Commands.Count));
                    Tracer.Trace(V, "\t              resources list: " + subsidiaryResult.Resources.Select(r => r.Id).Listing());
                    Tracer.Trace(V, "\t             parameters list: " + subsidiaryResult.Parameters.Select(r => r.Label).Distinct().Listing());
                    Tracer.Trace(V, "\t               commands list: " + subsidiaryResult.Commands.Select(r => r.SecondItem.Id).Distinct().Listing());
                }

                if (filtersCount > 0)
                {
                    // a. Calculate the intersection of the base amongst the resolved filters
                    ComputeIntersection(subsidiaryResults, variableRequest.Max);
                    Tracer.Trace(V, string.Format("Subsidiary filters intersection on {0} device(s): {1}", subsidiaryResults[0].DeviceBase.Count, subsidiaryResults[0].DeviceBase.Listing()));
                }

                // b. Apply the found resource selection on every resources
                index = 0;
                foreach (SubsidiaryFilter subsidiaryFilter in variableRequest.SubsidiaryFilters)
                {
                    ValuePresentationOptions options = ValuePresentationOptions.Numeric(valuesRequest.ResultCultureInfo);
                    SubsidiaryFilterResult subsidiaryResult = subsidiaryResults[index];
                    List<Pair<ElementCoordinates, string>> values = (subsidiaryFilter.Span == TimeSpan.Zero ? GetRealTimeValues(subsidiaryResult, options) : GetHistoricalValues(subsidiaryResult, subsidiaryFilter, options));
                    records.Add(subsidiaryFilter.Group, subsidiaryFilter.Min, subsidiaryFilter.Max, values);
                    index++;
                }
                records.Close(variableRequest.SubsidiaryFilters);
            }
            return response;
        }

        /// <summary>
        /// Computes the intersection of the resolved subsidiary filters, considering
        /// the max value specified in the request.
        /// </summary>
        /// <param name="subsidiaryResults">The list of subsidiary filters.</param>
        /// <param name="maxDevices">The max number of devices.</param>
        private static void ComputeIntersection(List<SubsidiaryFilterResult> subsidiaryResults, int maxDevices)
        {
            int count = subsidiaryResults.Count;
            if (count == 0)
                return;
            Set<DeviceCoordinates> found = subsidiaryResults[0].DeviceBase;
            for (int i = 1; i < count; i++)
                found &= subsidiaryResults[i].DeviceBase;
            found = new Set<DeviceCoordinates>(found.Take(maxDevices));
            foreach (SubsidiaryFilterResult subsidiaryResult in subsidiaryResults)
                subsidiaryResult.Filter(found);
        }

        /// <summary>
        /// Gets the values of a historical filter, computing them.
        /// </summary>
        /// <param name="result">The current result.</param>
        /// <param name="subsidiaryFilter">The subsidiary filter.</param>
        /// <param name="options">The presentation options.</param>
        /// <returns>The resulting list of values coupled with their coordinates.</returns>
        private static List<Pair<ElementCoordinates, string>> GetHistoricalValues(
            SubsidiaryFilterResult result,
            SubsidiaryFilter subsidiaryFilter,
            ValuePresentationOptions options
            )
        {
            Tracer.Trace(I, "\tFilter is temporal (only historical resources are taken into account).");

            if (!FunctionMap.ContainsKey(subsidiaryFilter.Function))
            {
                Tracer.Trace(W, "\tUnknown temporal function: '" + subsidiaryFilter.Function + "'. Skipping.");
                return new List<Pair<ElementCoordinates, string>>();
            }

            HistoricalResourceAggregation function = FunctionMap[subsidiaryFilter.Function];
            TimeSpan span = subsidiaryFilter.Span.Abs();

            // 1. Define the time window requested:
            DateTime now = DateTime.Now;
            TimeInterval window = new TimeInterval(now - span, now);

            // 2. Request the data:
            // [note: we fetch a little bit more data on the left, because at the border request
            // interval there could be no values for alarms that have been set many days ago.
            // It is sufficient to add a multiple of the registration interval (expressed as minutes) to get them.]
            TimeSpan leftEnlargement = GenericSettings.ArchiveControl.Value.RegistrationInterval.Multiply(3);
            TimeInterval extendedWindow = new TimeInterval(window.Since - leftEnlargement, window.Until);
            Tracer.Trace(I, string.Format("\tApplying temporal function: '{0}' to interval: {1}", subsidiaryFilter.Function, window));
            IHistoricalDataRequest historicalDataRequest = TheSupervisor.Instance.GetNewHistoricalDataRequest();
            historicalDataRequest.BaseProfile = new HistoricalDataProfile() { Absolute = extendedWindow };
            historicalDataRequest.SetCoordinates(from r in result.Resources
                                                 select r.Coordinates);
            historicalDataRequest.Start();
            List<IHistoricalCoalescence> coalescences = (from c in historicalDataRequest.Pull(int.MaxValue)
                                                  orderby c.Timestamp
                                                  select c).ToList();

            // 3. Apply the function and get the result
            List<Pair<ElementCoordinates, string>> textualValues = new List<Pair<ElementCoordinates, string>>();
            foreach (IGeneralResource resource in result.Resources)
            {
                ResourceCoordinates coordinates = resource.Coordinates;

                IHistoricalCoalescence firstAvailableCoalescence =
                    coalescences.LastOrDefault(c => c.Timestamp < window.Since && c[coordinates] != null);

                var values = from c in coalescences
                             let t = c.Timestamp
                             let v = c[coordinates]
                             where window.Contains(t) && v != null && v.Internal == ValueStatus.Valid &&
                                   v.Historical == HistoricalStatus.Present
                             select new Pair<DateTime, HistoricalResourceValue>(t, v);

                HistoricalResourceValue previousValue = firstAvailableCoalescence != null ? firstAvailableCoalescence[coordinates] : null;
                decimal? accumulator = function(resource, window, previousValue, values.ToList());
                if (accumulator.HasValue)
                {
                    int decimalPosition =
                        resource.ValueType == DataValueType.Decimal && resource.HistoricalMetadata.DecimalPosition.HasValue
                            ? -resource.HistoricalMetadata.DecimalPosition.Value
                            : 2;
                    string formattedResult = accumulator.Value.ToString(string.Format("N{0}", decimalPosition), options.Culture);
                    textualValues.Add(new Pair<ElementCoordinates, string>(coordinates, formattedResult));
                }
            }

            Tracer.Trace(I, string.Format("\tTotal <coordinates, textualValue> found: {0}.", textualValues.Count));
            Tracer.Trace(V, "\t                                  list: " + textualValues.Listing() + ".");

            return textualValues;
        }

        /// <summary>
        /// Gets the values of a real-time filter.
        /// </summary>
        /// <param name="result">The current filter result.</param>
        /// <param name="options">The presentation options.</param>
        /// <returns>The resulting list of values coupled with their coordinates.</returns>
        private static List<Pair<ElementCoordinates, string>> GetRealTimeValues(SubsidiaryFilterResult result, ValuePresentationOptions options)
        {
            Tracer.Trace(I, "\tFilter is realtime (applied to resources and parameters).");

            var resourceValues = from r in result.Resources
                                 select new { r, Coordinates = (ElementCoordinates)r.Coordinates } into a
                                 select new { a, Value = Facade.Value(a.r.CurrentValue, options) } into a
                                 select new { Coordinates = a.a.Coordinates, Value = a.Value };

            
            DeviceParameterSession.ReadFromMoreSessions(result.Parameters);

            var parameterValues = from p in result.Parameters
                                 select new { p, Coordinates = (ElementCoordinates)p.Coordinates } into a
                                 select new { a, Value = Facade.Value(a.p.AbstractLastReadValue, a.p.Device, options) } into a
                                 select new { Coordinates = a.a.Coordinates, Value = a.Value };

            List<Pair<ElementCoordinates, string>> answer = (from couple in resourceValues.Union(parameterValues)
                                                             orderby couple.Coordinates
                                                             select new Pair<ElementCoordinates, string>(couple.Coordinates, couple.Value)).ToList();
            Tracer.Trace(I, string.Format("\tTotal <coordinates, textualValue> found: {0}.", answer.Count));
            Tracer.Trace(V, "\t                                   list: " + answer.Listing() + ".");
            return answer;
        }


        /// <summary>
        /// Handles and processes a data transfer configuration change request.
        /// </summary>
        /// <param name="xmlRequest">The request formatted in xml.</param>
        /// <returns>The response that will be sent back to the DCM in form of carrier.</returns>
        public IFeedbackCarrier ConfigurationChange(string xmlRequest)
        {
            return !ConfigurationChangeCarrier.IsCorrect(xmlRequest)
                       ? null
                       : new ConfigurationChangeCarrier(TheSupervisor.Instance.Lean.DataTransferConfigurationChange, xmlRequest);
        }

        /// <summary>
        /// Configures the real-time data filter.
        /// </summary>
        /// <param name="xmlConfiguration">The xml request configuring the criteria of real time extraction.</param>
        /// <returns>The result of the configuration operation.</returns>
        public RealTimeFilterApplicationResult ConfigureRealTimeData(string xmlConfiguration)
        {
            return RealTimeService.SetFilter(xmlConfiguration);
        }

        /// <summary>
        /// Executes a series of commands and check the result of their execution.
        /// </summary>
        /// <param name="xmlRequest">The request formatted in xml.</param>
        /// <returns>The carrier containing the execution messages.</returns>
        public IFeedbackCarrier ExecuteCommands(string xmlRequest)
        {
            return !ExecuteCommandCarrier.IsCorrect(xmlRequest) ? null : new ExecuteCommandCarrier(TheSupervisor.Instance.GetCurrentHierarchy(), xmlRequest);
        }

        /// <summary>
        /// Gets the current configuration of the underlying network.
        /// </summary>
        /// <param name="xmlRequest">The request formatted in xml.</param>
        /// <returns>The response that will be sent back to the DCM in form of carrier.</returns>
        public IFeedbackCarrier GetConfiguration(string xmlRequest)
        {
            return !CurrentConfigurationCarrier.IsCorrect(xmlRequest)
                       ? null
                       : new CurrentConfigurationCarrier(TheSupervisor.Instance.GetCurrentHierarchy(), xmlRequest);
        }

        /// <summary>
        /// Gets historical data from the underlying archives.
        /// </summary>
        /// <param name="xmlRequest">The request formatted in xml.</param>
        /// <returns>The response that will be sent back to the DCM in form of carrier.</returns>
        public IDataTransferCarrier GetHistoricalData(string xmlRequest)
        {
            Tracer.Trace(ServiceCommon.ServicesFlowScope,
                "Historical data request received:\n\r" + xmlRequest);

            HistoricalDataQuery query = HistoricalDataQuery.Create(xmlRequest.Trim());
            if (query == null)
                return null;
            List<IGeneralHierarchy> detailedHierarchies = new List<IGeneralHierarchy>();
            List<CompactSite> detailedSites =
                TheSupervisor.Instance.GetDetailedSites(query.TimeFrame.Interval);
            detailedSites.ForEach(s => LogicalParts.LogicalPartProvider.AttachLogicalPart(s, false, TheSupervisor.Instance.AlarmComputer));
            LeanHierarchy metadataProvider = TheSupervisor.Instance.GetCurrentHierarchy();
            detailedHierarchies.AddRange(detailedSites);
            detailedHierarchies.Add(metadataProvider);
            detailedHierarchies.RemoveAll(h => h == null);

            IHistoricalDataRequest request = TheSupervisor.Instance.GetNewHistoricalDataRequest();
            request.Options.FillEmptyResultSlots = false;
            request.SetLabelAndRefinement(ResourceLabel.Quick);

            request.BaseProfile.Absolute = query.TimeFrame.Interval;
            request.SetCoordinates(
                ((SiteProjection)query.Filter.EvaluateOn(metadataProvider, null)).ResourceCoordinates);
            return new HistoricalDataCarrier(query, request, metadataProvider);
        }

        /// <summary>
        /// Gets some informations related to the user's account, needed for the data transfer.
        /// </summary>
        /// <param name="userName">The data transfer user account.</param>
        /// <param name="password">The password related to this account, formatted in an array of <see cref="Byte"/>s.</param>
        /// <param name="hasDataTransferPermission">Flag stating if the user has data transfer permission.</param>
        public void GetPassword(
            string userName,
            out byte[] password,
            out bool hasDataTransferPermission
            )
        {
            password = null;
            hasDataTransferPermission = false;
            User user = TheSupervisor.Instance?.Accounts?.GetUser(userName, false);

            if (user == null)
            {
                return;
            }

            if (BusinessFunctions.DataTransfer.CanBeAccessedBy(user) != BusinessFunctionAccessingResult.Success)
            {
                return;
            }

            hasDataTransferPermission = true;

            byte[] salt = Base64Codec.FromBase64(user.Salt);
            byte[] pass = new byte[20];
            Array.Copy(salt, 3, pass, 0, 11);
            Array.Copy(salt, 50, pass, 11, 9);
            password = pass;
        }

        /// <summary>
        /// Gets an available real-time data carrier.
        /// </summary>
        /// <returns>The real time carrier.</returns>
        public IRealTimeCarrier GetRealTimeData()
        {
            return new RealTimeCarrier();
        }

        /// <summary>
        /// Gets the system information requested by the DCM.
        /// </summary>
        /// <param name="xmlRequest">The request formatted in xml.</param>
        /// <returns>The response that will be sent back to the DCM in form of carrier.</returns>
        public IFeedbackCarrier GetSystemInfo(string xmlRequest)
        {
            return !SystemInfoCarrier.IsCorrect(xmlRequest) ? null : new SystemInfoCarrier(xmlRequest);
        }

        /// <summary>
        /// Opens a connection to the supervisor.
        /// </summary>
        /// <param name="connection">The connection instance.</param>
        /// <returns>A sentence containing the welcome message addressed to the DCM.</returns>
        public string OpenConnection(IConnection connection)
        {
            return
                string.Format("<openConnection plantName=\"{0}\" ipAddress=\"{1}\" macAddress=\"{2}\"/>",
                              GenericSettings.PlantName,
                              SystemHelper.GetIpAddress(),
                              connection.MAC);
        }

        /// <summary>
        /// Performs an operation of parameters reading.
        /// </summary>
        /// <param name="xmlRequest">The xml formatted request.</param>
        /// <returns>The feedback carrier containing the results of the operation.</returns>
        public IFeedbackCarrier ReadParameters(string xmlRequest)
        {
            return !ReadParametersCarrier.IsCorrect(xmlRequest)
                       ? null
                       : new ReadParametersCarrier(TheSupervisor.Instance.GetCurrentHierarchy(), xmlRequest);
        }

        /// <summary>
        /// Reads values on the running hierarchy.
        /// </summary>
        /// <param name="xml">The xml formatted request.</param>
        /// <returns>The feedback carrier containing the result of the operation.</returns>
        public IFeedbackCarrier ReadValues(string xml)
        {
            return !ReadValuesCarrier.IsCorrect(xml)
                       ? null
                       : new ReadValuesCarrier(TheSupervisor.Instance.GetCurrentHierarchy(), xml);
        }

        /// <summary>
        /// Sets the system time.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns>True if the operation has been accepted, False otherwise.</returns>
        public bool SetTime(DateTime dateTime)
        {
            if (!GenericSettings.AllowSystemTimeChange)
            {
                return false;
            }

            TheSupervisor.SetNewDateTime(dateTime);
            return true;
        }

        /// <summary>
        /// Performs an operation of parameter writing.
        /// </summary>
        /// <param name="xmlRequest">The xml formatted request.</param>
        /// <returns>The feedback carrier containing the results of the operation.</returns>
        public IFeedbackCarrier WriteParameters(string xmlRequest)
        {
            return !WriteParametersCarrier.IsCorrect(xmlRequest)
                       ? null
                       : new WriteParametersCarrier(TheSupervisor.Instance.GetCurrentHierarchy(), xmlRequest);
        }

        /// <summary>
        /// Writes a value on the running hierarchy.
        /// </summary>
        /// <param name="xml">The xml formatted request.</param>
        /// <returns>The boolean result of the operation.</returns>
        public bool WriteValues(string xml)
        {
            if (!WriteValuesCarrier.IsCorrect(xml))
            {
                return false;
                
            }

            WriteValuesRequest request = GenericSerializerXml.Deserialize<WriteValuesRequest>(xml, null);
            bool written = true;
            foreach (ValueWriting parameter in request.Writings)
                written &= parameter.WriteOn(TheSupervisor.Instance.GetCurrentHierarchy(), request.CultureInfo);
            return written;
        }
    }
}
