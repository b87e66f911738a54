/*
 * Lets the user pick a date and time with five drop-down lists for year, month, day, hour and
 * minute, limited to the period from 1 January three years ago through 31 December 23:59 of the
 * current year. On the first request Page_Load fills the lists and selects the ControlInit
 * keyword's date, unless the host has already called SetTime. On postbacks it shows the error
 * label whenever the selection is not a real date. ControlTime rebuilds a DateTime from the
 * selected values, and SelIndexChange re-raises list changes as the Changed event. AutoPostBack
 * can be set before or after the child lists exist; Page_Init reapplies a false value to them.
 */
using Dalvato.Go.Constants;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    [System.Runtime.Serialization.DataContract()]
    public partial class UC_DateTimePicker : WebUserControl
    {
		#region data

		/// <summary>
		/// Both bounds are computed from DateTime.Today when the control instance is created; for a
		/// current year of 2024 they are 2021-01-01 00:00 and 2024-12-31 23:59.
		/// </summary>
		protected DateTime _maxValue = new DateTime(DateTime.Today.Year, 12, 31, 23, 59, 0);
		protected DateTime _minValue = new DateTime(DateTime.Today.Year - 3, 1, 1, 0, 0, 0);
        /// <summary>
        /// Set by SetTime(DateTime) once a value is selected, so Page_Load does not reload the
        /// lists and replace a time the host set earlier in the request.
        /// </summary>
        protected bool _timeAlreadySet = false;
		/// <summary>
		/// Keyword read by SetTime(string): "Now", "Today" or anything else, including the initial
		/// empty string.
		/// </summary>
		protected string _defaultValue = System.String.Empty;
		/// <summary>
		/// Starts true; a host that sets AutoPostBack to false before the child lists exist relies
		/// on Page_Init to push that value to them.
		/// </summary>
		private bool _autoPostBack = true;

		#endregion
		#region properties

		/// <summary>
		/// Get the Datetime of the control
		/// </summary>
		public DateTime ControlTime
		{
			// Returns DateTime.MinValue when the selected values do not form a valid date.
			get { return GetTime(); }
		}

		/// <summary>
		/// Set a keyword to initialize the Control
		/// </summary>
		public string ControlInit
		{
			set { _defaultValue = value; }
		}

		#endregion
		#region Public Method

		public bool Validate
		{
			// True when the five selections form a real date, e.g. 30 February gives false.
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
		

		#endregion

        /// <summary>
        /// Write-only; toggles both the caption labels and the five drop-down lists together.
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

        #region Event Handler

        protected virtual void Page_Init(object sender, System.EventArgs e)
        {
            // Applies only a false setting, since the lists keep their declared AutoPostBack
            // otherwise.
            if (!this._autoPostBack)
            {
                this.yearValue.AutoPostBack = false;
                this.monthValue.AutoPostBack = false;
                this.dayValue.AutoPostBack = false;
                this.hourValue.AutoPostBack = false;
                this.minuteValue.AutoPostBack = false;
            }
        }			

        /// <summary>
        /// Fill This server control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_Load(object sender, System.EventArgs e)        
        {            
            // On the first request the lists are built only if SetTime has not already run,
            // because SetTime loads them itself.
            if (!IsPostBack)
            {
				SetLabels();
                if (!_timeAlreadySet)
                {
                    LoadLists();
                    SetTime(_defaultValue);
                }
                // The error label is hidden on the first request whatever the initial selection
                // is.
                lblError.Visible = false;
            }
            else
            {
                // The error label shows only for an invalid date.
                if (!IsDate())
                {
                    // On a postback the user can pick a day that does not exist in the chosen
                    // month, such as 31 April, and that case shows the error label.
                    lblError.Visible = true;
                } 
                else
                {
                    lblError.Visible = false;
                }
            }

        }

		#endregion

		#region function

        /// <summary>
        /// Create the default list when the object is created
        /// </summary>
        public void LoadLists()
        {
            //Clear lists
            yearValue.Items.Clear();
            // Clearing first makes repeated calls, one per SetTime, rebuild the lists instead of
            // appending duplicates.
            monthValue.Items.Clear();
            dayValue.Items.Clear();
            hourValue.Items.Clear();
            minuteValue.Items.Clear();

            //Year
            yearValue.Items.Add(new ListItem(DateTime.Today.Year.ToString(), DateTime.Today.Year.ToString()));
            // Years run from the current year back three years, matching _minValue and _maxValue;
            // a year outside this range cannot be selected.
            yearValue.Items.Add(new ListItem((DateTime.Today.Year - 1).ToString(), (DateTime.Today.Year - 1).ToString()));
            yearValue.Items.Add(new ListItem((DateTime.Today.Year - 2).ToString(), (DateTime.Today.Year - 2).ToString()));
            yearValue.Items.Add(new ListItem((DateTime.Today.Year - 3).ToString(), (DateTime.Today.Year - 3).ToString()));

            //Month        
            for (int i = 1; i < 13; i++)
            {
                monthValue.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }

            //Day
            for (int i = 1; i < 32; i++)
            {
                // Days always run 1 to 31 whatever the month; IsDate rejects combinations the
                // month does not have.
                dayValue.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }

            //Hour
            for (int i = 0; i < 24; i++)
            {
                hourValue.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }

            //Minute
            for (int i = 0; i < 60; i++)
            {
                minuteValue.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
        }

        /// <summary>
        /// Change state of the control to a specified date
        /// </summary>
        /// <param name="TimeToSet">desired date</param>
        public virtual void SetTime(DateTime TimeToSet)
        {
            // Reloading here resets every list before a selection is made, so a call replaces any
            // previous choice.
            LoadLists();
	        if (TimeToSet < this._minValue)
	        {
		        // A value below the range is clamped: SetTime reruns with _minValue, which is in
		        // range and gets selected.
		        SetTime(_minValue);
	        }
	        else if (TimeToSet > this._maxValue)
	        {
		        SetTime(_maxValue);
	        }
	        else
	        {
		        // SelectedValue strings match the item values because both use int.ToString, e.g.
		        // month 3 selects the item "3". Seconds are dropped.
		        yearValue.SelectedValue = TimeToSet.Year.ToString();
		        monthValue.SelectedValue = TimeToSet.Month.ToString();
		        dayValue.SelectedValue = TimeToSet.Day.ToString();
                hourValue.SelectedValue = TimeToSet.Hour.ToString();
		        minuteValue.SelectedValue = TimeToSet.Minute.ToString();
                // Marks the time as set so the first-request Page_Load skips its default keyword.
                _timeAlreadySet = true;
	        }
        }

        /// <summary>
        /// Set state of the control at an existing date (key word)
        /// </summary>
        /// <param name="KeyWord">"Now" : Date=Now , Time=Now | "Today" : Date=Today , Time=00:00 | other : Date = 01/01/2000 , Time = 00:00</param>
        protected virtual void SetTime(string KeyWord)
        {
            // The match is case-sensitive, so "now" falls to the default branch.
            switch (KeyWord)
            {
                case "Now":
                    SetTime(System.DateTime.Now);
                    break;
                case "Today":
                    SetTime(System.DateTime.Today);
                    break;
                default:
                    // 1 January 2000 lies before _minValue for any current year after 2003, so
                    // SetTime clamps it to 1 January of three years ago.
                    SetTime(new DateTime(2000, 01, 01));
                    break;
            }
        }

        /// <summary>
        /// Get the date and time when the control is displayed
        /// </summary>
        /// <returns></returns>
        protected virtual DateTime GetTime()
        {
            if (IsDate())
            {
                // Parses the selections a second time after IsDate has proved they form a valid
                // date; seconds are always 0.
                return new DateTime(Convert.ToInt32(yearValue.SelectedValue), Convert.ToInt32(monthValue.SelectedValue), Convert.ToInt32(dayValue.SelectedValue), Convert.ToInt32(hourValue.SelectedValue), Convert.ToInt32(minuteValue.SelectedValue), 0);
            }
            else 
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Check whether the selected values form a valid date and time
        /// </summary>
        protected virtual bool IsDate()
        {
            // Any failure counts as invalid: a non-numeric or empty SelectedValue makes
            // Convert.ToInt32 throw, and an impossible day such as 29 February in a non-leap year
            // makes the DateTime constructor throw.
            try
            {
                DateTime theDateTime = new DateTime(Convert.ToInt32(yearValue.SelectedValue), Convert.ToInt32(monthValue.SelectedValue), Convert.ToInt32(dayValue.SelectedValue), Convert.ToInt32(hourValue.SelectedValue), Convert.ToInt32(minuteValue.SelectedValue), 0);
                return true;
            }
            catch
            {
                return false;
            }
        }
		#endregion

		#region events
		public delegate void ChangeEventHandler(object sender, System.EventArgs e);
		public event ChangeEventHandler Changed;
		/// <summary>
		/// Re-raises a list change as Changed, with the picker rather than the individual drop-down
		/// as sender; nothing happens when there are no subscribers.
		/// </summary>
		protected void SelIndexChange(object sender, System.EventArgs e)
		{
			if (Changed != null)
			{
				Changed(this, e);
			}
		}

        public bool AutoPostBack
        {
            get { return _autoPostBack; }
            set
            {
                _autoPostBack = value;
                // Before the child controls are created, only the field is stored, and Page_Init
                // applies it later; the check uses yearValue on its own to stand for all five
                // lists.
                if (this.yearValue != null)
                {
                    this.yearValue.AutoPostBack = value;
                    this.monthValue.AutoPostBack = value;
                    this.dayValue.AutoPostBack = value;
                    this.hourValue.AutoPostBack = value;
                    this.minuteValue.AutoPostBack = value;
                }
            }
        }

		#endregion

		/// <summary>
		/// Runs only on the first request in Page_Load; every caption, including the error text,
		/// comes from the dictionary in the session culture.
		/// </summary>
		protected override void SetLabels()
		{
			lblDate.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.DATE);
			year.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.YEAR);
			month.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.MONTH);
			day.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.DAY);
			lblTime.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.TIME_AS_HOUR);
			hour.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.HOUR);
			minute.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.MINUTES);
            lblError.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, DictionaryConstants.ERROR);
		}

		protected override void SetImages()
		{
		}
    }
}
