/*
 * Fills the adaptive filter popup: translated labels on its server controls, a language dropdown,
 * and one script block that defines global JavaScript variables for client script. Page_Load runs
 * SetLabels, PopulateDdlLanguages and then InitializeJsArrays on every load. The script is built
 * in a single StringBuilder and holds the interface list, two translated string dictionaries, and
 * option lists for selector types, resource types and attributes. It is assigned unsanitized to
 * the javascriptArrays literal. Each part escapes text its own way: JavaScriptStringEncode for
 * interface names, quote replacement for dictionary values, and SanitizationHelper for option
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Network;
using System.Text;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class PopupFilterAdaptive : WebUserControl
    {
        /// <summary>
        /// Numeric dictionary text ids for the two copy buttons, passed to Translate with a second
        /// argument of 1 in SetLabels.
        /// </summary>
        private const short CopyFilterFromDefaultTextId = 1169;
        private const short CopyFilterFromDeviceTextId = 1170;

        /// <summary>
        /// Protected, so the page framework can assign the markup controls with matching ids to
        /// these fields.
        /// </summary>
        protected DropDownList dropDownListCultures;
        protected HtmlGenericControl headerFilters;
        protected Literal javascriptArrays;
        protected HtmlAnchor btnPopUpFiltersClose;
        protected HtmlAnchor btnPopUpFiltersSave;
        protected HtmlAnchor btnPopUpFiltersExit;
        protected HtmlAnchor btnPopUpFiltersCopyFromDefault;
        protected HtmlAnchor btnPopUpFiltersCopyFromDevice;
        protected Literal resource_selector_type_analog;
        protected Literal resource_selector_type_digital;
        protected Literal resource_selector_type_status;
        protected Literal resource_selector_type_alarm;

        #region JavaScript method

        /// <summary>
        /// Returns "key":"value" followed by a comma unless isLastEntry is set. Double quotes in
        /// the value are replaced with two single quotes so they cannot end the JavaScript string,
        /// and the value is Unicode-normalized. The key is inserted as given. For key save and
        /// value Say "hi", the result is "save":"Say ''hi''",.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry = false)
        {
            value = value.Replace("\"", "''");
            return isLastEntry ? "\"" + key + "\":\"" + value.Normalize() + "\"" : "\"" + key + "\":\"" + value.Normalize() + "\",";
        }

        /// <summary>
        /// Appends one {id,display} object per interface from ScheduledActions.GetInterfaces(). The
        /// name is JavaScript-string-encoded and the id is written as-is.
        /// </summary>
        private static void InitializeJsInterfaceArray(StringBuilder sb)
        {
            sb.AppendLine();
            sb.Append("global_interfaceArray =[");
            foreach (IGeneralNetwork ci in ScheduledActions.GetInterfaces())
                sb.AppendFormat("{{id:'{0}',display:'{1}'}},", ci.Coordinates.Id, HttpUtility.JavaScriptStringEncode(ci.Name));

            // Removes only the trailing comma. With no interfaces the last character is '[',
            // nothing is removed, and the output is global_interfaceArray =[];.
            if (sb[sb.Length - 1] == ',')
                sb.Remove(sb.Length - 1, 1);
            sb.Append("];");
        }

        #endregion JavaScript method

        #region Private methods

        /// <summary>
        /// Loads the available languages, places their culture codes and names into a list, and binds it to dropDownListCultures.
        /// </summary>
        private void PopulateDdlLanguages()
        {
            // Items are cleared before binding. DataTextField and DataValueField name the
            // CultureDto properties that are displayed and submitted.
            dropDownListCultures.Items.Clear();
			dropDownListCultures.DataTextField = "Name";
			dropDownListCultures.DataValueField = "CultureCode";

			// Maps each language's LanguageId to a culture code through DictionaryFacade; ToList
			// materializes the list before it becomes the data source.
			var dataTableCultures = Languages.Instance.Items.Select(l => new CultureDto()
            {
                CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(l.LanguageId),
                Name = l.Name
            }).ToList();

            dropDownListCultures.DataSource = dataTableCultures;
			dropDownListCultures.DataBind();
		}


        #endregion

        #region Protected methods

        /// <summary>
        /// There is no IsPostBack check, so the labels, the dropdown items and the script are
        /// rebuilt on every load, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            PopulateDdlLanguages();
            
            InitializeJsArrays();
        }

        protected override void SetImages()
        { }

        /// <summary>
        /// The header uses the dictionary entry indexed by CultureInfo, and the buttons use
        /// Translate. The literals get text already passed through SanitizationHelper, assigned to
        /// TextUnsanitized so it is not processed again.
        /// </summary>
        protected override void SetLabels()
        {
            headerFilters.InnerText = DictionaryConstants.FILTERS[CultureInfo];

            btnPopUpFiltersSave.InnerText = Translate(DictionaryConstants.SAVE);
            btnPopUpFiltersClose.InnerText = Translate(DictionaryConstants.CANCEL);
            btnPopUpFiltersExit.InnerText = Translate(DictionaryConstants.EXIT);
            btnPopUpFiltersCopyFromDefault.InnerText = Translate(CopyFilterFromDefaultTextId, 1);
            btnPopUpFiltersCopyFromDevice.InnerText = Translate(CopyFilterFromDeviceTextId, 1);

            // Set translations
            resource_selector_type_analog.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.ANALOG[CultureInfo]);
            resource_selector_type_digital.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.DIGITAL[CultureInfo]);
            resource_selector_type_status.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.STATE[CultureInfo]);
            resource_selector_type_alarm.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.ALARM[CultureInfo]);
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// The order of steps is the order of declarations in the emitted script: interfaces, the
        /// two dictionaries, then the selector, resource-type and attribute option arrays. All of
        /// it sits between CDATA comment markers.
        /// </summary>
        private void InitializeJsArrays()
        {
            var sb = new StringBuilder();
            sb.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
            sb.AppendLine(@"//<![CDATA[""");
            sb.AppendLine();
            InitializeJsInterfaceArray(sb);
            InitializeJsDictionaryArrays(sb, CultureInfo);
            sb.AppendLine();
            // Option ids such as 'add', 'remove', 'analog' and 'model' are fixed literals; only
            // the display text is translated and sanitized.
            sb.AppendFormat(@"global_selectorTypes = [{{ id: 'add', display: '{0}' }}, {{ id: 'remove', display: '{1}'}}];",
                                SanitizationHelper.Sanitize(DictionaryConstants.ADD[CultureInfo]),
                                SanitizationHelper.Sanitize(DictionaryConstants.REMOVE[CultureInfo]));
            sb.AppendLine();
            sb.AppendFormat(@"global_resourceTypes = [{{ id: 'all', display: '{0}' }}, {{ id: 'analog', display: '{1}' }}, {{ id: 'digital', display: '{2}' }}, {{ id: 'status', display: '{3}' }}, {{ id: 'alarm', display: '{4}'}}];",
                                SanitizationHelper.Sanitize(DictionaryConstants.ALL[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.ANALOG[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.DIGITAL[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.STATE[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.ALARM[CultureCode]));
            sb.AppendLine();
            sb.AppendFormat(@"global_interfaceAttributeArray = [{{ id: 'id', display: '{0}' }}, {{ id: 'name', display: '{1}'}}];",
                                SanitizationHelper.Sanitize(DictionaryConstants.ID[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.NAME[CultureCode]));
            sb.AppendLine();
            sb.AppendFormat(@"global_deviceAttributeArray = [{{ id: 'name', display: '{0}' }}, {{ id: 'model', display: '{1}' }}, {{ id: 'address', display: '{2}'}}];",
                                SanitizationHelper.Sanitize(DictionaryConstants.NAME[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.MODEL[CultureCode]),
                                SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[CultureCode]));
			sb.AppendLine();
            sb.AppendLine(@"//]]>");
            sb.AppendLine("</script>");

			// Assigned to TextUnsanitized because the string is itself script markup and must
			// reach the page unchanged.
			javascriptArrays.TextUnsanitized = sb.ToString();
        }

        /// <summary>
        /// Appends two object literals, global_uiDictionary and global_nodesDictionary, built from
        /// BuildDictionaryEntry calls. Only the final call in each passes true, which drops the
        /// trailing comma. An entry added after it must take over that flag.
        /// </summary>
        private void InitializeJsDictionaryArrays(StringBuilder sb, System.Globalization.CultureInfo c)
        {
            // Dictionary
            sb.AppendLine();
            sb.Append("global_uiDictionary = {");
            sb.Append(BuildDictionaryEntry("titleView", DictionaryConstants.VIEW[c]));
            sb.Append(BuildDictionaryEntry("titleEdit", DictionaryConstants.EDIT[c]));
            sb.Append(BuildDictionaryEntry("titleDeviceFilter", DictionaryConstants.DEVICE_FILTER[c]));
            sb.Append(BuildDictionaryEntry("save", DictionaryConstants.SAVE[c]));
            sb.Append(BuildDictionaryEntry("addSelector", DictionaryConstants.ADD_SELECTOR[c]));
            sb.Append(BuildDictionaryEntry("filter", DictionaryConstants.FILTER[c]));
            sb.Append(BuildDictionaryEntry("quickSet", DictionaryConstants.QUICK[c]));
            sb.Append(BuildDictionaryEntry("attribute", DictionaryConstants.ATTRIBUTE[c]));
            sb.Append(BuildDictionaryEntry("value", DictionaryConstants.VALUE[c]));
            sb.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            // These two values are lowercased and wrapped in dashes; for a SELECT text of "Select"
            // the entry becomes "--- select ---".
            sb.Append(BuildDictionaryEntry("select", "--- " + DictionaryConstants.SELECT[c].ToLower() + " ---"));
            sb.Append(BuildDictionaryEntry("nodata", "--- " + DictionaryConstants.NO_DATA[c].ToLower() + " ---"));
            sb.Append(BuildDictionaryEntry("filterlist", DictionaryConstants.LANGUAGE[c]));
            sb.Append(BuildDictionaryEntry("setvalue", DictionaryConstants.SET_VALUE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_up", DictionaryConstants.MOVE_UP[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_down", DictionaryConstants.MOVE_DOWN[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_add", DictionaryConstants.ADD[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_remove", DictionaryConstants.REMOVE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_edit", DictionaryConstants.EDIT[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_device_address", DictionaryConstants.DEVICE_ADDRESS_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_interface_id", DictionaryConstants.INTERFACE_ID_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_interface_name", DictionaryConstants.INTERFACE_NAME_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_resource_id", DictionaryConstants.RESOURCE_ID_VALIDATION_MESSAGE[c], true));
			sb.Append("};");

            sb.AppendLine();
            sb.Append("global_nodesDictionary = {");
            sb.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            sb.Append(BuildDictionaryEntry("selector", DictionaryConstants.SELECTOR[c]));
            sb.Append(BuildDictionaryEntry("device", DictionaryConstants.DEVICE[c]));
            sb.Append(BuildDictionaryEntry("resource", DictionaryConstants.RESOURCE[c]));
            sb.Append(BuildDictionaryEntry("id", DictionaryConstants.ID[c]));
            sb.Append(BuildDictionaryEntry("name", DictionaryConstants.NAME[c]));
            sb.Append(BuildDictionaryEntry("type", DictionaryConstants.TYPE[c]));
			sb.Append(BuildDictionaryEntry("model", DictionaryConstants.MODEL[c]));
            sb.Append(BuildDictionaryEntry("resourceTypes", DictionaryConstants.RESOURCE_TYPES[c]));
            sb.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c], true));
			sb.Append("};");
        }

        #endregion

        /// <summary>
        /// Binding rows for the culture dropdown; the property names must match the DataTextField
        /// and DataValueField strings set in PopulateDdlLanguages.
        /// </summary>
        public sealed class CultureDto
        {
            public string CultureCode { get; set; }
            public string Name { get; set; }
        }
    }
}
