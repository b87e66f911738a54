/*
 * Prepares a filter-editing popup. It translates the header, buttons and resource type labels,
 * fills a language drop-down, and emits a script block defining global JavaScript arrays and
 * dictionaries of localized strings for client script. SetDto must be called before Page_Load,
 * because Page_Load reads the Interfaces and Cultures lists it stores; a null list throws when
 * iterated or projected. InitializeJsArrays builds the whole script in one StringBuilder, calling
 * helpers that append the interface array and two dictionary objects before the fixed selector,
 * resource and attribute arrays.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class PopupFilterAdaptive : WebUserControl
    {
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

        #region Public Nested Classes
        /// <summary>
        /// The drop-down binds to these properties by name: DataTextField "Name" and DataValueField
        /// "CultureCode" must match them.
        /// </summary>
        public sealed class CultureDto
        {
            #region Public Properties

            public string CultureCode { get; set; }

            public string Name { get; set; }

            #endregion
        }
        #endregion

        #region Private Static Methods
        /// <summary>
        /// Each double quote in the value becomes two single quotes so it cannot end the JavaScript
        /// string early; for example, Move "up" becomes Move ''up''. The entry is emitted with a
        /// trailing comma.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value)
        {
            return BuildDictionaryEntry(key, value.Replace("\"", "''"), false);
        }

        /// <summary>
        /// The last-entry overload does no quote replacement and omits the comma, so the callers
        /// replace the quotes of the final entry of a dictionary themselves.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry)
        {
            // Braces are not doubled here because they are not format placeholders; key "save"
            // with value "Save" gives "save":"Save", and without the comma when it is the last
            // entry.
            return string.Format(isLastEntry ? "\"{0}\":\"{1}\"" : "\"{0}\":\"{1}\",", key, value);
        }

        /// <summary>
        /// Writes global_interfaceArray =[{id:'1',display:'Name'},...]; names go through
        /// JavaScriptStringEncode, while ids are written as they are.
        /// </summary>
        private static void InitializeJsInterfaceArray(StringBuilder sb, List<IdNameDto<int, string>> interfaces)
        {
            sb.AppendLine();
            sb.Append("global_interfaceArray =[");

            foreach (var item in interfaces)
            {
                sb.AppendFormat("{{id:'{0}',display:'{1}'}},", item.Id, HttpUtility.JavaScriptStringEncode(item.Name));
            }

            // Removes the trailing comma after the last item; the guard keeps an empty list from
            // deleting the "[" and yields "[]".
            if (interfaces.Count > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append("];");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only stores the lists; nothing is rendered until Page_Load runs.
        /// </summary>
        public void SetDto(SubsidiaryAndAdaptiveFilterPopupDto dto)
        {
            Interfaces = dto.InterfaceIdAndNameList;
            Cultures = dto.CultureCodeAndNameList;
        }
        #endregion

        #region Private Properties

        private List<IdNameDto<int, string>> Interfaces { get; set; }

        private List<IdNameDto<string, string>> Cultures { get; set; }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            PopulateDdlLanguages(Cultures);
            InitializeJsArrays();
        }

        #region Private Methods

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            headerFilters.InnerText = DictionaryConstants.FILTERS[CultureInfo];
            btnPopUpFiltersSave.InnerText = Translate(DictionaryConstants.SAVE);
            btnPopUpFiltersClose.InnerText = Translate(DictionaryConstants.CANCEL);
            btnPopUpFiltersExit.InnerText = Translate(DictionaryConstants.EXIT);
            btnPopUpFiltersCopyFromDefault.InnerText = Translate(1169, 1);
            btnPopUpFiltersCopyFromDevice.InnerText = Translate(1170, 1);
            // Resource type labels are sanitized before being set as literal text.
            resource_selector_type_analog.Text = SanitizationHelper.Sanitize(DictionaryConstants.ANALOG[CultureInfo]);
            resource_selector_type_digital.Text = SanitizationHelper.Sanitize(DictionaryConstants.DIGITAL[CultureInfo]);
            resource_selector_type_status.Text = SanitizationHelper.Sanitize(DictionaryConstants.STATE[CultureInfo]);
            resource_selector_type_alarm.Text = SanitizationHelper.Sanitize(DictionaryConstants.ALARM[CultureInfo]);
        }

        private void InitializeJsArrays()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
            sb.AppendLine("//<![CDATA[\"");
            sb.AppendLine();

            // The interface array and both dictionaries are written first, then the fixed arrays
            // follow, all inside the same script block.
            InitializeJsInterfaceArray(sb, Interfaces);
            InitializeJsDictionaryArrays(sb, CultureInfo);

            sb.AppendLine();

            // Braces are doubled so AppendFormat emits literal { and }, producing e.g.
            // global_selectorTypes = [{ id: 'add', display: 'Add' }, { id: 'remove', display:
            // 'Remove'}];.
            sb.AppendFormat("global_selectorTypes = [{{ id: 'add', display: '{0}' }}, {{ id: 'remove', display: '{1}'}}];",
                SanitizationHelper.Sanitize(DictionaryConstants.ADD[CultureInfo]),
                SanitizationHelper.Sanitize(DictionaryConstants.REMOVE[CultureInfo]));

            sb.AppendLine();

            // The ids are fixed keys for client script; only the display texts are localized and
            // sanitized.
            sb.AppendFormat("global_resourceTypes = [{{ id: 'all', display: '{0}' }}, {{ id: 'analog', display: '{1}' }}, {{ id: 'digital', display: '{2}' }}, {{ id: 'status', display: '{3}' }}, {{ id: 'alarm', display: '{4}'}}];",
                SanitizationHelper.Sanitize(DictionaryConstants.ALL[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.ANALOG[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.DIGITAL[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.STATE[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.ALARM[CultureCode]));

            sb.AppendLine();

            sb.AppendFormat("global_interfaceAttributeArray = [{{ id: 'id', display: '{0}' }}, {{ id: 'name', display: '{1}'}}];",
                SanitizationHelper.Sanitize(DictionaryConstants.ID[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.NAME[CultureCode]));

            sb.AppendLine();

            sb.AppendFormat("global_deviceAttributeArray = [{{ id: 'name', display: '{0}' }}, {{ id: 'model', display: '{1}' }}, {{ id: 'address', display: '{2}'}}];",
                SanitizationHelper.Sanitize(DictionaryConstants.NAME[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.MODEL[CultureCode]),
                SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[CultureCode]));

            sb.AppendLine();
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");

            // The finished script replaces the literal's text in a single assignment.
            javascriptArrays.Text = sb.ToString();
        }

        /// <summary>
        /// Builds two JavaScript object literals, global_uiDictionary and global_nodesDictionary.
        /// Every entry except the last of each goes through the quote-replacing overload with a
        /// trailing comma. The last entry replaces its quotes inline and passes isLastEntry true,
        /// so no comma comes before "};".
        /// </summary>
        private void InitializeJsDictionaryArrays(StringBuilder sb, System.Globalization.CultureInfo c)
        {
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
            // Select and no-data texts are lower-cased and framed, so "Select" becomes "--- select
            // ---"; ToLower follows the current culture.
            sb.Append(BuildDictionaryEntry("select", string.Format("--- {0} ---", DictionaryConstants.SELECT[c].ToLower())));
            sb.Append(BuildDictionaryEntry("nodata", string.Format("--- {0} ---", DictionaryConstants.NO_DATA[c].ToLower())));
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
            sb.Append(BuildDictionaryEntry("tooltip_validation_resource_id", DictionaryConstants.RESOURCE_ID_VALIDATION_MESSAGE[c].Replace("\"", "''"), true));

            sb.Append("};");
            // The line break puts the second dictionary on its own line of the script.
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
            // The address entry closes global_nodesDictionary, so it takes the last-entry path
            // with its quotes replaced here.
            sb.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c].Replace("\"", "''"), true));
            sb.Append("};");
        }

        private void PopulateDdlLanguages(List<IdNameDto<string, string>> cultures)
        {
            // Items are cleared first so repeated loads do not append duplicate languages.
            dropDownListCultures.Items.Clear();
            dropDownListCultures.DataTextField = "Name";
            dropDownListCultures.DataValueField = "CultureCode";
            // Each IdNameDto is projected with Id as CultureCode and Name as Name, keeping the
            // order of the incoming list.
            dropDownListCultures.DataSource = cultures.Select(l => new CultureDto { CultureCode = l.Id, Name = l.Name }).ToList();
            dropDownListCultures.DataBind();
        }

        #endregion
    }
}
