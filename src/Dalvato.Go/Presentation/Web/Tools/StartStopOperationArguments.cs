/*
 * Bundles what the StartStop page's static acquisition methods need into one argument: Controls
 * holds the page and the controls they write, and Variables holds the backend state they read.
 */
using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class StartStopOperationPageControlsArguments
    {
        /// <summary>
        /// The page provides the translation, culture, posting and error redirect that the static
        /// methods use.
        /// </summary>
        public WebPage Page { get; set; }

        public System.Web.UI.HtmlControls.HtmlGenericControl Container { get; set; }

        public System.Web.UI.WebControls.Label TitleLabel { get; set; }

        public System.Web.UI.WebControls.Button Button { get; set; }

        public System.Web.UI.WebControls.Label StatusLabel { get; set; }

        public System.Web.UI.WebControls.Literal StatusTextLiteral { get; set; }

        public System.Web.UI.WebControls.Label WhenStoppedRestartAtTimeLabel { get; set; }

        public System.Web.UI.WebControls.Label WhenStartedRestartAfterLabel { get; set; }

        public System.Web.UI.WebControls.TextBox WhenStartedMinutesTextBox { get; set; }

        public System.Web.UI.WebControls.Label WhenStartedMinutesLabel { get; set; }
    }

    public class StartStopOperationVariablesArguments
    {
        public DataAcquisitionStatus DataAcquisitionStatus { get; set; }

        public bool AllowStopAcquisitions { get; set; }

        public DateTime? AutomaticRestartAtTime { get; set; }

        /// <summary>
        /// Shown in the minutes box as a number formatted for the page culture, and read back as an
        /// integer by ReadMinutes.
        /// </summary>
        public double RestartAfterMinutes { get; set; }
    }

    public class StartStopOperationArguments
    {
        public StartStopOperationPageControlsArguments Controls { get; set; }

        public StartStopOperationVariablesArguments Variables { get; set; }
    }
}
