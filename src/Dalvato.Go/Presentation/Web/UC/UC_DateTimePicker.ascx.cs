/*
 * Lets the user pick a date and time through five dropdowns (year, month, day, hour and minute),
 * limited to a range that starts on 1 January three years before the current year and ends at
 * 23:59 on 31 December of the current year. SetTime fills the lists, clamps the value into that
 * range and selects it; IsDate and GetTime read the selection back. On the first request,
 * Page_Load sets the localized labels and, unless SetTime already ran, selects the default given
 * by ControlInit. On postbacks it only shows lblError when the selection is not a real date.
 */
#region using

using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public class UC_DateTimePicker : WebUserControl
    {
        #region delegates

        public delegate void ChangeEventHandler(object sender, EventArgs e);

        #endregion

        /// <summary>
        /// Both bounds are fixed when the control is created: for a current year Y, the range runs
        /// from Y-3-01-01 00:00 to Y-12-31 23:59, matching the four years LoadLists offers.
        /// </summary>
        protected DateTime _maxValue = new DateTime(DateTime.Today.Year, 12, 31, 23, 59, 0);
        protected DateTime _minValue = new DateTime(DateTime.Today.Year - 3, 1, 1, 0, 0, 0);
        private bool _autoPostBack = true;
        /// <summary>
        /// Keyword set through ControlInit. Only "Now" and "Today" are recognized; anything else,
        /// including the empty default, selects the fallback date.
        /// </summary>
        protected string _defaultValue = string.Empty;

        /// <summary>
        /// Set by SetTime, so a page that sets a time before Page_Load keeps it instead of the
        /// default.
        /// </summary>
        protected bool _timeAlreadySet;

        #region events

        public event ChangeEventHandler Changed;

        #endregion

        #region properties

        public DateTime ControlTime
        {
            get { return GetTime(); }
        }

        public string ControlInit
        {
            set { _defaultValue = value; }
        }

        public bool Validate
        {
            get { return IsDate(); }
        }

        public DateTime MaxValue
        {
            get { return _maxValue; }
        }

        public DateTime MinValue
        {
            get { return _minValue; }
        }

        /// <summary>
        /// Write-only; toggles the captions as well as the dropdowns.
        /// </summary>
        public bool Enabled
        {
            set
            {
                year.Enabled = value;
                month.Enabled = value;
                day.Enabled = value;
                hour.Enabled = value;
                minute.Enabled = value;
                yearValue.Enabled = value;
                monthValue.Enabled = value;
                dayValue.Enabled = value;
                hourValue.Enabled = value;
                minuteValue.Enabled = value;
            }
        }

        #endregion

        #region controls

        protected Label lblDate;
        protected Label year;
        protected Label month;
        protected Label day;
        protected DropDownList yearValue;
        protected DropDownList monthValue;
        protected DropDownList dayValue;
        protected Label lblTime;
        protected Label hour;
        protected Label minute;
        protected DropDownList hourValue;
        protected DropDownList minuteValue;
        protected Label lblError;

        #endregion

        #region methods

        protected virtual void Page_Init(object sender, EventArgs e)
        {
            // Only ever turns postback off; when the flag is true, the dropdowns keep the
            // AutoPostBack they already have.
            if (!_autoPostBack)
            {
                yearValue.AutoPostBack = false;
                monthValue.AutoPostBack = false;
                dayValue.AutoPostBack = false;
                hourValue.AutoPostBack = false;
                minuteValue.AutoPostBack = false;
            }
        }

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetLabels();
                if (!_timeAlreadySet)
                {
                    LoadLists();

                    SetTime(_defaultValue);
                }
                lblError.Visible = false;
            }
            else
            {
                // On postback the selection is only checked, not changed; an impossible date such
                // as 31 April shows lblError.
                if (IsDate() == false)
                {
                    lblError.Visible = true;
                }
                else
                {
                    lblError.Visible = false;
                }
            }
        }

        /// <summary>
        /// The day list always offers 1 to 31 whatever the month, and impossible combinations are
        /// caught later by IsDate. Clearing drops any current selection.
        /// </summary>
        public void LoadLists()
        {
            yearValue.Items.Clear();
            monthValue.Items.Clear();
            dayValue.Items.Clear();
            hourValue.Items.Clear();
            minuteValue.Items.Clear();
            yearValue.Items.Add(new ListItem(Convert.ToString(DateTime.Today.Year), Convert.ToString(DateTime.Today.Year)));
            yearValue.Items.Add(new ListItem(Convert.ToString(DateTime.Today.Year - 1), Convert.ToString(DateTime.Today.Year - 1)));
            yearValue.Items.Add(new ListItem(Convert.ToString(DateTime.Today.Year - 2), Convert.ToString(DateTime.Today.Year - 2)));
            yearValue.Items.Add(new ListItem(Convert.ToString(DateTime.Today.Year - 3), Convert.ToString(DateTime.Today.Year - 3)));
            for (var i = 1; i < 13; i++)
                monthValue.Items.Add(new ListItem(Convert.ToString(i), Convert.ToString(i)));
            for (var i = 1; i < 32; i++)
                dayValue.Items.Add(new ListItem(Convert.ToString(i), Convert.ToString(i)));
            for (var i = 0; i < 24; i++)
                hourValue.Items.Add(new ListItem(Convert.ToString(i), Convert.ToString(i)));
            for (var i = 0; i < 60; i++)
                minuteValue.Items.Add(new ListItem(Convert.ToString(i), Convert.ToString(i)));
        }

        public virtual void SetTime(DateTime TimeToSet)
        {
            // Lists are reloaded first so the values selected below exist. A value outside the
            // range is replaced by the nearest bound and the method re-enters with it. Seconds are
            // dropped.
            LoadLists();
            if (TimeToSet < _minValue)
            {
                // For example, a date five years back becomes _minValue, which selects year Y-3,
                // month 1, day 1, 0:00.
                SetTime(_minValue);
                return;
            }
            if (TimeToSet > _maxValue)
            {
                SetTime(_maxValue);
                return;
            }
            yearValue.SelectedValue = Convert.ToString(TimeToSet.Year);
            monthValue.SelectedValue = Convert.ToString(TimeToSet.Month);
            dayValue.SelectedValue = Convert.ToString(TimeToSet.Day);
            hourValue.SelectedValue = Convert.ToString(TimeToSet.Hour);
            minuteValue.SelectedValue = Convert.ToString(TimeToSet.Minute);
            _timeAlreadySet = true;
        }

        protected virtual void SetTime(string KeyWord)
        {
            // The match is case-sensitive, so "now" falls to the default branch.
            switch (KeyWord)
            {
                case "Now":
                    SetTime(DateTime.Now);
                    break;
                case "Today":
                    SetTime(DateTime.Today);
                    break;
                default:
                    // This fixed date lies below _minValue whenever the current year is more than
                    // three years later, and it is then clamped to _minValue.
                    SetTime(new DateTime(2000, 1, 1));
                    break;
            }
        }

        protected virtual DateTime GetTime()
        {
            if (IsDate())
                return new DateTime(Convert.ToInt32(yearValue.SelectedValue), Convert.ToInt32(monthValue.SelectedValue),
                    Convert.ToInt32(dayValue.SelectedValue), Convert.ToInt32(hourValue.SelectedValue),
                    Convert.ToInt32(minuteValue.SelectedValue), 0);
            // DateTime.MinValue stands for an invalid selection; Validate tells the two cases
            // apart.
            return DateTime.MinValue;
        }

        protected virtual bool IsDate()
        {
            // Builds the date only to see whether it throws: an empty selection fails to parse and
            // 30 February is out of range, and both give false.
            try
            {
                // ReSharper disable ObjectCreationAsStatement
                new DateTime(Convert.ToInt32(yearValue.SelectedValue),
                    Convert.ToInt32(monthValue.SelectedValue),
                    Convert.ToInt32(dayValue.SelectedValue),
                    Convert.ToInt32(hourValue.SelectedValue),
                    Convert.ToInt32(minuteValue.SelectedValue),
                    0);
                // ReSharper restore ObjectCreationAsStatement
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected void SelIndexChange(object sender, EventArgs e)
        {
            // Raises Changed with this control as sender and the original event args; nothing
            // happens without a subscriber.
            if (Changed != null)
                Changed(this, e);
        }

        #endregion

        #region override methods

        public bool AutoPostBack
        {
            get { return _autoPostBack; }
            set
            {
                _autoPostBack = value;
                // Before the child controls exist, only the flag is stored, and Page_Init applies
                // a false value later.
                if (yearValue != null)
                {
                    yearValue.AutoPostBack = value;
                    monthValue.AutoPostBack = value;
                    dayValue.AutoPostBack = value;
                    hourValue.AutoPostBack = value;
                    minuteValue.AutoPostBack = value;
                }
            }
        }

        protected override void SetLabels()
        {
            // Each caption is looked up for the session's culture code; Page_Load calls this only
            // on the first request.
            lblDate.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.DATE);
            year.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.YEAR);
            month.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.MONTH);
            day.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.DAY);
            lblTime.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.TIME_AS_HOUR);
            hour.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.HOUR);
            minute.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.MINUTES);
            lblError.Text = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.ERROR);
        }

        protected override void SetImages()
        {
        }

        #endregion
    }
}
