namespace Dalvato.Go.Presentation.Web.Alarms
{
    using System;
    using System.Linq;
    using System.Web.UI.WebControls;

    using Dalvato.Go.Business.Profiles;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.Helpers;
    using Dalvato.Go.Presentation.Web.UC;

    /// <summary>
    /// First step of the alarm history: the time interval (a quick one or from/to dates) and whether
    /// suppressed alarms are shown too. Next keeps the choice as the session's alarm profile, which
    /// AlarmHistory03 lists. Its controls are those of the page's markup (045's control tree).
    /// </summary>
    public class AlarmHistory01 : WebPage
    {
        protected PageTitle PageTitle1;
        protected ToolBar toolBar;
        protected Literal jsDateTimePickerDictionaries;
        protected Literal jsDateTimePickerFromDate;
        protected Literal jsDateTimePickerToDate;
        protected Label labelTimeIntervals;
        protected RadioButton radioButtonQuick;
        protected Label labelRadioButtonQuick;
        protected DropDownList dropDownListIntervalTypes;
        protected RadioButton radioButtonCustom;
        protected Label labelRadioButtonCustom;
        protected Label labelDateTimeFrom;
        protected TextBox textBoxFromDate;
        protected Label labelDateTimeTo;
        protected TextBox textBoxToDate;
        protected CheckBox checkBoxViewSuppressedToo;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.toolBar.ButtonClick += new ButtonClickEventHandler(this.toolBar_ButtonClick);

            if (!IsPostBack)
            {
                // The session's profile, or a new one, gives the choices shown.
                HistoricalAlarmProfile profile = SessionHelper.CurrentAlarmProfile ?? new HistoricalAlarmProfile { IsAbsolute = false };

                // The quick intervals are the relative ones a profile can compute.
                foreach (HistoricalIntervalType type in ProfileConstants.INTERVAL_MAP.Keys)
                    dropDownListIntervalTypes.Items.Add(new ListItem(Translation.HistoricalIntervalType(CultureInfo, type), ((int)type).ToString()));
                if (!profile.IsAbsolute)
                    dropDownListIntervalTypes.SelectedValue = ((int)profile.HistoricalIntervalType).ToString();

                radioButtonQuick.Checked = !profile.IsAbsolute;
                radioButtonCustom.Checked = profile.IsAbsolute;
                checkBoxViewSuppressedToo.Checked = profile.ShowSuppressedToo;
                textBoxFromDate.SetDateTime(profile.Interval.Since);
                textBoxToDate.SetDateTime(profile.Interval.Until);
            }

            jsDateTimePickerDictionaries.FillWithDateTimePickerDictionaries(CultureInfo);
            jsDateTimePickerFromDate.FillWithDateTimePickerFor(textBoxFromDate, null, null);
            jsDateTimePickerToDate.FillWithDateTimePickerFor(textBoxToDate, null, null);
        }

        private void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType != ToolbarButtonType.Next)
                return;

            var profile = new HistoricalAlarmProfile { ShowSuppressedToo = checkBoxViewSuppressedToo.Checked };
            if (radioButtonCustom.Checked)
            {
                DateTime since = JsDateTimePickerHelper.GetDateTime(Request, textBoxFromDate.UniqueID, ProfileConstants.BaseDate);
                DateTime until = JsDateTimePickerHelper.GetDateTime(Request, textBoxToDate.UniqueID, DateTime.Now);
                profile.Absolute = since <= until ? new TimeInterval(since, until) : new TimeInterval(until, since);
            }
            else
            {
                profile.IsAbsolute = false;
                profile.HistoricalIntervalType = (HistoricalIntervalType)int.Parse(dropDownListIntervalTypes.SelectedValue);
            }

            SessionHelper.CurrentAlarmProfile = profile;
            Response.Redirect(@"/Alarms/AlarmHistory03.aspx");
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            labelTimeIntervals.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TIME_INTERVALS));
            labelRadioButtonQuick.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.QUICK));
            labelRadioButtonCustom.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CUSTOM));
            labelDateTimeFrom.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.FROM));
            labelDateTimeTo.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TO));
            checkBoxViewSuppressedToo.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SUPPRESSED_INTERNAL_ALARM_STATE));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.HISTORICAL_ALARMS));
        }
    }
}
