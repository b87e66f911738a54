using System;

namespace Dalvato.Go.Presentation.Web.Data
{
    using Constants;
    using Constants.Enums;

    /// <summary>
    /// Identifies an historical data page display
    /// </summary>
    public sealed class HistoricalDataSession
    {
        public const String QueryAction = "action";
        public const String QueryDeviceCoordinates = "device";
        public const string QueryDeviceGroup = "group";
        public const String QueryLabel = "label";
        public const String QueryType = "type";

        /// <summary>
        /// Shared by every session in the process; ids follow creation order.
        /// </summary>
        private static Int32 instanceCount;
        private string _historicalDataRequestUniqueSessionId;

        /// <summary>
        /// Instantiate a new session without mode, meaning the mode has to be set right after.
        /// </summary>
        public HistoricalDataSession()
        {
            this.Id = instanceCount++;
        }

        /// <summary>
        /// Instantiate an historical display session
        /// </summary>
        /// <param name="mode"></param>
        public HistoricalDataSession(HistoricalDataDisplayMode mode) : this()
        {
            this.Mode = mode;
            // this() has already taken an Id, so this constructor advances the counter twice: with
            // the counter at 4, Id is 5 and the counter ends at 6.
            this.Id = instanceCount++;
        }
        public const String ResourceLabelNone = "None";
        public const String ResourceLabelEnergy = "Energy";

        /// <summary>
        /// Created on first read and fixed for the life of the instance; ToString also triggers the
        /// creation.
        /// </summary>
        public String HistoricalDataRequestUniqueSessionId =>
            this._historicalDataRequestUniqueSessionId ??
            (this._historicalDataRequestUniqueSessionId = Guid.NewGuid().ToString());

        public Int32 Id { get; }

        /// <summary>
        /// Gets or sets the mode of the session, either chart view or table view.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public HistoricalDataDisplayMode Mode { get; set; }

        public String StepTranslation(String cultureCode, String resourceLabelTranslated)
        {
            var translatedText = this.Mode == HistoricalDataDisplayMode.Chart
                                   ? DictionaryConstants.HISTORICAL_CHART[cultureCode]
                                   : DictionaryConstants.HISTORICAL_TABLE[cultureCode];

            // The label is added only when non-empty, e.g. "<title> (Energy)".
            if (!String.IsNullOrEmpty(resourceLabelTranslated))
            {
                translatedText += " (" + resourceLabelTranslated + ")";
            }

            // Gives "" only when the dictionary entry is null and no label is added; with a label,
            // a null entry gives " (label)".
            return translatedText ?? "";
        }


        /// <summary>
        /// For example "3 (Chart) " followed by the session GUID.
        /// </summary>
        public override String ToString() => String.Format("{0} ({1}) {2}", this.Id, this.Mode, this.HistoricalDataRequestUniqueSessionId);
    }
}
