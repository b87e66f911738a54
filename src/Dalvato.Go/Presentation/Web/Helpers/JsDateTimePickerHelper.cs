/*
 * Writes JavaScript into ASP.NET Literal controls to set up client-side date-time and time-span
 * pickers with localized text. It also converts DateTime values to and from the "dd-MM-yyyy @
 * HH:mm" text those pickers exchange with the server. The picker scripts read global variables
 * such as dateTime_uiDictionary, dateTime_monthsDictionary, dateTime_daysOfWeekDictionary and
 * timeSpan_uiDictionary. These are emitted by FillWithDateTimePickerDictionaries and
 * FillWithTimeSpanPickerDictionaries, so a page needs both the dictionary script and the picker
 * script. The nested JavaScriptArray and JavaScriptDictionary build those globals and write
 * themselves out as var declarations through IJavaScriptCollection. On postback, GetDateTime
 * parses the form field back and falls back to a caller default when parsing fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Helpers
{
    internal static class JsDateTimePickerHelper
    {
        #region Constants

        /// <summary>
        /// This is a composite format string, so doubled braces become literal JavaScript braces.
        /// {0} is the target control's ID, and {1} and {2} are the minDate and maxDate texts from
        /// GetMinMaxDate. The picker format 'd-m-Y @ H:i' matches the .NET pattern used by
        /// ConversionForth and ConversionBack, which is what lets the posted text parse.
        /// </summary>
        private const string DateTimeFormat =
@"<script>
       //<![CDATA[
        var dateTimePicker;
        window.addEvent('domready', function() {{
            dateTimePicker = new DatePicker('{0}',
            {{
                pickerClass: 'datepicker_vista',
                timePicker: true,
                inputOutputFormat: 'd-m-Y @ H:i',
                format: 'd-m-Y @ H:i',
                minDate: {1},
                maxDate: {2},
                allowEmpty: true,
                days: dateTime_daysOfWeekDictionary,
                months: dateTime_monthsDictionary,
                selectTimeMessage: dateTime_uiDictionary[""selectTimeMessage""],
                confirmText: dateTime_uiDictionary[""ok""],
                debug: false
            }});
        }});

        //]]>
        </script>";

        /// <summary>
        /// Takes only the element identifier in {0}. Its labels come from timeSpan_uiDictionary,
        /// which DictionariesForTimeSpan builds.
        /// </summary>
        private const string TimeSpanFormat =
@"<script>
       //<![CDATA[
        var timeSpanPicker;
        window.addEvent('domready', function() {{
            timeSpanPicker = new TimeSpanPicker('{0}',
            {{
                pickerClass: 'datepicker_vista',
                allowEmpty: true,
                titleMessage: timeSpan_uiDictionary[""setMessage""],
                formatMessage: timeSpan_uiDictionary[""formatMessage""],
                confirmText: timeSpan_uiDictionary[""confirmText""],
                debug: false
            }});
        }});

        //]]>
        </script>";

        #endregion Constants

        #region Public Methods and Operators

        /// <summary>
        /// Uses the invariant culture, so the output does not depend on the request thread's
        /// culture. Day and month are zero-padded and the clock is 24-hour, so 9:05 PM gives
        /// "21:05" after the "@".
        /// </summary>
        public static string ConversionForth(DateTime value)
        {
            return value.ToString("dd-MM-yyyy @ HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the UI strings plus month and weekday names for the given culture. These are the
        /// globals the DateTimeFormat script reads.
        /// </summary>
        public static void FillWithDateTimePickerDictionaries(this Literal jsContainer, System.Globalization.CultureInfo culture)
        {
            FillWithDictionaries(jsContainer, DictionariesForDateTime(culture));
        }

        /// <summary>
        /// Replaces the literal's text. The control's server-side ID, not its client id, is what
        /// goes into the picker call.
        /// </summary>
        public static void FillWithDateTimePickerFor(this Literal jsContainer, WebControl targetControl, DateTime? min, DateTime? max)
        {
            jsContainer.Text = string.Format(DateTimeFormat, targetControl.ID, GetMinMaxDate(min), GetMinMaxDate(max));
        }

        /// <summary>
        ///     Scrive il javascript per settare le date minima e massima scelta nel datepicker
        /// </summary>
        public static void FillWithMinMaxDates(this Literal jsContainer, DateTime? min, DateTime? max)
        {
            // A null bound becomes the JavaScript literal null, which leaves that side of the
            // range open.
            string minDate = GetMinMaxDate(min);
            string maxDate = GetMinMaxDate(max);

            // Declares the global variables dateTime_minValue and dateTime_maxValue and overwrites
            // any earlier text in the literal.
            string text = 
                $"<script language='JavaScript' type='text/JavaScript'>{Environment.NewLine}" +
                $"//<![CDATA[\"{Environment.NewLine}" +
                $"    var dateTime_minValue = { minDate };{Environment.NewLine}" +
                $"    var dateTime_maxValue = { maxDate };{Environment.NewLine}" +
                $"//]]>{Environment.NewLine}" +
                $"</script>";

            jsContainer.Text = text;
        }

        public static void FillWithTimeSpanPickerDictionaries(this Literal jsContainer, System.Globalization.CultureInfo culture)
        {
            FillWithDictionaries(jsContainer, DictionariesForTimeSpan(culture));
        }

        /// <summary>
        /// Unlike FillWithDateTimePickerFor, this one passes the control's ClientId into the
        /// script.
        /// </summary>
        public static void FillWithTimeSpanPickerFor(this Literal jsContainer, WebControl targetControl)
        {
            jsContainer.Text = string.Format(TimeSpanFormat, targetControl.ClientId);
        }

        /// <summary>Gets the date time.</summary>
        /// <param name="request">The request.</param>
        /// <param name="controlId">The control id.</param>
        /// <param name="defaultIfError">The default if error.</param>
        /// <returns>returns a date time</returns>
        public static DateTime GetDateTime(HttpRequest request, string controlId, DateTime defaultIfError)
        {
            // Form.Get returns null when the field was not posted. ParseExact then throws, so a
            // missing field also ends up returning defaultIfError.
            var requestValue = request.Form.Get(controlId);
            try
            {
                return ConversionBack(requestValue);
            }
            catch
            {
                return defaultIfError;
            }
        }

        /// <summary>
        /// Returns JavaScript source text, either an object literal such as {date: '21-09-2010 @
        /// 08:30', format: 'd-m-Y @ H:i'} or the word null. It is pasted unquoted into the picker
        /// options and into the min/max variables.
        /// </summary>
        public static string GetMinMaxDate(DateTime? dateTime)
        {
            if (dateTime != null)
            {
                return string.Format("{{date: '{0}', format: 'd-m-Y @ H:i'}}", ConversionForth(dateTime.Value));
            }
            return "null";
        }

        /// <summary>
        ///     Clean the object by using the a specific logic.
        /// </summary>
        public static void Normalize(this HistoricalAlarmProfileDto alarmProfile)
        {
            // Exchange Dates
            if (alarmProfile.AbsoluteIntervalSince > alarmProfile.AbsoluteIntervalUntil)
            {
                // Swaps the values so that since is never later than until. Equal values are left
                // as they are.
                var absoluteIntervalSince = alarmProfile.AbsoluteIntervalSince;
                alarmProfile.AbsoluteIntervalSince = alarmProfile.AbsoluteIntervalUntil;
                alarmProfile.AbsoluteIntervalUntil = absoluteIntervalSince;
            }

            // The relative interval is ordered on its own, independently of the absolute interval
            // above.
            if (alarmProfile.IntervalSince > alarmProfile.IntervalUntil)
            {
                var intervalSince = alarmProfile.IntervalSince;
                alarmProfile.IntervalSince = alarmProfile.IntervalUntil;
                alarmProfile.IntervalUntil = intervalSince;
            }
        }

        /// <summary>
        /// Writes the same text format that ConversionBack later parses from the posted form.
        /// </summary>
        public static void SetDateTime(this TextBox control, DateTime value)
        {
            control.Text = ConversionForth(value);
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Converts from gui to dot net
        /// </summary>
        private static DateTime ConversionBack(string value)
        {
            // Accepts only text that matches the pattern exactly. It throws FormatException on a
            // mismatch and ArgumentNullException on null, and GetDateTime relies on both to fall
            // back to its default.
            return DateTime.ParseExact(value, "dd-MM-yyyy @ HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static IJavaScriptCollection[] DictionariesForDateTime(System.Globalization.CultureInfo c)
        {
            // The keys "selectTimeMessage" and "ok" must match the lookups inside DateTimeFormat.
            // Duplicate keys in the initializer go through Add(string, string) and overwrite
            // instead of throwing.
            var uiDictionary = new JavaScriptDictionary("dateTime_uiDictionary")
            {
                {
                    "selectTimeMessage", DictionaryConstants.SET_DATE_AND_TIME[c]
                },
                { "ok", DictionaryConstants.OK[c] },
            };
            // The year and day stay fixed and only the month changes, so the loop yields the
            // twelve month names in calendar order for culture c. Each name is wrapped in single
            // quotes so it becomes a JavaScript string literal.
            var monthsDictionary = new JavaScriptArray("dateTime_monthsDictionary");
            for (var i = 1; i <= 12; i++)
            {
                var month = new DateTime(2000, i, 1).ToString("MMMM", c);
                monthsDictionary.Add("'" + month + "'");
            }
            var daysOfWeekDictionary = new JavaScriptArray("dateTime_daysOfWeekDictionary");
            // i + 1 runs from the 2nd to the 8th of January 2000. The 1st of January 2000 was a
            // Saturday, so the array runs Sunday first through Saturday last.
            for (var i = 1; i <= 7; i++)
            {
                var day = new DateTime(2000, 1, i + 1).ToString("dddd", c);
                daysOfWeekDictionary.Add("'" + day + "'");
            }
            return new IJavaScriptCollection[] { uiDictionary, monthsDictionary, daysOfWeekDictionary };
        }

        /// <summary>
        /// Builds a hint such as "days.hours:minutes:seconds" from the localized words. ToLower
        /// without arguments uses the current thread's culture, not c.
        /// </summary>
        private static JavaScriptDictionary DictionariesForTimeSpan(System.Globalization.CultureInfo c)
        {
            var dateTimeFormat = (DictionaryConstants.DAYS[c] + "." + DictionaryConstants.HOURS[c] + ":" + DictionaryConstants.MINUTES[c] + ":" + DictionaryConstants.SECONDS[c]).ToLower();

            var uiDictionary = new JavaScriptDictionary("timeSpan_uiDictionary");
            uiDictionary.Add("setMessage", DictionaryConstants.SET_TIMESPAN[c]);
            uiDictionary.Add("formatMessage", dateTimeFormat);
            uiDictionary.Add("confirmText", DictionaryConstants.OK[c]);
            return uiDictionary;
        }

        /// <summary>
        /// Writes each collection after a blank line inside one script block and replaces the
        /// literal's text. A single JavaScriptDictionary can be passed because of params.
        /// </summary>
        private static void FillWithDictionaries(this Literal javascriptArraysLiteral, params IJavaScriptCollection[] collections)
        {
            var builder = new StringBuilder();
            builder.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
            builder.AppendLine("//<![CDATA[\"");
            foreach (var col in collections)
            {
                builder.AppendLine();
                col.AppendTo(builder);
            }

            builder.AppendLine();
            builder.AppendLine("//]]>");
            builder.AppendLine("</script>");
            javascriptArraysLiteral.Text = builder.ToString();
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// It is a struct, but _list is a reference, so copies share the same list. A
        /// default(JavaScriptArray) has a null list and fails on Add, so only instances made with
        /// the name constructor work.
        /// </summary>
        private struct JavaScriptArray : IEnumerable<string>, IJavaScriptCollection
        {
            #region Fields

            private readonly List<string> _list;

            #endregion Fields

            #region Constructors and Destructors

            public JavaScriptArray(string name)
                : this()
            {
                Name = name;
                _list = new List<string>();
            }

            #endregion Constructors and Destructors

            #region Public Properties

            public string Name { get; private set; }

            #endregion Public Properties

            #region Public Methods and Operators

            /// <summary>
            /// Elements are written out verbatim, so callers must add their own JavaScript quotes,
            /// as the month and day loops do.
            /// </summary>
            public void Add(string element)
            {
                _list.Add(element);
            }

            /// <summary>
            /// Produces "var name = [a,b,...];" on a new line. An empty list gives "var name =
            /// [];".
            /// </summary>
            public void AppendTo(StringBuilder builder)
            {
                builder.AppendLine();
                builder.AppendFormat("var {0} = [", Name);
                builder.Append(string.Join(",", this));
                builder.Append("];");
            }

            public IEnumerator<string> GetEnumerator()
            {
                return _list.GetEnumerator();
            }

            #endregion Public Methods and Operators

            #region Explicit Interface Methods

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion Explicit Interface Methods
        }

        /// <summary>
        /// Backs the name-plus-map globals. Like JavaScriptArray, copies share the inner
        /// Dictionary, and only the name constructor creates that Dictionary.
        /// </summary>
        private struct JavaScriptDictionary : IDictionary<string, string>, IJavaScriptCollection
        {
            #region Fields

            private readonly Dictionary<string, string> _dictionary;

            #endregion Fields

            #region Constructors and Destructors

            public JavaScriptDictionary(string name)
                : this()
            {
                Name = name;
                _dictionary = new Dictionary<string, string>();
            }

            #endregion Constructors and Destructors

            #region Public Properties

            public int Count { get { return _dictionary.Count; } }

            public bool IsReadOnly { get { return false; } }

            public ICollection<string> Keys { get { return _dictionary.Keys; } }

            public string Name { get; private set; }

            public ICollection<string> Values { get { return _dictionary.Values; } }

            #endregion Public Properties

            #region Public Methods and Operators

            public void Add(KeyValuePair<string, string> item)
            {
                if (_dictionary.Contains(item))
                {
                    if (_dictionary.ContainsKey(item.Value))
                    {
                        _dictionary[item.Key] = item.Value;
                    }
                    else
                    {
                        _dictionary.Add(item.Key, item.Value);
                    }
                }
                else
                {
                    _dictionary.Add(item.Key, item.Value);
                }
            }

            /// <summary>
            /// An existing key is overwritten rather than raising ArgumentException, so the last
            /// value added for a key wins.
            /// </summary>
            public void Add(string key, string value)
            {
                if (_dictionary.ContainsKey(key))
                {
                    _dictionary[key] = value;
                }
                else
                {
                    _dictionary.Add(key, value);
                }
            }

            /// <summary>
            /// Writes {"key":"value",...} with every key and value in double quotes, in the
            /// Dictionary's enumeration order. For example, "ok" mapped to OK becomes "ok":"OK".
            /// </summary>
            public void AppendTo(StringBuilder builder)
            {
                builder.AppendLine();
                builder.AppendFormat("var {0} = {{", Name);
                builder.Append(string.Join(",", this.Select(p => "\"" + p.Key + "\":\"" + p.Value + "\"")));
                builder.Append("};");
            }

            public void Clear()
            {
                _dictionary.Clear();
            }

            public bool Contains(KeyValuePair<string, string> item)
            {
                return _dictionary.Contains(item);
            }

            public bool ContainsKey(string key)
            {
                return _dictionary.ContainsKey(key);
            }

            public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
            {
                ((ICollection<KeyValuePair<string, string>>)_dictionary).CopyTo(array, arrayIndex);
            }

            public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
            {
                return _dictionary.GetEnumerator();
            }

            public bool Remove(KeyValuePair<string, string> item)
            {
                return ((ICollection<KeyValuePair<string, string>>)_dictionary).Remove(item);
            }

            public bool Remove(string key)
            {
                return _dictionary.Remove(key);
            }

            public bool TryGetValue(string key, out string value)
            {
                return _dictionary.TryGetValue(key, out value);
            }

            #endregion Public Methods and Operators

            #region Explicit Interface Methods

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion Explicit Interface Methods

            #region Public Indexers

            public string this[string key] { get { return _dictionary[key]; } set { _dictionary[key] = value; } }

            #endregion Public Indexers
        }

        /// <summary>
        /// Gives FillWithDictionaries a common way to write arrays and maps without knowing their
        /// concrete type.
        /// </summary>
        private interface IJavaScriptCollection
        {
            #region Public Properties

            string Name { get; }

            #endregion Public Properties

            #region Public Methods and Operators

            void AppendTo(StringBuilder builder);

            #endregion Public Methods and Operators
        }

        #endregion Nested Types
    }
}
