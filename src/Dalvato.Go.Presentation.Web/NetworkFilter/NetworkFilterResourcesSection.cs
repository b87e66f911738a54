namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the resources section filter of the Network Filter UI.
    /// </summary>
    public class NetworkFilterResourcesSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterResourcesSection"/> class.
        /// </summary>
        public NetworkFilterResourcesSection() {
            // All four resource kinds start checked, so nothing is filtered out by default.
            AnalogChecked = true;
            DigitalChecked = true;
            StatesChecked = true;
            AlarmChecked = true;
        }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Gets a value indicating whether [alarm checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [alarm checked]; otherwise, <c>false</c>.
        /// </value>
        public bool AlarmChecked { get; set; }

        /// <summary>
        /// Gets a value indicating whether [analog checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [analog checked]; otherwise, <c>false</c>.
        /// </value>
        public bool AnalogChecked { get; set; }

        /// <summary>
        /// Gets a value indicating whether [digital checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [digital checked]; otherwise, <c>false</c>.
        /// </value>
        public bool DigitalChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide labels].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [hide labels]; otherwise, <c>false</c>.
        /// </value>
        public bool HideLabels { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show description filter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show description filter]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowDescriptionFilter { get; set; }

        /// <summary>
        /// Gets a value indicating whether [states checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [states checked]; otherwise, <c>false</c>.
        /// </value>
        public bool StatesChecked { get; set; }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <returns>the rendered html string</returns>
        public override string Render() => HideLabels ? RenderInLine() : RenderWithLabels();

        #endregion PUBLIC METHODS

        #region METHODS

        /// <summary>
        /// Renders in line.
        /// </summary>
        /// <returns>the rendered html string in lines</returns>
        private string RenderInLine() {
            // The builder is shared by both render modes and is cleared first.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var title = Translate(1176);
            
            // The heading is emitted even when only compact checkboxes follow.
            _htmlStringBuilder.Append($"<h6><span id=\"\">{SanitizationHelper.Sanitize(title)}</span></h6>");

            // The description text box appears only in compact mode; RenderWithLabels never emits
            // it.
            if (ShowDescriptionFilter) {
                _htmlStringBuilder.Append($"<table id=\"sgnFilterShow_ResourcesDescription\"><tr class=\"sgnFilterShow_ResourcesDescription_labelRow\"><td><label>{SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION))}</label></td></tr><tr><td><input id=\"sgnFilterShow_inpResDescription\" name=\"sgnFilterShow_inpResDescription\" type=\"text\" value=\"\" style=\"width:150px;\" /></td></tr></table>");
            }
            // Each call appends its own table with the same id sgnFilterShow_Resources, so compact
            // mode produces four elements sharing one id.
            RenderInLineCheckbox("hdwResAnalog", "sgnFilterShow_chkResAnalog", AnalogChecked, Translate(DictionaryConstants.ANALOG_INPUTS));
            RenderInLineCheckbox("hdwResDigital", "sgnFilterShow_chkResDigital", DigitalChecked, Translate(DictionaryConstants.DIGITAL_INPUTS));
            RenderInLineCheckbox("hdwResState", "sgnFilterShow_chkResState", StatesChecked, Translate(DictionaryConstants.STATES));
            RenderInLineCheckbox("hdwResAlarm", "sgnFilterShow_chkResAlarm", AlarmChecked, Translate(DictionaryConstants.ALARMS));

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Renders the in line checkbox.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="inputId">The input id.</param>
        /// <param name="startsChecked">if set to <c>true</c> [starts checked].</param>
        /// <param name="description">The description.</param>
        private void RenderInLineCheckbox(string className, string inputId, bool startsChecked, string description) {

            // CheckedAttribute is applied only when startsChecked is true; unchecked boxes get no
            // attribute.
            var checkedText = startsChecked ? $"{CheckedAttribute}" : "";

            // With no label in compact mode, the description is carried only in the row Title
            // tooltip, which is sanitized.
            _htmlStringBuilder.Append(
                $@"<table id=""sgnFilterShow_Resources"" style=""display: inline-block;margin-right:0"">
                <tr class=""{className}"" Title=""{SanitizationHelper.Sanitize(description)}"">
                    <td>
                       <input id=""{inputId}"" type=""checkbox"" name=""{inputId}"" {checkedText}/>
                   </td>
                   <th></th>
                </tr>
            </table>");
        }

        /// <summary>
        /// Renders the with labels.
        /// </summary>
        /// <returns></returns>
        private string RenderWithLabels() {
            // The builder is cleared before the labelled layout is built.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            var title = Translate(1176);
            _htmlStringBuilder.Append($"<h6><span id=\"\">{SanitizationHelper.Sanitize(title)}</span></h6><table id=\"sgnFilterShow_Resources\">");

            // The rows are appended in this fixed order into a single table that is closed after
            // the four calls.
            RenderWithLabelsCheckbox("hdwResAnalog", "sgnFilterShow_chkResAnalog", AnalogChecked, Translate(DictionaryConstants.ANALOG_INPUTS));
            RenderWithLabelsCheckbox("hdwResDigital", "sgnFilterShow_chkResDigital", DigitalChecked, Translate(DictionaryConstants.DIGITAL_INPUTS));
            RenderWithLabelsCheckbox("hdwResState", "sgnFilterShow_chkResState", StatesChecked, Translate(DictionaryConstants.STATES));
            RenderWithLabelsCheckbox("hdwResAlarm", "sgnFilterShow_chkResAlarm", AlarmChecked, Translate(DictionaryConstants.ALARMS));

            _htmlStringBuilder.Append("</table>");

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Renders the with labels checkbox.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="inputId">The input identifier.</param>
        /// <param name="startsChecked">if set to <c>true</c> [starts checked].</param>
        /// <param name="descriptionUnsanitized">The description.</param>
        private void RenderWithLabelsCheckbox(string className, string inputId, bool startsChecked, string descriptionUnsanitized) {

            var checkedText = startsChecked ? $"{CheckedAttribute}" : "";

            // The class name and input id come from literals in this class and are not sanitized;
            // only the description is.
            _htmlStringBuilder.Append(
                $@"<tr class=""{className}""><th></th><td><input id=""{inputId}"" type=""checkbox"" name=""{inputId}"" {checkedText}/><label for=""{inputId}"">{SanitizationHelper.Sanitize(descriptionUnsanitized)}</label></td></tr>");
        }
        #endregion METHODS
    }
}
