namespace Dalvato.Go.Business.ScheduledActions.Actions
{
    using Network;
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Filters.Adaptive;

    /// <summary>
    /// Retry policy.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class RetryPolicy
    {
        public RetryPolicy()
        {
            // ISO 8601 zero duration. Both values are stored as XML duration strings and parsed on
            // every read, so a malformed string throws from the getters.
            ActionDurationAsString = "PT0S";
            TimeoutAsString = "PT0S";
        }

        /// <summary>
        /// Gets or sets the duration of a single tentative. (TimeSpan)
        /// </summary>
        [XmlIgnore]
        public TimeSpan ActionDuration
        {
            get { return XmlConvert.ToTimeSpan(ActionDurationAsString); }
            set { ActionDurationAsString = XmlConvert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the duration of a single tentative. (String)
        /// </summary>
        [XmlAttribute("actionDuration")]
        public string ActionDurationAsString { get; set; }

        /// <summary>
        /// Gets or sets the timeout (TimeSpan)
        /// </summary>
        [XmlIgnore]
        public TimeSpan Timeout
        {
            get { return XmlConvert.ToTimeSpan(TimeoutAsString); }
            set { TimeoutAsString = XmlConvert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the timeout (String).
        /// </summary>
        [XmlAttribute("timeout")]
        public string TimeoutAsString { get; set; }
    }

    /// <summary>
    /// Base class for scheduled actions.
    /// </summary>
    public class ScheduledAction
    {
        private RetryPolicy _retry;

        private bool _actionDisabled;

        #region The ScheduledAction type name

        [XmlIgnore]
        public virtual string ActionTypeName => GetType().Name;

        #endregion

        #region The action name, a friendly label

        [XmlAttribute("actionName")]
        public string ActionName { get; set; }

        #endregion

        #region Is this job disabled

        [XmlIgnore]
        public bool ActionDisabled
        {
            // An action also reads as disabled while its schedule overflows the limits. Only the
            // stored flag is written back when the configuration is saved.
            get => _actionDisabled || Schedule?.PeriodicityOverflowsGenericSettingsThresholds == true;
            set => _actionDisabled = value;
        }

        /// <summary>
        /// Gets or sets the stored disabled flag (serialized form).
        /// </summary>
        [XmlAttribute("actionDisabled")]
        public bool ActionDisabledAsStored
        {
            get => _actionDisabled;
            set => _actionDisabled = value;
        }

        #endregion

        #region Retry policy wrapper

        [XmlElement("retry")]
        public RetryPolicy Retry
        {
            // Created on first read, so Retry is never null unless it was set to null. After that
            // first read it is also serialized.
            get { return _retry ?? (_retry = new RetryPolicy()); }
            set { _retry = value; }
        }
        #endregion

        #region Configuration schedule

        [XmlElement("schedule")]
        public ConfigurationSchedule Schedule { get; set; }

        #endregion

        #region A runtime ID assigned to the action in memory

        /// <summary>
        /// Gets or sets a runtime identifier of the action
        /// while it is held in memory.
        /// </summary>
        [XmlIgnore]
        public int Id { get; set; }
        #endregion

        #region Disabled because too many tasks are active

        [XmlIgnore]
        public bool TaskOfThisActionDisabledBecauseTooManyActive { get; set; }

        #endregion

        #region Project(Site) specialization

        /// <summary>
        /// The base action applies to no site projection and returns null.
        /// </summary>
        public virtual SiteProjection Project(IGeneralHierarchy hierarchy) => null;

        #endregion
    }

    public class ScheduledActionWithFilter : ScheduledAction
    {
        [XmlElement("filter")]
        public AdaptiveFilter Filter { get; set; }

        /// <summary>
        /// Filter must be set. With no filter element in the XML, this call fails.
        /// </summary>
        public override SiteProjection Project(IGeneralHierarchy hierarchy) => Filter.EvaluateOn(hierarchy, null);
    }

    /// <summary>
    /// Folder a data export is written to.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class DataExportFolder
    {
        /// <summary>
        /// The full path where to export the data to.
        /// </summary>
        [XmlAttribute("path")]
        public string Path { get; set; }
    }

    /// <summary>
    /// Email recipients of a data export.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class DataExportEmailRecipients
    {
        /// <summary>
        /// The recipient list.
        /// </summary>
        [XmlAttribute("addresses")]
        public string Addresses { get; set; }
    }
}
