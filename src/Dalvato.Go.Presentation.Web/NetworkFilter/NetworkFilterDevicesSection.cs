namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the devices section filter of the Network Filter UI.
    /// </summary>
    public class NetworkFilterDevicesSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterDevicesSection"/> class.
        /// </summary>
        public NetworkFilterDevicesSection() {
            // A zero position together with an empty list is the "not configured" state that makes
            // Render show the error text.
            ColumnDescriptionPosition1Based = 0;
            // This value is still emitted in the hidden knd input even though the property name
            // says it is not used.
            ChildNodeType_NotUsedSinceAutodetect = NetworksFilterChildNodeType.Text;
            // The list starts empty, so the single position is used until positions are added to
            // it.
            ColumnPosition1BasedList = new List<int>();
        }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <returns>the rendered html string</returns>
        public override string Render() {
            // The builder is reused across calls and is cleared first.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);


            var title = Translate(1175);
            var description = Translate(DictionaryConstants.DESCRIPTION);

            // if it's zero it means we didn't specify the description
            if (ColumnDescriptionPosition1Based == 0 && (ColumnPosition1BasedList == null || !ColumnPosition1BasedList.Any())) {
                _htmlStringBuilder.Append($"<h6><span>{SanitizationHelper.Sanitize(title)}</span></h6>"
                                          + "<span class=\"fbackerrors\">You must specify the position of description column!</span>");
            } else {
                _htmlStringBuilder.Append(
                    $"<h6><span>{SanitizationHelper.Sanitize(title)}</span></h6>" +
                    $"<table id=\"sgnFilterShow_Devices\">" +
                    $"<tr>" +
                    $"<td><label>{SanitizationHelper.Sanitize(description)}</label></td>" +
                    $"</tr>" +
                    $"<tr>" +
                    $"<td>" +
                    $"<input id=\"sgnFilterShow_inpDevDescription\" name=\"sgnFilterShow_inpDevDescription\" type=\"text\" value=\"\" style=\"width:150px;\" />" +
                    $"<input id=\"sgnFilterShow_refDevDescription\" name=\"sgnFilterShow_refDevDescription\" type=\"hidden\" value=\"{GetColumnPositionToSearchParameterValue()}\" />" +
                    $"<input id=\"sgnFilterShow_kndDevDescription\" name=\"sgnFilterShow_kndDevDescription\" type=\"hidden\" value=\"{ChildNodeType_NotUsedSinceAutodetect}\" />" +
                    $"</td>" +
                    $"</tr>" +
                    $"</table>");

            }

            var htmlToShow = _htmlStringBuilder.ToString();
            return htmlToShow;
        }

        /// <summary>
        /// Renders the inline.
        /// </summary>
        /// <returns>
        /// InLine NetworkFilterDevicesSection html
        /// </returns>
        public string RenderInline() {
            // RenderInline shares the builder with Render, so it clears it too.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var title = Translate(1175);

            // if it's zero it means we didn't specify the description
            if (ColumnDescriptionPosition1Based == 0 && (ColumnPosition1BasedList == null || !ColumnPosition1BasedList.Any())) {
                _htmlStringBuilder
                    .Append($"<h6><span>{SanitizationHelper.Sanitize(title)}</span></h6>"
                            + "<span class=\"fbackerrors\">You must specify the position of description column!</span>");
            } else {
                _htmlStringBuilder
                    .Append(
                        $"<table id=\"sgnFilterShow_Devices\">"
                        + $"<tr>"
                        + $"<td style=\"padding:0\">{SanitizationHelper.Sanitize(title)}</td>"
                        + $"<td><input id=\"sgnFilterShow_inpDevDescription\" name=\"sgnFilterShow_inpDevDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />"
                        + $"<input id=\"sgnFilterShow_refDevDescription\" name=\"sgnFilterShow_refDevDescription\" type=\"hidden\" value=\"{GetColumnPositionToSearchParameterValue()}\" />" 
                        + $"<input id=\"sgnFilterShow_kndDevDescription\" name=\"sgnFilterShow_kndDevDescription\" type=\"hidden\" value=\"{ChildNodeType_NotUsedSinceAutodetect}\" />" 
                        + $"</td>"
                        + $"</tr>"
                        + $"</table>");
            }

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
        public NetworksFilterChildNodeType ChildNodeType_NotUsedSinceAutodetect { get; set; }

        /// <summary>
        /// Gets or sets the column description position.
        /// </summary>
        /// <value>
        /// The column description position.
        /// </value>
        public int ColumnDescriptionPosition1Based { get; set; }

        /// <summary>
        /// Gets or sets the column position1 based list.
        /// </summary>
        /// <value>
        /// The column position1 based list.
        /// </value>
        public List<int> ColumnPosition1BasedList { get; set; }

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        ///     Gets the column position.
        /// </summary>
        /// <returns></returns>
        private string GetColumnPositionToSearchParameterValue() {
            // A non-empty list wins, for example [3, 5] gives "3,5". Otherwise the single position
            // is used, and it may be "0". Both use current-culture ToString.
            return (ColumnPosition1BasedList != null) && (ColumnPosition1BasedList.Count > 0)
                ? string.Join(",", ColumnPosition1BasedList.Select(x => x.ToString()).ToArray())
                : ColumnDescriptionPosition1Based.ToString();
        }

        #endregion METHODS
    }
}
