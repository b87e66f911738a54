namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the descrption text filter of the Network Filter UI.
    /// </summary>
    public class NetworkFilterAlarmDescriptionSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterAlarmDescriptionSection"/> class.
        /// </summary>
        public NetworkFilterAlarmDescriptionSection() {
            // the index is set to 0, so that we can detect if the Alarm description column index was never set
            ColumnDescriptionPosition1Based = 0;

            // Child nodes default to text; this value is written into the hidden knd input.
            ChildNodeType = NetworksFilterChildNodeType.Text;
        }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance; the section is only rendered inline.
        /// </summary>
        /// <returns>
        /// An empty string
        /// </returns>
        public override string Render() {
            // Inline use only: the builder is cleared and an empty string is returned.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Renders the inline.
        /// </summary>
        /// <returns>
        /// InLine NetworkFilterAlarmDescriptionSection html
        /// </returns>
        public string RenderInline() {
            // The builder is shared between Render and RenderInline, so each call clears it before
            // appending.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            // The title is translated once and sanitized separately in each branch.
            var title = Translate(DictionaryConstants.ALARM_FILTER);

            // if it's zero it means we didn't specify the description
            if (ColumnDescriptionPosition1Based == 0) {
                // An unset (zero) position yields only a heading and a fixed English error text,
                // and no input fields.
                _htmlStringBuilder
                    .Append($"<h6><span>{SanitizationHelper.Sanitize(title)}</span></h6>"
                            + "<span class=\"fbackerrors\">You must specify the position of description column!</span>");
            } else {
                // The hidden ref input carries the 1-based column position, and the knd input
                // carries the child node type name.
                _htmlStringBuilder
                    .Append("<table id=\"sgnFilterShow_Alarms\"><tr>" + $"<td style=\"padding:0\">{SanitizationHelper.Sanitize(title)}</td>" + $"<td>" + $"<input id=\"sgnFilterShow_inpAlarmDescription\" name=\"sgnFilterShow_inpAlarmDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />" + $"<input id=\"sgnFilterShow_refAlarmDescription\" name=\"sgnFilterShow_refAlarmDescription\" type=\"hidden\" value=\"{ColumnDescriptionPosition1Based}\" />" + $"<input id=\"sgnFilterShow_kndAlarmDescription\" name=\"sgnFilterShow_kndAlarmDescription\" type=\"hidden\" value=\"{ChildNodeType}\" />" + $"</td></tr></table>");
            }

            // The returned string is a copy, so a later call does not alter it.
            return _htmlStringBuilder.ToString();
        }

        #endregion PUBLIC METHODS

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the type of node of the sons.
        /// </summary>
        /// <value>
        /// The type of node of the sons.
        /// </value>
        public NetworksFilterChildNodeType ChildNodeType { get; set; }

        /// <summary>
        /// Gets or sets the column description position.
        /// </summary>
        /// <value>
        /// The column description position.
        /// </value>
        public int ColumnDescriptionPosition1Based { get; set; }

        #endregion PROPERTIES
    }
}
