namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the maintenance section of the Network Filter UI.
    /// </summary>
    public class NetworkFilterMaintenanceSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterMaintenanceSection"/> class.
        /// </summary>
        public NetworkFilterMaintenanceSection() { }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Gets or sets a value indicating whether [show as checkbox].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show as checkbox]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAsCheckbox { get; set; }

        /// <summary>
        /// Gets or sets the selected option.
        /// </summary>
        /// <value>
        /// The selected option.
        /// </value>
        public FilterMaintenanceOption SelectedOption { get; set; } = FilterMaintenanceOption.ShowActivated;

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <returns>the rendered html string</returns>
        public override string Render() {
            // The builder is cleared so each render starts empty.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var title = Translate(DictionaryConstants.OUT_OF_NETWORK);

            _htmlStringBuilder.Append($"<h6 class=\"sgnFilterShow_Maintenance_header\"><span id=\"\">{SanitizationHelper.Sanitize(title)}</span></h6><table id=\"sgnFilterShow_Maintenance\"><tr>");

            // Checkbox mode ignores SelectedOption entirely and always starts unchecked.
            if (ShowAsCheckbox) {

                var hideOfflineResources = Translate(DictionaryConstants.HIDE_OFFLINE_RESOURCES);
                _htmlStringBuilder.Append($"<td><input type=\"checkbox\" name=\"sgnFilterShow_chkOnlineOnly\" id=\"sgnFilterShow_chkOnlineOnly\"/></td><td><label for=\"sgnFilterShow_chkOnlineOnly\">{SanitizationHelper.Sanitize(hideOfflineResources)}</label></td>");

            } else {
                // The selected attribute is placed on the option matching SelectedOption.
                var showAll = SelectedOption == FilterMaintenanceOption.ShowAll ? "selected=\"selected\"" : "";
                var showActivated = SelectedOption == FilterMaintenanceOption.ShowActivated ? "selected=\"selected\"" : "";
                var showNotActivated = SelectedOption == FilterMaintenanceOption.ShowNotActivated ? "selected=\"selected\"" : "";

                var ShowAllText = Translate(DictionaryConstants.ALL);
                var ShowActivatedText = Translate(1171);
                var ShowNotActivatedText = Translate(1172);

                // The browser's choice follows SelectedOption.
                _htmlStringBuilder.Append($"<td><select id=\"sgnFilterShow_selMaintenance\" name=\"sgnFilterShow_selMaintenance\"><option value=\"all\" {showAll}>{SanitizationHelper.Sanitize(ShowAllText)}</option><option value=\"act\" {showActivated}>{SanitizationHelper.Sanitize(ShowActivatedText)}</option><option value=\"dis\" {showNotActivated}>{SanitizationHelper.Sanitize(ShowNotActivatedText)}</option></select></td>");
            }

            // The trailing space after the table is part of the returned markup.
            _htmlStringBuilder.Append("</tr></table> ");

            var htmlToShow = _htmlStringBuilder.ToString();
            return htmlToShow;
        }

        #endregion PUBLIC METHODS

        /// <summary>
        /// The different types of Filter Maintenance options
        /// </summary>
        public enum FilterMaintenanceOption {
            // Show All network resources
            ShowAll = 1,

            // Hide the network resources which are not activated
            ShowActivated = 2,

            // Hide the network resources which are activated
            ShowNotActivated = 3
        };
    }
}
