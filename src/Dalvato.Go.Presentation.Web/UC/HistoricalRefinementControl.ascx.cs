/*
 * Lets the user choose a refinement span as a whole multiple of a base span, and raises Changed
 * with that multiple. Setting either span property refreshes the labels, and SetLabels also resets
 * the multiplier box and the hour and minute readouts, but only on the first request. A startup
 * script, built per control ID, recomputes hours and minutes in the browser as the user types,
 * reading the base minutes from a hidden label. Clicking the set link parses the multiplier on the
 * server, stores the new current span, refreshes the readouts and notifies subscribers.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Represents a historical refinement control.
    /// </summary>
    public class HistoricalRefinementControl : WebUserControl
    {
        #region Private fields

        /// <summary>
        /// Every {0} becomes the control ID, so the element lookups and function names are unique
        /// to each instance. Each keyup clears any pending ticket and schedules UpdateLabel after
        /// 1000 ms, so only the last key in a burst recomputes. UpdateLabel falls back to 1,
        /// multiplies by the hidden base minutes and splits the result: base 15 with multiplier 5
        /// gives 75, shown as 1 hour 15 minutes.
        /// </summary>
        private const string ScriptFormat = "<script language='javascript'>\r\nwindow.addEvent('domready',\r\n    function()\r\n    {\r\n        var textBox = $('{0}$refinementMultiplier');\r\n        if(textBox == null) return;\r\n\r\n        textBox.addEvent('keyup', this.{0}DelayedUpdateLabel.pass(1000, this));\r\n    }\r\n)\r\n\r\nfunction {0}DelayedUpdateLabel(delay) {\r\n    timedelay = delay || 0;\r\n\r\n    // mootools code\r\n    if($chk(this.redraw_ticket)) { $clear(this.redraw_ticket) };\r\n    this.redraw_ticket = this.{0}UpdateLabel.delay(timedelay,this);\r\n}\r\n\r\nfunction {0}UpdateLabel()\r\n{\r\n    var textBox = $('{0}$refinementMultiplier');\r\n    if(textBox == null) return;\r\n\r\n    var text = textBox.value;\r\n    var multiplier = parseInt(text);\r\n    if(isNaN(multiplier) || multiplier &lt; 1) multiplier = 1;\r\n    var baseMinutes = parseInt($('{0}$hiddenRefinementBase').get('text'));\r\n\r\n    var totalMinutes = baseMinutes*multiplier;\r\n\r\n    var hours = Math.floor(totalMinutes/60);\r\n    var minutes = totalMinutes%60;\r\n\r\n    $('{0}$refinementSpanHours').set('html', hours);\r\n    $('{0}$refinementSpanMinutes').set('html', minutes);\r\n\r\n    $('{0}$refinementMultiplier').value = multiplier;\r\n}\r\n</script>";

        private TimeSpan _baseRefinementSpan;
        private TimeSpan _currentRefinementSpan;

        #endregion

        #region Controls

        protected Label labelRefinementMultiplier;
        protected Label hiddenRefinementBase;
        protected TextBox refinementMultiplier;
        protected Label labelRefinementSpanHours;
        protected Label refinementSpanHours;
        protected Label labelRefinementSpanMinutes;
        protected Label refinementSpanMinutes;
        protected LinkButton setRefinement;

        #endregion

        #region Public properties

        public TimeSpan BaseRefinementSpan
        {
            get { return _baseRefinementSpan; }
            set
            {
                _baseRefinementSpan = value;
                SetLabels();
            }
        }

        public TimeSpan CurrentRefinementSpan
        {
            get { return _currentRefinementSpan; }
            set
            {
                _currentRefinementSpan = value;
                SetLabels();
            }
        }

        #endregion

        #region Public events

        public event EventHandler<EventArgs<int>> Changed;

        #endregion

        #region Page event handlers

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            // Replace is used instead of string.Format because the script's own braces would be
            // read as format items. The key ID + "Script" registers each instance's script
            // separately.
            string script = ScriptFormat.Replace("{0}", ID);
            Page.RegisterStartupScript(ID + "Script", script);

            SetLabels();
        }

        protected override void SetImages()
        {
        }

        #endregion

        #region Protected methods

        protected override void SetLabels()
        {
            // The client script parses this text as the base minute count.
            hiddenRefinementBase.Text = BaseRefinementSpan.TotalMinutes.ToString();

            labelRefinementMultiplier.Text = Translation.TimeSpan(CultureInfo, BaseRefinementSpan, TimeSpanFormat.Compact) + " x";

            labelRefinementSpanHours.Text = DictionaryConstants.HOURS[CultureInfo].ToLower();
            labelRefinementSpanMinutes.Text = DictionaryConstants.MINUTES[CultureInfo].ToLower();

            setRefinement.Text = DictionaryConstants.SET_VALUE[CultureInfo];

            // On postbacks the multiplier box keeps the posted text, so the readouts are reset
            // from CurrentRefinementSpan only on the first request.
            if (!IsPostBack)
            {
                UpdateRatio();
            }
        }

        protected void setRefinement_Click(object sender, EventArgs e)
        {
            int multiplier = refinementMultiplier.Text.TryParse(1, System.Globalization.CultureInfo.InvariantCulture);
            // The multiplier comes from the TryParse extension, called with 1 and the invariant
            // culture; the same integer scales the base span and is passed to Changed subscribers.
            CurrentRefinementSpan = BaseRefinementSpan.Multiply(multiplier);

            // The CurrentRefinementSpan setter calls SetLabels, but during this postback SetLabels
            // skips UpdateRatio, so it is called here to show the new values.
            UpdateRatio();

            if (Changed != null) Changed(this, new EventArgs<int>(multiplier));
        }

        #endregion

        #region Private methods

        private void UpdateRatio()
        {
            // Integer division of ticks gives the multiple, or 1 when the base is zero. A base of
            // 15 min and a current span of 90 min give 6; hours is floor(1.5) = 1 and minutes is
            // the Minutes component, 30.
            int multiplier = BaseRefinementSpan.Ticks != 0 ? Convert.ToInt32(CurrentRefinementSpan.Ticks / BaseRefinementSpan.Ticks) : 1;
            refinementMultiplier.Text = multiplier.ToString();
            refinementSpanHours.Text = Convert.ToInt32(Math.Floor(CurrentRefinementSpan.TotalHours)).ToString();
            refinementSpanMinutes.Text = CurrentRefinementSpan.Minutes.ToString();
        }

        #endregion
    }
}
