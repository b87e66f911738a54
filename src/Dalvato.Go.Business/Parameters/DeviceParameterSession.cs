using System;
using System.Collections.Generic;

using System.Threading;

using System.Linq;
using System.Windows;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Parameters
{
    /// <summary>
    /// This object is used to read and write device parameters.
    /// You can use it to:
    /// - access the parameters in their entirety: the <see cref="AllParameters"/> property will automatically order all available device groups (if you need to)
    /// - access the parameters by their group
    /// - quickly access a parameter through its label (see <see cref="GetParameterOfLabel"/>, it will search on its own in other available groups)
    /// This object contains its own index of parameters, so you can keep it in a long-lived variable.
    /// It is disposable, so please call <see cref="Dispose"/> when you're done with it.
    /// </summary>
    public sealed class DeviceParameterSession : IDisposable
    {
        public const string AllParametersGroup = "PGR00000";

        private static int Counter { get; set; }

        #region Fields & Properties

        List<DeviceParameterAbstractInstance> _allParameters;

        public List<DeviceParameterAbstractInstance> AllParameters
        {
            // Built lazily on first access and never refreshed, so groups read later don't change
            // this list.
            get { return _allParameters ?? (_allParameters = GetAllParameters()); }
        }

        public bool CleanAfterReadWrite { get; set; }

        private readonly object _sync = new object();

        bool _doReadBeforeWriting;

        /// <summary>
        /// The pre-read only happens when both this flag and the global setting allow it; setting
        /// true alone is not enough.
        /// </summary>
        public bool DoReadBeforeWriting
        {
            get { return _doReadBeforeWriting && GenericSettings.DeviceParametersAllowPreReadOnAutomaticWritings; }
            set { _doReadBeforeWriting = value; }
        }

        private static readonly int ReadPermission = LicensePermissions.Instance.GetPermission((int)PermissionType.ReadParam).EvaluateOn(LicenseWrapper.LicenseOnly);
        private static readonly int WritePermission = LicensePermissions.Instance.GetPermission((int)PermissionType.WriteParam).EvaluateOn(LicenseWrapper.LicenseOnly);

        private IParameterOperationHandler DataAcquisition { get; set; }

        public IGeneralDevice Device { get; }

        List<string> _groups;

        public List<string> Groups
        {
            get
            {
                // Fetched once from the handler and cached for the session's lifetime.
                return _groups ?? (_groups = [.. DataAcquisition.GetParameterGroups()]);
            }
        }

        SortedList<int, DeviceParameterAbstractInstance> _loadedParametersList;

        private SortedList<int, DeviceParameterAbstractInstance> LoadedParametersList
        {
            get { return _loadedParametersList ?? (_loadedParametersList = new SortedList<int, DeviceParameterAbstractInstance>()); }
        }

        public List<DeviceParameterAbstractInstance> Parameters
        {
            get { return [.. LoadedParametersList.Values]; }
        }

        List<DeviceParameterAbstractInstance> ReadParameters
        {
            get
            {
                // Only parameters that currently hold a read value; after a cleaning read this is
                // just what the last read returned.
                return Parameters.FindAll((p) =>
                {
                    return p.AbstractLastReadValue.HasValue;
                });
            }
        }

        #endregion

        #region Constructors

        internal DeviceParameterSession(IGeneralDevice device, IDaDevice dataAcquisition)
        {
            // The session also listens permanently so that every read or write result updates the
            // loaded instances, not only those from Read or Write calls.
            DataAcquisition = dataAcquisition.GetParameterOperationHandler(ReadPermission, WritePermission, Counter++);
            DataAcquisition.ReadingTerminated += DataAcquisitionOnReadingTerminated;
            DataAcquisition.WritingTerminated += DataAcquisitionOnWritingTerminated;

            CleanAfterReadWrite = true; // default
            Device = device;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the <em>compatible</em> devices, meaning those having all of the required labels
        /// </summary>
        /// <param name="devices">A given device list</param>
        /// <param name="labels">A sequence of parameter labels</param>
        /// <param name="forWritingOnly">If true, only searches the given device's parameters that can be written</param>
        public static (List<IGeneralDevice> Compatibles, List<IGeneralDevice> Incompatibles) GetCompatibilities(IEnumerable<IGeneralDevice> devices, IEnumerable<string> labels, bool forWritingOnly = false)
        {
            List<IGeneralDevice> returnCompatibles = [];
            List<IGeneralDevice> returnIncompatibles = [];

            var paramLabels = labels.ToList();
            foreach (var device in devices)
            {
                // Get all parameters of device and remove the read-only ones, since we are here to only find parameters to write into
                var allParameters = GeneralHierarchyHelper.GetAllParameters(device);
                if (forWritingOnly)
                {
                    allParameters.RemoveAll(p => { return !p.CanBeModified; });
                }

                var notCompatibleErrorList = new List<string>();
                int matchedParameters = 0;
                foreach (var label in paramLabels)
                {
                    // A label matches if it occurs exactly once ignoring case, or, when several
                    // differ only by case, exactly once with case. For example "Speed" and "SPEED"
                    // both present still match "Speed", while two identical "Speed" entries do
                    // not.
                    int labelOccurrenceCount = allParameters.Count(p => { return string.Compare(p.Label, label, StringComparison.InvariantCultureIgnoreCase) == 0; });

                    if (labelOccurrenceCount == 1)
                    {
                        matchedParameters++;
                    }
                    else if (labelOccurrenceCount > 1 && allParameters.Count(p => { return string.Compare(p.Label, label, StringComparison.InvariantCulture) == 0; }) == 1)
                    {
                        matchedParameters++;
                    }
                    else
                    {
                        notCompatibleErrorList.Add($"{label}[{labelOccurrenceCount}]");
                    }
                }

                // A device matching none of the labels goes in neither list; only partial matches
                // count as incompatible. With an empty label list every device is compatible.
                if (matchedParameters == paramLabels.Count)
                {
                    returnCompatibles.Add(device);
                }
                else if (matchedParameters > 0)
                {
                    returnIncompatibles.Add(device);
                }
            }

            return (returnCompatibles, returnIncompatibles);
        }

        public static void ReadFromMoreSessions(IEnumerable<DeviceParameterAbstractInstance> instances)
        {
            var array = instances.ToList();
            // Groups instances by their owning session so each device is read with one blocking
            // call.
            foreach (var session in array.Select(l => l.Session).Distinct())
            {
                var sessionClosure = session;
                session.Read([.. array.Where(i => i.Session == sessionClosure).Distinct()]);
            }
        }

        public void Dispose()
        {
            // Only detaches the event handlers; the handler object itself is not released here,
            // and calling Dispose twice is harmless.
            if (DataAcquisition == null)
            {
                return;
            }

            DataAcquisition.ReadingTerminated -= DataAcquisitionOnReadingTerminated;
            DataAcquisition.WritingTerminated -= DataAcquisitionOnWritingTerminated;
        }

        #endregion

        #region Read methods

        /// <summary>
        /// Loads all parameters of the device.
        /// </summary>
        public List<DeviceParameterAbstractInstance> GetAllParameters()
        {
            return GetParametersOfGroup(AllParametersGroup);
        }

        /// <summary>
        /// Returns the parameter of given label
        /// </summary>
        public DeviceParameterAbstractInstance GetParameterOfLabel(string label)
        {
            var list = GetParametersWithLabels(label.Singleton());

            if (list.Count == 1)
            {
                return list[0];
            }

            return null;
        }

        /// <summary>
        /// Returns a hash map where the keys are the given parameter coordinates, and the values are equivalent parameters of current session's device.
        /// NOTE: cannot return a list of parameters because only the order, type and number of values are guaranteed to be the same, not the values
        /// </summary>
        public Dictionary<ElementCoordinates, DeviceParameterAbstractInstance> GetParameters(IEnumerable<ParameterCoordinates> coordinates)
        {
            // Coordinates for other devices are dropped silently.
            var validCoordinates = coordinates
                .Where(xc => { return ((ElementCoordinates)xc).DeviceCoordinates == Device.Coordinates; })
                .ToList();

            var relevantIds = validCoordinates
                .Select(xc => { return xc.ParameterLabel; })
                .ToList();

            // ToDictionary throws if two loaded parameters share a label, since they would map to
            // the same key.
            return GetAllParameters()
                .Where(i => { return relevantIds.Contains(i.Label); })
                .ToList()
                .ToDictionary(instance => { return (ElementCoordinates)new ParameterCoordinates(Device.Coordinates, instance.Label); });
        }

        /// <summary>
        /// Called by each device instance when there is a need to re-fetch all of its parameters (AFTER a parameter group has been read).
        /// </summary>
        /// <param name="group">Name of the parameter group</param>
        /// <returns>Parameters of the device paired with their group</returns>
        public List<DeviceParameterAbstractInstance> GetParametersOfGroup(string group)
        {
            var fetchedParameters = new SortedList<int, IDaParameter>();
            // A null result from the handler is treated as an empty group. Duplicate ids from the
            // handler would make Add throw.
            foreach (var p in DataAcquisition.GetParameters(group) ?? new List<IDaParameter>())
            {
                fetchedParameters.Add((int)p.Id, p);
            }

            //retrieving parameter values and filling this device object.
            foreach (var p in fetchedParameters)
            {
                int parInd = p.Key;

                // Existing instances are reused so the same id always maps to the same object,
                // keeping read and write state across group lookups.
                if (!LoadedParametersList.ContainsKey(parInd))
                {
                    LoadedParametersList.Add(parInd, DeviceParameterAbstractInstance.Create(this, p.Value));
                }
            }

            // Returned in ascending id order, as the sorted list orders its keys.
            return [.. fetchedParameters.Select(p => { return LoadedParametersList[p.Key]; })];
        }

        /// <summary>
        /// Returns the parameter instances given their labels.
        /// </summary>
        public List<DeviceParameterAbstractInstance> GetParametersWithLabels(IEnumerable<string> labels)
        {
            List<DeviceParameterAbstractInstance> returnValue = [];

            var allParameters = AllParameters;
            foreach (var label in labels.ToList())
            {
                var labelClosure = label;
                var foundParameters = allParameters.FindAll(p => { return StringHelper.EqualsInvariant(p.Label, labelClosure); }).ToList();
                // Stops at the first label that is not found, so later labels are skipped and the
                // result can be shorter than the input without saying which ones failed.
                if (foundParameters.Count == 0)
                {
                    break;
                }
                // Several case-insensitive matches are narrowed to exact-case ones, which may
                // leave zero or several.
                if (foundParameters.Count >= 2)
                {
                    foundParameters = foundParameters.Where(p => p.Label.Equals(labelClosure, StringComparison.InvariantCulture)).ToList();
                }
                returnValue.AddRange(foundParameters);
            }

            return returnValue;
        }

        public List<DeviceParameterAbstractInstance> Read(List<DeviceParameterAbstractInstance> parameters)
        {
            // Serialises reads and writes on this session; the local waiter would otherwise be
            // signalled by another caller's read.
            lock (_sync)
            {
                int num = parameters.Count;
                var finished = new AutoResetEvent(false);
                EventHandler<Dalvato.Go.DataAcquisition.Common.Interfaces.ParametersReadingEventArgs> onReadingTerminated = (a, b) => finished.Set();

                DataAcquisition.ReadingTerminated += onReadingTerminated;

                if (StartRead(parameters))
                {
                    // Timeout grows with the batch: 5 parameters wait up to 10 seconds. The wait
                    // result is ignored, so timed-out parameters go through post-processing
                    // without a new value.
                    finished.WaitOne(num * 2000);
                }

                DataAcquisition.ReadingTerminated -= onReadingTerminated;

                foreach (var p in parameters)
                {
                    p.PostReadProcessing();
                }

                return ReadParameters;
            }
        }

        public bool StartRead(List<DeviceParameterAbstractInstance> parameters)
        {
            if (Device.AreOperationsUnsafe)
            {
                Tracer.Trace(TraceLevel.Warning, "Can't read parameters from device " + Device.LongName + ": it is not ready.");
                return false;
            }

            // When cleaning is on, every loaded parameter loses its last read and pending write
            // value, not only the ones being read.
            if (CleanAfterReadWrite)
            {
                foreach (var p in LoadedParametersList)
                {
                    p.Value.CleanLastReadValue();
                    p.Value.CleanValueToWrite();
                }
            }

            foreach (var p in parameters)
            {
                p.ReadingStarted();
            }
            // The device addresses parameters by an unsigned index; Convert throws on negative or
            // too large indices.
            DataAcquisition.StartValuesAcquisition(parameters.ConvertAll(p => Convert.ToUInt32(p.Index)), true);

            return true;
        }
        #endregion

        #region Write Methods

        public bool StartWrite(Dictionary<DeviceParameterAbstractInstance, object> parameterValues, Func<DeviceParameterAbstractInstance, bool> subsetFilter = null)
        {
            if (Device.AreOperationsUnsafe)
            {
                Tracer.Trace(TraceLevel.Warning, "Can't write parameters from device " + Device.LongName + ": it is not ready.");
                return false;
            }

            var valuesDictionary = new Dictionary<uint, IDataValue>(parameterValues.Count);

            var fullSetOfParameters = parameterValues.Keys.Where(p => {
                // Parameters missing either limit value are always pre-read, because their limits
                // may depend on other parameters; the filter adds others to the set.
                return !p.AbstractHigherLimitValue.HasValue || !p.AbstractLowerLimitValue.HasValue || (subsetFilter?.Invoke(p) ?? false);
            });
            // With pre-read enabled, every parameter allowed by the filter is read, or all of them
            // when there is no filter.
            var readBeforeParameters = DoReadBeforeWriting
                ? parameterValues.Keys.Where(p => { return subsetFilter?.Invoke(p) ?? true; })
                : fullSetOfParameters;

            Read([.. readBeforeParameters]);

            foreach (var p in parameterValues)
            {
                if (subsetFilter != null && !subsetFilter(p.Key))
                {
                    continue;
                }

                // With pre-read on, a value already equal to the device's is marked successful
                // without being sent. Algorithm parameters are always sent.
                if (DoReadBeforeWriting && p.Key.AbstractLastReadValue.HasValue && p.Key is not AlgorithmParameter && Equals(p.Key.AbstractLastReadValue.AsObject, p.Value))
                {
                    p.Key.SetSuccessfulWrite();
                }
                else
                {
                    p.Key.AbstractValueToWrite.AsObject = p.Value;
                    // Pre-processing may replace the value to send; null means keep the caller's
                    // value.
                    var value = p.Key.PreWriteProcessing() ?? p.Value;

                    p.Key.WritingStarted(value);
                    // WritingStarted can reject the value locally, for instance on a limit check;
                    // only those still marked successful are queued.
                    if (p.Key.LastWriteResult == ParameterWritingResult.Successful)
                    {
                        var dataValue = p.Key.DataAcquisition.GetEmptyDataValue();
                        ((IWritableDataValue)dataValue).SetValue(value);

                        valuesDictionary.Add(Convert.ToUInt32(p.Key.Index), dataValue);
                    }
                }
            }

            // Called even when nothing was queued.
            DataAcquisition.StartValuesWriting(valuesDictionary);

            return true;
        }

        /// <summary>
        /// Write the specified parameter to the specified value.
        /// After this method call, a WRITE TERMINATED event will be raised.
        /// </summary>
        public void Write(DeviceParameterAbstractInstance parameter, object value)
        {
            Write(new Dictionary<DeviceParameterAbstractInstance, object> { { parameter, value } }, false);
        }

        /// <summary>
        /// Write the specified parameter to the specified value.
        /// After this method call, a WRITE TERMINATED event will be raised.
        /// </summary>
        public void Write(Dictionary<DeviceParameterAbstractInstance, object> parameterValues, bool verify = false)
        {
            lock (_sync)
            {
                // Mark the ones that are to be re-read, i.e. that can have a change because of their label.
                var retry = WriteBatch(parameterValues);

                // Rudimentary retrying system. For each parameter, if it can be tried again (or that it returned OutOfLimits), just do it (and only it) again.
                // Without any other check, the while loop ends after three attempts.
                for (int tries = 3; retry.Count > 0 && tries > 0; tries--)
                {
                    System.Threading.Thread.Sleep(1000);
                    var prevRetry = retry;
                    retry = WriteBatch(parameterValues, prevRetry.Contains);
                }

                if (verify)
                {
                    // Gives the device time to apply the values before reading them back.
                    Thread.Sleep(GenericSettings.DeviceParameterWriteReadSleepTime);

                    Read([.. parameterValues.Keys]);

                    // If the two values don't match, we probably have a transmission error.
                    foreach (var writtenValue in parameterValues)
                    {
                        // Compares with object equality, so a read value of a different type than
                        // the written one counts as a mismatch.
                        if (!Equals(writtenValue.Key.AbstractLastReadValue.AsObject, writtenValue.Value))
                        {
                            writtenValue.Key.SetVerificationError();
                        }
                    }
                }
            }

            // Raised outside the lock and after retries and verification, once per Write call.
            OnWritingTerminated();
        }

        #endregion

        #region Event handlers

        private void DataAcquisitionOnReadingTerminated(object sender, Dalvato.Go.DataAcquisition.Common.Interfaces.ParametersReadingEventArgs e)
        {
            foreach (var kvp in e.RetrievedParametersValues)
            {
                var paramIndex = Convert.ToInt32(kvp.Key);

                if (LoadedParametersList.ContainsKey(paramIndex))
                {
                    var instance = LoadedParametersList[paramIndex];

                    if (instance != null)
                    {
                        switch (instance.ValueType)
                        {
                            case DataValueType.String:
                                instance.ReadingTerminated(((IReadableDataValue)kvp.Value).GetValue<string>());
                                break;
                            case DataValueType.Numeric:
                                instance.ReadingTerminated(((IReadableDataValue)kvp.Value).GetValue<decimal>());
                                break;
                            case DataValueType.Boolean:
                                instance.ReadingTerminated(((IReadableDataValue)kvp.Value).GetValue<bool>());
                                break;
                            case DataValueType.Time:
                                instance.ReadingTerminated(((IReadableDataValue)kvp.Value).GetValue<DateTime>());
                                break;
                            default:
                                // A value type with no conversion here aborts handling of the
                                // whole event, leaving later values unprocessed.
                                throw new ArgumentOutOfRangeException("ValueType");
                        }
                    }
                }
            }

            // Raised for every read result, including reads started by other callers.
            OnReadingTerminated();
        }

        private void DataAcquisitionOnWritingTerminated(object sender, ParametersWritingEventArgs e)
        {
            foreach (var kvp in e.WritingOperationsStatus)
            {
                var paramIndex = Convert.ToInt32(kvp.Key);

                if (LoadedParametersList.ContainsKey(paramIndex))
                {
                    var instance = LoadedParametersList[paramIndex];

                    if (instance != null)
                    {
                        instance.WritingTerminated(kvp.Value);

                        // Only the pending value is cleared here; the write result on the instance
                        // remains.
                        if (CleanAfterReadWrite)
                        {
                            instance.CleanValueToWrite();
                        }
                    }
                }
            }
        }

        #endregion

        #region Event

        public event SignalEventHandler ReadingTerminated;

        private void OnReadingTerminated()
        {
            ReadingTerminated?.Invoke();
        }

        public event SignalEventHandler WritingTerminated;

        private void OnWritingTerminated()
        {
            WritingTerminated?.Invoke();
        }

        #endregion
        #region Private Utility functions

        /// <summary>
        /// Returns the hashset of parameters that returned <c>OutOfLimits</c> and that can still be retried (IoT case)
        /// </summary>
        private HashSet<DeviceParameterAbstractInstance> WriteBatch(Dictionary<DeviceParameterAbstractInstance, object> parameterValues, Func<DeviceParameterAbstractInstance, bool> retryFilter = null)
        {
            var finished = new AutoResetEvent(false);
            EventHandler<ParametersWritingEventArgs> onWritingTerminated = (a, b) => finished.Set();

            // Set up a listener and then wait until there is a signal that we're done, to return the updated results.
            DataAcquisition.WritingTerminated += onWritingTerminated;

            bool RetryingHasAChance(DeviceParameterAbstractInstance p)
            {
                // Only limit failures on parameters whose limits come from other labelled
                // parameters are retried, since a later write of those may change the limits.
                return p.LastWriteResult == ParameterWritingResult.OutOfLimits &&
                    (!string.IsNullOrEmpty(p.HigherLimitLabel) || !string.IsNullOrEmpty(p.LowerLimitLabel));
            }

            // When the device is not ready nothing is written and nothing is retried.
            if (!StartWrite(parameterValues, retryFilter))
            {
                DataAcquisition.WritingTerminated -= onWritingTerminated;
                return [];
            }

            // Wait for the write operation event for several seconds before overriding.
            var totalWaitValue = GenericSettings.DeviceParameterActionMaximumTimeout;

            // On timeout the parameters the device has not answered for are marked failed; setting
            // the event has no further effect.
            if (!finished.WaitOne(totalWaitValue, false))
            {
                finished.Set();
                foreach (var p in parameterValues.Keys.Where(k => k.State == DeviceParameterInstanceState.Writing))
                {
                    p.WritingTerminated(false);
                }
            }

            DataAcquisition.WritingTerminated -= onWritingTerminated;

            var retry = new HashSet<DeviceParameterAbstractInstance>();
            foreach (var p in parameterValues.Keys.Where(RetryingHasAChance))
            {
                retry.Add(p);
            }

            return retry;
        }

        #endregion
    }
}
