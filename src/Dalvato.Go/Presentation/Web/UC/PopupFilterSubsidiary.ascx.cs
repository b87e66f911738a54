/*
 * Renders the subsidiary filter popup. It translates the static captions for the current culture,
 * binds the culture drop-down, and writes a script block that declares global JavaScript arrays
 * and dictionaries for the client-side filter editor. The data lists arrive through SetDto, which
 * has to run before Page_Load because Page_Load reads both lists on every request, postbacks
 * included. All generated script is built in one StringBuilder and placed in the javascriptArrays
 * literal, so the order of the Initialize* calls is the order of the declarations in the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupFilterSubsidiary : WebUserControl
    {
        /// <summary>
        /// Interface id/name pairs set by SetDto; each pair becomes one entry of
        /// global_interfaceArray.
        /// </summary>
        private List<IdNameDto<int, string>> Interfaces { get; set; }
        /// <summary>
        /// Culture code/name pairs set by SetDto; they are bound to dropDownListCultures, with Id
        /// used as the option value.
        /// </summary>
        private List<IdNameDto<string, string>> Cultures { get; set; }

        /// <summary>
        /// Runs on every load, so the labels, the culture list and the script are rebuilt on
        /// postbacks too.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            PopulateDdlLanguages(Cultures);
            InitializeJsArrays();
        }

        /// <summary>
        /// Sets the images.
        /// </summary>
        protected override void SetImages()
        {
            // do nothing...
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            // Looked up through the DictionaryConstants indexer with the culture rather than
            // through Translate.
            headerFiltersSub.InnerText = DictionaryConstants.FILTERS[CultureInfo];

            btnPopUpFiltersSaveSub.InnerText = Translate(DictionaryConstants.SAVE);
            btnPopUpFiltersCloseSub.InnerText = Translate(DictionaryConstants.CANCEL);
            btnPopUpFiltersExitSub.InnerText = Translate(DictionaryConstants.EXIT);
            btnPopUpFiltersCopyFromDefaultSub.InnerText = Translate(1169, 1);
            btnPopUpFiltersCopyFromDeviceSub.InnerText = Translate(1170, 1);

            resource_selector_type_analogSub.Text = DictionaryConstants.ANALOG[CultureInfo];
            resource_selector_type_digitalSub.Text = DictionaryConstants.DIGITAL[CultureInfo];
            resource_selector_type_statusSub.Text = DictionaryConstants.STATE[CultureInfo];
            resource_selector_type_alarmSub.Text = DictionaryConstants.ALARM[CultureInfo];
            resource_selector_type_parameterSub.Text = DictionaryConstants.PARAMETER[CultureInfo];
            resource_selector_type_commandSub.Text = DictionaryConstants.COMMAND[CultureInfo];

            warningParametersMessage.Text = DictionaryConstants.WARNING_ABOUT_TOO_FREQUENT_EEPROM_WRITINGS[CultureInfo];
        }

        private void InitializeJsArrays()
        {
            var sb = new StringBuilder();
            // The CDATA markers sit behind JavaScript line comments so the block parses both as
            // XHTML and as script.
            sb.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
            sb.AppendLine("//<![CDATA[\"");
            sb.AppendLine();

            // The interface array is written first, then the two dictionary objects, then the
            // fixed selector and attribute arrays below.
            InitializeJsInterfaceArray(sb, Interfaces);
            InitializeJsDictionayArrays(sb, CultureInfo);

            sb.AppendLine();
            // These display texts go through JavaScriptStringEncode instead of the quote
            // replacement BuildDictionaryEntry applies.
            sb.AppendFormat("global_selectorTypes = [{{ id: 'add', display: '{0}' }}, {{ id: 'remove', display: '{1}'}}];",
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.ADD[CultureInfo]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.REMOVE[CultureInfo]));

            sb.AppendLine();
            // The ids are fixed keys that the client script matches on; only the display texts
            // change with the culture.
            sb.AppendFormat(
                "global_resourceTypes = [{{ id: 'all', display: '{0}' }}, {{ id: 'analog', display: '{1}' }}, {{ id: 'digital', display: '{2}' }}, {{ id: 'status', display: '{3}' }}, {{ id: 'alarm', display: '{4}'}}];",
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.ALL[CultureCode]),
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.ANALOG[CultureCode]),
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.DIGITAL[CultureCode]),
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.STATE[CultureCode]),
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.ALARM[CultureCode]));

            sb.AppendLine();
            sb.AppendFormat("global_interfaceAttributeArray = [{{ id: 'id', display: '{0}' }}, {{ id: 'name', display: '{1}'}}];",
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.ID[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.NAME[CultureCode]));

            sb.AppendLine();
            sb.AppendFormat(
                "global_deviceAttributeArray = [{{ id: 'name', display: '{0}' }}, {{ id: 'model', display: '{1}' }}, {{ id: 'address', display: '{2}'}}];",
                HttpUtility.JavaScriptStringEncode(DictionaryConstants.NAME[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.MODEL[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.ADDRESS[CultureCode]));

            sb.AppendLine();
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");

            // The whole block replaces the literal's text in one assignment.
            javascriptArrays.Text = sb.ToString();
        }

        /// <summary>
        /// Turns each double quote into two single quotes so the value cannot close its
        /// double-quoted string; for example Say "Hi" becomes Say ''Hi''. It always writes a
        /// trailing comma, so it serves every entry except the last.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value)
        {
            return BuildDictionaryEntry(key, value.Replace("\"", "''"), false);
        }

        /// <summary>
        /// Writes "key":"value" with a trailing comma unless isLastEntry is true; for example
        /// ("save", "Save", false) gives "save":"Save",. This overload leaves the value untouched,
        /// so callers that pass isLastEntry do the quote replacement themselves.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry)
        {
            return String.Format(isLastEntry ? "\"{0}\":\"{1}\"" : "\"{0}\":\"{1}\",", key, value);
        }

        /// <summary>
        /// Must be called before Page_Load, which reads both lists; the lists are stored as
        /// references, not copied.
        /// </summary>
        public void SetDto(SubsidiaryAndAdaptiveFilterPopupDto dto)
        {
            Interfaces = dto.InterfaceIdAndNameList;
            Cultures = dto.CultureCodeAndNameList;
        }

        /// <summary>
        /// Writes one {id,display} object per interface with a comma after each, then drops the
        /// final comma. With the interfaces (1, "A") and (2, "B"), the output is
        /// global_interfaceArray =[{id:'1',display:'A'},{id:'2',display:'B'}];.
        /// </summary>
        private static void InitializeJsInterfaceArray(StringBuilder sb, List<IdNameDto<int, string>> interfaces)
        {
            sb.AppendLine();
            sb.Append("global_interfaceArray =[");
            foreach (var iface in interfaces)
            {
                sb.AppendFormat("{{id:'{0}',display:'{1}'}},", iface.Id, HttpUtility.JavaScriptStringEncode(iface.Name));
            }

            // The guard makes an empty list give [] instead of cutting off the opening bracket.
            if (interfaces.Count > 0)
                sb.Remove(sb.Length - 1, 1);
            sb.Append("];");
        }

        /// <summary>
        /// Builds two object literals: global_uiDictionary for the editor's titles, buttons and
        /// tooltips, and global_nodesDictionary for node and attribute names. Every entry but the
        /// last in each object goes through the two-argument BuildDictionaryEntry. The last entry
        /// uses the three-argument overload so the object closes without a trailing comma.
        /// </summary>
        private void InitializeJsDictionayArrays(StringBuilder sb, CultureInfo c)
        {
            sb.AppendLine();
            sb.Append("global_uiDictionary = {");
            sb.Append(BuildDictionaryEntry("titleView", DictionaryConstants.VIEW[c]));
            sb.Append(BuildDictionaryEntry("titleEdit", DictionaryConstants.EDIT[c]));
            sb.Append(BuildDictionaryEntry("titleDeviceFilter", DictionaryConstants.DEVICE_FILTER[c]));
            sb.Append(BuildDictionaryEntry("titleSubsidiaryFilterInput", DictionaryConstants.SUBSIDIARY_INPUT_FILTER[c]));
            sb.Append(BuildDictionaryEntry("titleSubsidiaryFilterOutput", DictionaryConstants.SUBSIDIARY_OUTPUT_FILTER[c]));
            sb.Append(BuildDictionaryEntry("save", DictionaryConstants.SAVE[c]));
            sb.Append(BuildDictionaryEntry("addSelector", DictionaryConstants.ADD_SELECTOR[c]));
            sb.Append(BuildDictionaryEntry("filter", DictionaryConstants.FILTER[c]));
            sb.Append(BuildDictionaryEntry("quickSet", DictionaryConstants.QUICK[c]));
            sb.Append(BuildDictionaryEntry("attribute", DictionaryConstants.ATTRIBUTE[c]));
            sb.Append(BuildDictionaryEntry("value", DictionaryConstants.VALUE[c]));
            sb.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            // Lower-cased with the current culture and framed as a placeholder; for example Select
            // becomes --- select ---.
            sb.Append(BuildDictionaryEntry("select", String.Format("--- {0} ---", DictionaryConstants.SELECT[c].ToLower())));
            sb.Append(BuildDictionaryEntry("nodata", String.Format("--- {0} ---", DictionaryConstants.NO_DATA[c].ToLower())));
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
            // The quote replacement is done inline here because the three-argument overload does
            // not do it.
            sb.Append(BuildDictionaryEntry("tooltip_validation_resource_id", DictionaryConstants.RESOURCE_ID_VALIDATION_MESSAGE[c].Replace("\"", "''"), true));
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
            sb.Append(BuildDictionaryEntry("label", DictionaryConstants.LABEL[c]));
            sb.Append(BuildDictionaryEntry("resourceTypes", DictionaryConstants.RESOURCE_TYPES[c]));
            // This is the last entry, so it has no trailing comma, and its quotes are replaced
            // inline like the last uiDictionary entry.
            sb.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c].Replace("\"", "''"), true));
            sb.Append("};");
        }

        /// <summary>
        /// Clears any existing items, then copies each culture pair into a CultureDto so the binder
        /// can find the Name and CultureCode properties named by DataTextField and DataValueField.
        /// </summary>
        private void PopulateDdlLanguages(List<IdNameDto<string, string>> cultures)
        {
            dropDownListCultures.Items.Clear();
            dropDownListCultures.DataTextField = "Name";
            dropDownListCultures.DataValueField = "CultureCode";

            dropDownListCultures.DataSource = cultures.Select(l => new CultureDto { CultureCode = l.Id, Name = l.Name }).ToList();
            dropDownListCultures.DataBind();
        }

        /// <summary>
        /// Binding shape for the culture drop-down; its property names must match the DataTextField
        /// and DataValueField strings, so renaming either one breaks the binding at run time.
        /// </summary>
        public sealed class CultureDto
        {
            public string CultureCode { get; set; }
            public string Name { get; set; }
        }
    }
}
