namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the Drivers Section of the Network Filter UI.
    /// </summary>
    public class NetworkFilterDriversSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The html string builder
        /// </summary>
        private readonly StringBuilder _html = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterDriversSection"/> class.
        /// </summary>
        public NetworkFilterDriversSection() {
            // Zero means the description column was never set, and RenderInline then emits an
            // error message in place of the input.
            ColumnDescriptionPosition1Based = 0;
            // Child nodes default to text; this value is written unchanged into the hidden knd
            // input.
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
            // The section has no standalone form, so Render clears the builder and returns an
            // empty string; only RenderInline produces markup.
            _html.Remove(0, _html.Length);
            return _html.ToString();
        }

        /// <summary>
        /// Renders the inline.
        /// </summary>
        /// <returns>
        /// InLine NetworkFilterDriversSection html
        /// </returns>
        public string RenderInline() {
            // The builder is reused across calls, so it is cleared first to keep output from an
            // earlier render out of this one.
            _html.Remove(0, _html.Length);

            // The title joins two translated words with a space, for example the FILTER text
            // followed by the MODEL text, and is sanitized once for both branches.
            var title = SanitizationHelper.Sanitize(
                $"{Translate(DictionaryConstants.FILTER)} {Translate(DictionaryConstants.MODEL)}");

            // if it's zero it means we didn't specify the description
            if (ColumnDescriptionPosition1Based == 0) {
                // A zero position gives a heading plus a fixed English error text, and no inputs
                // are emitted at all.
                _html.Append($"<h6><span>{title}</span></h6>"
                             + "<span class=\"fbackerrors\">You must specify the position of description column!</span>");
            } else {
                // The ids and the name attributes both use DriverDescription, so a script that
                // reads by id and a form post that reads by name see the same keys.
                _html.Append(
                    $"<table id=\"sgnFilterShow_Drivers\">"
                    + $"<tr>"
                    + $"<td style=\"padding:0;vertical-align:middle;font-weight:bold\">{title}</td>"
                    + $"<td>"
                    + $"<input id=\"sgnFilterShow_inpDriverDescription\" name=\"sgnFilterShow_inpDriverDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />"
                    + $"<input id=\"sgnFilterShow_refDriverDescription\" name=\"sgnFilterShow_refDriverDescription\" type=\"hidden\" value=\"{ColumnDescriptionPosition1Based}\" />"
                    + $"<input id=\"sgnFilterShow_kndDriverDescription\" name=\"sgnFilterShow_kndDriverDescription\" type=\"hidden\" value=\"{ChildNodeType}\" />"
                    + $"</td>"
                    + $"</tr>"
                    + $"</table>");
            }

            // The result is a snapshot of the builder, so later renders do not change a string
            // already returned.
            return _html.ToString();
        }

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

        #endregion PUBLIC METHODS
    }
}
