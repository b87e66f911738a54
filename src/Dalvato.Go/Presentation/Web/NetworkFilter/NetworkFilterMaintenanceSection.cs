using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// Renders the out-of-network filter either as a single online-only checkbox or as a three-way
    /// select.
    /// </summary>
    public class NetworkFilterMaintenanceSection : NetworkFilterSection
    {
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// Utilizzato per rendere solo la checkbox in INLINE
        /// </summary>
        public bool ShowAsCheckbox { get; set; }

        /// <summary>
        /// Opzioni sulla ricerca filtrata dei driver
        /// </summary>
        public enum FilterMaintenanceOption
        {
            /// <summary>
            /// Nessun filtro - tutti i driver
            /// </summary>
            ShowAll = 1,

            /// <summary>
            /// Mostrare solo i driver attivi
            /// </summary>
            ShowActivated = 2,

            /// <summary>
            /// Mostrare solo i driver in manutenzione
            /// </summary>
            ShowNotActivated = 3
        }

        /// <summary>
        /// Defaults to showing activated drivers.
        /// </summary>
        public FilterMaintenanceOption SelectedOption { get; set; } = FilterMaintenanceOption.ShowActivated;

        public override string Render()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            string sOutofNetwork = Translate(DictionaryConstants.OUT_OF_NETWORK);
            string sAll = Translate(DictionaryConstants.ALL);
            string sActivated = Translate(1171);
            string sMaintenanceOnly = Translate(DictionaryConstants.MAINTENANCE_ONLY);


            //READ: Lasciare id=\"\" per evitare il wrapping di jqueryui che causa problemi col banner spostandoli in alto
            _htmlStringBuilder.Append("<h6 class=\"sgnFilterShow_Maintenance_header\"><span id=\"\">" + SanitizationHelper.Sanitize(sOutofNetwork) + "</span></h6>"
                + "<table id=\"sgnFilterShow_Maintenance\"><tr>");

            if (ShowAsCheckbox)
            {
                string sHideOfflineResources = Translate(DictionaryConstants.HIDE_OFFLINE_RESOURCES);

                // The checkbox is rendered unchecked; SelectedOption is ignored in this mode.
                _htmlStringBuilder.Append("<td><input type=\"checkbox\" name=\"sgnFilterShow_chkOnlineOnly\" id=\"sgnFilterShow_chkOnlineOnly\"/></td>"
                + "<td><label for=\"sgnFilterShow_chkOnlineOnly\">" + SanitizationHelper.Sanitize(sHideOfflineResources) + "</label></td>");
            }
            else
            {
                string allChecked = SelectedOption == FilterMaintenanceOption.ShowAll ? "selected=\"selected\"" : "";
                string actChecked = SelectedOption == FilterMaintenanceOption.ShowActivated ? "selected=\"selected\"" : "";
                string disChecked = SelectedOption == FilterMaintenanceOption.ShowNotActivated ? "selected=\"selected\"" : "";

                // The option matching SelectedOption is marked with selected="selected".
                _htmlStringBuilder.Append("<td><select id=\"sgnFilterShow_selMaintenance\" name=\"sgnFilterShow_selMaintenance\">"
                + "<option value=\"all\" " + allChecked + "/>" + SanitizationHelper.Sanitize(sAll) + "</option>"
                + "<option value=\"act\" " + actChecked + "/>" + SanitizationHelper.Sanitize(sActivated) + "</option>"
                + "<option value=\"dis\" " + disChecked + "/>" + SanitizationHelper.Sanitize(sMaintenanceOnly) + "</option>"
                +"</select>"
                +"</td>");
            }

            _htmlStringBuilder.Append("</tr>"
                + "</table> ");
            return _htmlStringBuilder.ToString();
        }
    }
}
