/*
 * Handles value-write and value-read requests that arrive as XML. WriteValuesCarrier deserializes
 * a request, calls WriteOn on each of its ValueWriting entries with the request's culture, and
 * answers in one final chunk. ReadValuesCarrier serializes the result of ReadValuesRequest.Read,
 * also in one final chunk. WriteOn parses each subsidiary filter's value as a decimal and writes
 * it to every modifiable parameter the filter finds on the devices picked by the device filter. It
 * then feeds the same value as text to every argument of the filter's commands, and WaitFeedback
 * chooses between a synchronous write-and-check and fire-and-forget starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Filters.Orthogonal;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Services.Algorithms
{
    #region ValueWriting

    /// <summary>
    /// One XML-described write job: a device filter picks devices, and each subsidiary filter
    /// carries a value and selects the parameters and commands that receive it.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public sealed class ValueWriting
    {
        #region Fields

        private static readonly TraceScope E = TraceLevel.Error.Scope(ScopeTags);
        private static readonly TraceScope I = TraceLevel.Info.Scope(ScopeTags);
        private static readonly TraceScope V = TraceLevel.Verbose.Scope(ScopeTags);
        private static readonly TraceScope W = TraceLevel.Warning.Scope(ScopeTags);

        private static IEnumerable<string> _scopeTags;
        private List<SubsidiaryFilter> _subsidiaryFilter;
        #endregion

        #region Properties

        /// <summary>
        /// In synchronous mode WriteOn waits, reads back and reports failures; otherwise it only
        /// starts the writes and commands.
        /// </summary>
        [XmlIgnore] public bool WaitFeedback { get; set; }

        /// <summary>
        /// Execute a write of the subsidiary filter values eventually waiting for a feedback and check.
        /// </summary>
        /// <param name="hierarchy">Filters scope</param>
        /// <param name="culture">Culture to use to build numeric arguments</param>
        /// <returns>True if no error occurred.</returns>
        public bool WriteOn(IGeneralHierarchy hierarchy, CultureInfo culture)
        {
            I.Trace("Write Value request initiated.");

            V.Trace("DeviceFilter ---------------------------------------------------------------------");
            V.Trace(string.Format("{0}\n\r",DeviceFilter));

            // With no subsidiary filter nothing is written and the result is success in either
            // mode.
            if (SubsidiaryFilters.Count==0)
            {
                W.Trace("No subsidiary filter. Exiting.");
                return true;
            }
            // Accumulates over all filters; each failure clears it, but the loop goes on with the
            // next filter, session or command.
            var executionOk = true;

            var index = 1;
            foreach (var filter in SubsidiaryFilters)
            {
                V.Trace(string.Format("Subsidiary Filter {0} [{1}]------------------------------------------------------",index++,filter.Group));
                V.Trace(string.Format("{0}\n\r", filter));

                // A null or empty value skips the filter without counting as a failure.
                if (string.IsNullOrEmpty(filter.Value))
                {
                    I.Trace("Subsidiary filter is empty (no value to write). Skipping.");
                    continue;
                }

                var error = false;
                // The value is parsed with the filter's own culture, while command arguments below
                // are formatted with the request culture passed in.
                var value = filter.Value.TryParse(0M, ref error, filter.CultureInfo);
                if (error)
                {
                    E.Trace("Subsidiary filter 'value' field cannot be evaluated as decimal. Skipping.");
                    executionOk = false;
                    continue;
                }

                // The device filter is evaluated again for every subsidiary filter; without one,
                // the subsidiary filter is applied to an empty device list.
                var devices = DeviceFilter != null ? DeviceFilter.EvaluateOn(hierarchy).Devices
                                                   : new ReadOnlyList<IGeneralDevice>();
                I.Trace(
                            String.Format("\tDevice filter evaluated: {0} device(s) found.",
                                        devices.Count));
                V.Trace(
                            "\t                   list: " +
                                        devices.Select(d => d.LongName).Listing());

                //search for parameters belonging to these devices.
                var subFilter = filter.Apply(false, devices);

                I.Trace("\tStart writing parameters...");
                // Parameters are grouped by session so each device session is written once with
                // all of its parameters.
                var sessions = subFilter.Parameters.Select(parameter => parameter.Session).Distinct().ToList();
                I.Trace(string.Format("\tSubsidiary filter evaluated: parameters span over {0} session(s).",sessions.Count));
                foreach (var session in sessions)
                {
                    // The flag is set before the NoLink check, so skipped sessions get it too.
                    session.DoReadBeforeWriting = true;
                   
                    I.Trace("\tWriting parameters on " + session.Device.LongName + ".");

                    // A NoLink device is skipped and clears executionOk, which changes the return
                    // value only in synchronous mode.
                    if (session.Device.IsNoLink)
                    {
                        W.Trace("\t\tDevice " + session.Device.LongName + " is NoLink. Skipping parameter writing for it.");
                        executionOk = false;
                        continue;
                    }
                    var sessionClosure = session;
                    // Only parameters of this session that can be modified are written; ToList
                    // runs the filter now, while sessionClosure still refers to this session.
                    var paramsToWrite =
                        subFilter.Parameters.Where(p => sessionClosure.Parameters.Contains(p) && p.CanBeModified)
                                 .ToList();
                    W.Trace(string.Format("\t\tParameters that can be written: {0}.", paramsToWrite.Count));
                    V.Trace("\t\t                          list: " + paramsToWrite.Select(p => p.Label).Listing());

                    // Every parameter receives the same decimal value, boxed as object.
                    var data = paramsToWrite.ToDictionary(p => p, p => (object) value);

                    if (WaitFeedback)
                    {
                        I.Trace(string.Format("\t\tStart writing parameters [synchronous] (value = {0}) ...", value));
                        session.Write(data, false);
                        V.Trace("\t\t... Waiting 1 second...");
                        // A fixed one-second pause comes before the read-back, whose values are
                        // then compared with the written one.
                        System.Threading.Thread.Sleep(1000);
                        I.Trace("\t\t... Reading parameters for check...");
                        session.Read(paramsToWrite);
                        // The comparison uses decimal equality, so a read-back of 12.50 matches a
                        // written 12.5, while 12.49 puts the parameter in the error list.
                        var errorParameters =
                            paramsToWrite.Where(parameter=>
                                parameter.AbstractLastReadValue.AsNumber != value)
                                         .ToList();
                        if (errorParameters.Count > 0)
                        {
                            E.Trace("\t\t... some parameter(s) have not the expected value.");
                            V.Trace("\t\t                                             list:" + errorParameters.Select(p => p.Label).Listing());
                            executionOk = false;
                        }
                        else
                            I.Trace("\t\t... all parameters of this device have the expected value.");
                    }
                    else
                    {
                        I.Trace(string.Format("\t\tStart writing parameters [asynchronous] (value = {0}).", value));
                        session.StartWrite(data);
                    }
                }

                // Each command pair becomes a command instance built from its first item, with the
                // second item passed in.
                var commands =
                    subFilter.Commands.Select(pair => pair.FirstItem.GetCommandInstance(pair.SecondItem)).ToList();
                I.Trace(string.Format("\tSubsidiary filter evaluated: commands to be executed: {0}.", commands.Count));
                V.Trace("\t                                                list: " + commands.Select(c => c.Description).Distinct().Listing());
                foreach (var command in commands)
                {
                    I.Trace(string.Format("\tExecuting command {0} ({1} arguments) on {2}.",command.Description,command.Arguments.Count,command.Device.LongName));
                    if (command.Arguments.Count>0)
                        V.Trace(string.Format(" \tAssigning value = {0} to all arguments.",value));


                    // ToList makes SetValueToParse run on every argument, not just up to the first
                    // failure; the text uses the request culture, so 1234.5 becomes "1234,5" under
                    // a culture whose decimal separator is a comma.
                    var errorArguments = command.Arguments.Where(a => !a.SetValueToParse(value.ToString(culture),culture)).ToList();
                    if (errorArguments.Count>0)
                    {
                        E.Trace(string.Format("\t\tSome argument(s) have not the expected type (decimal): {0}. Skipping.",errorArguments.Count));
                        V.Trace("\t\t                                                 list: " + errorArguments.Select(a => a.Id).Listing());
                        executionOk = false;
                        continue;
                    }

                    // Checked after the assignment, so a command whose arguments all accepted the
                    // value can still be refused here.
                    if (!command.CanExecute)
                    {
                        E.Trace("\t\tCan't execute command: not all of its arguments have a value. Skipping.");
                        executionOk = false;
                        continue;
                    }

                    if (WaitFeedback)
                    {
                        I.Trace("\tStart executing command [synchronous]...");
                        // Blocks up to the configured command timeout; a false result marks
                        // failure and moves on to the next command.
                        var commandResult = command.Execute(Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.CommandExecutionTimeout);
                        E.Trace("\t\t... "+(commandResult ? "Command successfully executed." : "" )+"Start writing parameters [asynchronous]...");
                        if (!commandResult)
                        {
                            
                            E.Trace(string.Format("\t\t... Error executing command ({0}ms timeout elapsed?",Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.CommandExecutionTimeout.Value.TotalMilliseconds));
                            executionOk = false;
                            continue;
                        }
                        else
                        {
                            I.Trace("\t\t... Command successfully executed.");
                        }
                    }
                    else
                    {
                        I.Trace("\t\tStart executing command [asynchronous].");
                        command.StartExecute();
                    }
                }
                // The summary reflects executionOk for all filters handled so far, not only this
                // one.
                if (WaitFeedback)
                {
                    if (executionOk)
                    I.Trace("\tAll parameters have been written and all commands have been executed successfully.");
                    else
                        E.Trace("\tSome error has occurred.");
                }
            }
            // In asynchronous mode the result is always true, even when filters were skipped or
            // devices were NoLink; only synchronous mode reports the accumulated failures.
            return !WaitFeedback || executionOk;
        }
        #endregion
        #region Trace

        /// <summary>
        /// Cached on first use; the trace scope fields above call this while static fields are
        /// still initializing, so _scopeTags carries no initializer that would run after them.
        /// </summary>
        private static IEnumerable<string> ScopeTags
        {
            get { return _scopeTags ?? (_scopeTags = TraceScopes.Services.Concat(TraceScopes.Algorithms)); } }

        #endregion

        #region XmlProperties

        [XmlAttribute("identifier")] public string Identifier { get; set; }
        [XmlElement("deviceFilter")] public AdaptiveFilter DeviceFilter { get; set; }
        [XmlElement("subsidiaryFilter")]
        public List<SubsidiaryFilter> SubsidiaryFilters
        {
            // Never returns null: a missing or null list is replaced by an empty one on first
            // read.
            get { return _subsidiaryFilter ?? (_subsidiaryFilter = new List<SubsidiaryFilter>()); }
            set { _subsidiaryFilter = value; }
        }

        #endregion
    }

    #endregion
    #region ReadVariableRequest

    /// <summary>
    /// A read request made of an identifier, an optional maximum, a device filter and subsidiary
    /// filters.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public sealed class ReadVariableRequest
    {
        private string _maxAsString = "*";
        private List<SubsidiaryFilter> _subsidiaryFilter;
        #region XmlProperties
       
        [XmlAttribute("identifier")] public string Identifier { get; set; }
        /// <summary>
        /// Maps the textual max to an int. "*" means no limit and reads as int.MaxValue, and the
        /// setter maps int.MaxValue back to "*" so the round trip holds; Max = 50 stores "50" in
        /// invariant culture.
        /// </summary>
        [XmlIgnore] public int Max
        {
            get { return MaxAsString=="*"?int.MaxValue:MaxAsString.TryParse(1); }
            set { MaxAsString = value==int.MaxValue?"*":value.ToString(CultureInfo.InvariantCulture); }
        }
        /// <summary>
        /// Because the default is "*", XmlSerializer leaves the attribute out when no limit is set.
        /// </summary>
        [XmlAttribute("max"), DefaultValue("*")] public string MaxAsString {
            get { return _maxAsString; }
            set { _maxAsString = value; }
        }
        [XmlElement("deviceFilter")] public AdaptiveFilter DeviceFilter { get; set; }
        [XmlElement("subsidiaryFilter")]
        public List<SubsidiaryFilter> SubsidiaryFilters
        {
            get { return _subsidiaryFilter ?? (_subsidiaryFilter = new List<SubsidiaryFilter>()); }
            set { _subsidiaryFilter = value; }
        }
        #endregion
    }
    #endregion

    #region SessionHandlerAssembler

    # region SessionAssembler - Initialization

    /// <summary>
    /// Serves a read request as one chunk holding the serialized result.
    /// </summary>
    public sealed class ReadValuesCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        #region Construction
        /// <summary>
        /// The XML is valid when it deserializes to a non-null ReadValuesRequest; the constructor
        /// deserializes it again.
        /// </summary>
        public static bool IsCorrect(string xml)
        {
            return GenericSerializerXml.Deserialize<ReadValuesRequest>(xml, null) != null;
        }

        public ReadValuesCarrier(IGeneralHierarchy hierarchy,string xmlRequest)
        {
            Request = GenericSerializerXml.Deserialize<ReadValuesRequest>(xmlRequest, null);
            Hierarchy = hierarchy;
        }

        #endregion

        #region Behaviour
        protected override FeedbackChunk BuildNextChunk()
        {
            // The whole read happens in this call, so the first chunk is also the last.
            var outputString = GenericSerializerXml.Serialize(ReadValuesRequest.Read(Request), null, false);
            return new FeedbackChunk { Data = outputString, IsLastChunk = true};
        }

        protected override void StopAndClearRunningProcesses()
        {
        }
        #endregion

        #region Properties
        private ReadValuesRequest Request { get; set; }

        private IGeneralHierarchy Hierarchy { get; set; }
        #endregion
    }
    /// <summary>
    /// Serves a write request by running all of its writings and returning one yes/no chunk.
    /// </summary>
    public sealed class WriteValuesCarrier : NextChunkEngine<FeedbackChunk>, IFeedbackCarrier
    {
        #region Construction

        public static bool IsCorrect(string xml)
        {
            return GenericSerializerXml.Deserialize<WriteValuesRequest>(xml, null) != null;
        }

        public WriteValuesCarrier(CompactSite site, string xmlRequest)
        {
            Request = GenericSerializerXml.Deserialize<WriteValuesRequest>(xmlRequest, null);
            Site = site;
        }
        #endregion

        #region Behaviour
        /// <summary>
        /// Since WriteOn returns true in asynchronous mode, a "yes" there means the writes and
        /// commands were started, not confirmed.
        /// </summary>
        protected override FeedbackChunk BuildNextChunk()
        {
            // Each writing is run in order with the request's culture, even after one has failed.
            var written = true;
            foreach (var valueWriting in Request.Writings)
            {
                written &= valueWriting.WriteOn(Site,Request.CultureInfo);
            }
            // The response is "yes" in one final chunk when every writing succeeded, else "no".
            return new FeedbackChunk { Data = written ? "yes" : "no", IsLastChunk = true};
        }

        protected override void StopAndClearRunningProcesses()
        {
        }
        #endregion

        #region Properties
        private WriteValuesRequest Request { get; set; }

        private CompactSite Site { get; set; }
        #endregion
    }
    #endregion

    #endregion
}
