/*
 * Applies a configuration change request to an editable site hierarchy and records the outcome as
 * XML attributes. The hierarchy is opened through beginEdit, and each action's filter is run on it
 * to pick resources. The action's change is applied to each of them and counted as trivial, when
 * an existing value is altered, or heavy, when online state flips or a threshold is added or
 * removed. Only when something was counted is the hierarchy handed to endEdit for saving; if that
 * save throws, the counters are zeroed and Result becomes Error.
 */
using System;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Trace;
using ConfigurationChangeRequestType = Dalvato.Go.Business.Services.Configuration.ConfigurationChangeRequest.ChangeType;


namespace Dalvato.Go.Business.Services.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot("configurationChangeResponse", Namespace = "", IsNullable = false)]
    public sealed class ConfigurationChangeResponse
    {
        /// <summary>
        /// Error has the value 0, so an instance that never ran DoChange reports Error.
        /// </summary>
        public enum OverallResult
        {
            [System.Xml.Serialization.XmlEnum("error")] Error = 0,
            [System.Xml.Serialization.XmlEnum("nothingChanged")] NothingChanged = 1,
            [System.Xml.Serialization.XmlEnum("succeeded")] Succeeded = 2
        }

        /// <summary>
        /// This parameterless constructor serves XmlSerializer; its editing delegates fall back to
        /// the defaults below.
        /// </summary>
        public ConfigurationChangeResponse() {}
        public ConfigurationChangeResponse(Func<IGeneralHierarchy> beginEdit, Action<IGeneralHierarchy> endEdit)
        {
            SiteEditingBegin = beginEdit;
            SiteEditingEnd = endEdit;
        }

        /// <summary>
        /// Builds and runs in one call; only the counters and Result are serialized, since the
        /// delegates are private.
        /// </summary>
        public static ConfigurationChangeResponse ExecuteAndCompute(Func<IGeneralHierarchy> beginEdit, Action<IGeneralHierarchy> endEdit,
                                                                    ConfigurationChangeRequest request)
        {
            var instance = new ConfigurationChangeResponse(beginEdit, endEdit);
            instance.DoChange(request);
            return instance;
        }

        [System.Xml.Serialization.XmlAttribute("heavyChanges")]
        public int HeavyChanges { get; set; }

        [System.Xml.Serialization.XmlAttribute("newConfiguration")]
        public bool NewConfiguration { get { return (HeavyChanges > 0); } set { } }

        [System.Xml.Serialization.XmlAttribute("result")]
        public OverallResult Result { get; set; }

        [System.Xml.Serialization.XmlAttribute("trivialChanges")]
        public int TrivialChanges { get; set; }

        private void DoChange(ConfigurationChangeRequest request)
        {
            // Counters and Result are reset first, so a null hierarchy from beginEdit leaves
            // NothingChanged with zero counts.
            TrivialChanges = 0;
            HeavyChanges = 0;
            Result = OverallResult.NothingChanged;

            var hierarchy = SiteEditingBegin();
            if (hierarchy==null)
                return;

            foreach (var action in request.ActionSet.Actions)
            {
                // Each action picks its resources by evaluating its filter on the hierarchy being
                // edited; when the filter finds nothing the switch is never reached, so even an
                // unknown change type passes unnoticed.
                var results = action.Filter.EvaluateOn(hierarchy, null);
                foreach (var resourceCoordinate in results.ResourceCoordinates)
                {
                    var change = action.Change;
                    var resource = hierarchy.LogicalSpace[resourceCoordinate];
                    switch (change)
                    {
                        case ConfigurationChangeRequestType.ResourceOnline:
                        {
                            object o;
                            // The value is parsed as a boolean in the filter's culture; text that
                            // fails to parse or yields a non-Boolean is ignored and counts
                            // nothing.
                            var valueParsed = Dalvato.Go.Business.Presentation.Presentation.Facade.DataValueParser(action.Value, DataValueType.Bool, action.Filter.CultureInfo, out o);
                            if (valueParsed && (o is Boolean))
                            {
                                var value = (Boolean)o;
                                // Setting the same state again counts nothing; a real flip counts
                                // as heavy.
                                if (value != resource.IsOnline)
                                {
                                    resource.IsOnline = value;
                                    HeavyChanges++;
                                }
                            }
                            break;
                        }
                        case ConfigurationChangeRequestType.HighThresholdAlarm:
                        {
                            // Thresholds apply only to these two resource types; any other
                            // resource is skipped.
                            if ((resource.ResourceType == ResourceType.AnalogicGrandeur) ||
                                (resource.ResourceType == ResourceType.DigitalGrandeur))
                            {
                                // A null or empty value removes the threshold, which counts as
                                // heavy, but only if one was set.
                                if (String.IsNullOrEmpty(action.Value))
                                {
                                    if (resource.ThresholdHigh.HasValue)
                                    {
                                        resource.ThresholdHigh = null;
                                        HeavyChanges++;
                                    }
                                }
                                else
                                {
                                    object o;
                                    var valueParsed = Dalvato.Go.Business.Presentation.Presentation.Facade.DataValueParser(action.Value, DataValueType.Real,
                                                                             action.Filter.CultureInfo, out o);
                                    if (valueParsed && (o is decimal))
                                    {
                                        var value = (decimal)o;
                                        // A decimal compared with a null threshold is unequal, so
                                        // setting a first threshold always counts. For example, no
                                        // threshold to 10 is heavy, 10 to 12 is trivial and 12 to
                                        // 12 counts nothing.
                                        if (value != resource.ThresholdHigh)
                                        {
                                            if (resource.ThresholdHigh.HasValue)
                                                TrivialChanges++;
                                            else
                                                HeavyChanges++;
                                            resource.ThresholdHigh = value;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        case ConfigurationChangeRequestType.LowThresholdAlarm:
                        {
                            // The low threshold follows the same rules as the high one: the same
                            // two resource types, empty text to remove it, and heavy versus
                            // trivial by whether a value existed.
                            if ((resource.ResourceType == ResourceType.AnalogicGrandeur) ||
                                (resource.ResourceType == ResourceType.DigitalGrandeur))
                            {
                                if (String.IsNullOrEmpty(action.Value))
                                {
                                    if (resource.ThresholdLow.HasValue)
                                    {
                                        resource.ThresholdLow = null;
                                        HeavyChanges++;
                                    }
                                }
                                else
                                {
                                    object o;
                                    var valueParsed = Dalvato.Go.Business.Presentation.Presentation.Facade.DataValueParser(action.Value, DataValueType.Real,
                                                                             action.Filter.CultureInfo, out o);
                                    if (valueParsed && (o is decimal))
                                    {
                                        var value = (decimal)o;
                                        if (value != resource.ThresholdLow)
                                        {
                                            if (resource.ThresholdLow.HasValue)
                                                TrivialChanges++;
                                            else
                                                HeavyChanges++;
                                            resource.ThresholdLow = value;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        case ConfigurationChangeRequestType.AlarmDelay:
                        {
                            // Only alarm resources take a delay.
                            if (resource.IsAlarm)
                            {
                                object o;
                                var valueParsed = Dalvato.Go.Business.Presentation.Presentation.Facade.DataValueParser(action.Value, DataValueType.Real,
                                                                         action.Filter.CultureInfo,
                                                                         out o);
                                if (valueParsed && (o is decimal))
                                {
                                    var value = (decimal)o;
                                    // Delays under one minute, including zero and negative values,
                                    // are ignored.
                                    if(value >= 1)
                                    {
                                        // A missing delay reads as 0 minutes; Convert.ToInt32
                                        // rounds TotalMinutes to the nearest integer with ties to
                                        // even, so 90 seconds reads as 2.
                                        int GetAlarmDelayInMinutes( TimeSpan? l )
                                        {
                                            if ( l == null )
                                            {
                                                return 0;
                                            }
                                            else
                                            {
                                                return Convert.ToInt32( l.Value.TotalMinutes );
                                            }
                                        }
                                        // The int cast truncates the requested value, so 2.9 means
                                        // 2 minutes; it is applied and counted as trivial only
                                        // when it differs from the current rounded delay.
                                        if ( (int)value != GetAlarmDelayInMinutes( resource.ComputedAlarmDelay ) )
                                        {
                                            resource.ComputedAlarmDelay = TimeSpan.FromMinutes( (int)value );
                                            TrivialChanges++;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        default:
                        {
                            // An unknown change type ends DoChange here: endEdit is not called,
                            // Result stays NothingChanged, and counts already made stay in the
                            // response.
                            Tracer.Trace(TraceLevel.Warn.Scope(TraceScopes.Services),
                                         typeof(ConfigurationChangeResponse), "DoChange", new object[] { request },
                                         string.Format("Unrecognized change type: {0}", action.Change));
                            return;
                        }
                    }
                }
            }

            // Saving is skipped when nothing was counted, which keeps NothingChanged.
            if ((HeavyChanges > 0) || (TrivialChanges > 0))
            {
                try
                {
                    // Succeeded is set only when the save returns without throwing.
                    SiteEditingEnd(hierarchy);
                    Result = OverallResult.Succeeded;
                }
                catch ( Exception ex )
                {
                    Tracer.Trace(TraceLevel.Warn.Scope(TraceScopes.Services),
                                 typeof(ConfigurationChangeResponse), "DoChange", new object[] { request },
                                 "Error while saving the new site configuration.", ex );
                    // After a failed save the counters are zeroed, so the response reports no
                    // changes alongside Error.
                    TrivialChanges = 0;
                    HeavyChanges = 0;
                    Result = OverallResult.Error;
                }
            }
        }

        private Func<IGeneralHierarchy> _siteEditingBegin;

        //REFACTORING TEST-ENABLED: default handling
        private Func<IGeneralHierarchy> SiteEditingBegin
        {
            // The default begin delegate returns null, so an instance built without delegates
            // makes DoChange stop before any action.
            get { return _siteEditingBegin ?? (_siteEditingBegin = () => null); }
            set { _siteEditingBegin = value; }
        }

        private Action<IGeneralHierarchy> _siteEditingEnd;

        //REFACTORING TEST-ENABLED: default handling
        private Action<IGeneralHierarchy> SiteEditingEnd
        {
            // The default end delegate does nothing, so a save through it always counts as
            // successful.
            get { return _siteEditingEnd ?? (_siteEditingEnd = (site) => {}); }
            set { _siteEditingEnd = value; }
        }
    }
}
