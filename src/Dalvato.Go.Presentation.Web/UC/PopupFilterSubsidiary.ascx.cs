/*
 * Renders the subsidiary filter popup. It localises the popup's header, buttons and resource-type
 * captions, fills the language drop-down, and writes a script block of global JavaScript arrays
 * and dictionaries into a literal for the client-side filter editor. One StringBuilder assembles
 * the script in a fixed order: the interface list, then the UI and node dictionaries, then the
 * selector, resource-type and attribute arrays. Display texts reach the script either through
 * HttpUtility.JavaScriptStringEncode or through BuildDictionaryEntry's quote replacement, while
 * interface IDs are inserted as they are.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class PopupFilterSubsidiary : WebUserControl
    {
        #region Controls

        protected GeneralMessage warningParametersMessage;
        protected DropDownList dropDownListCultures;
        protected HtmlGenericControl headerFiltersSub;
        protected Literal javascriptArrays;
        protected HtmlAnchor btnPopUpFiltersCloseSub;
        protected HtmlAnchor btnPopUpFiltersSaveSub;
        protected HtmlAnchor btnPopUpFiltersExitSub;
        protected HtmlAnchor btnPopUpFiltersCopyFromDefaultSub;
        protected HtmlAnchor btnPopUpFiltersCopyFromDeviceSub;
        protected Literal resource_selector_type_analogSub;
        protected Literal resource_selector_type_digitalSub;
        protected Literal resource_selector_type_statusSub;
        protected Literal resource_selector_type_alarmSub;
        protected Literal resource_selector_type_parameterSub;
        protected Literal resource_selector_type_commandSub;

        #endregion

        #region Protected methods

        /// <summary>
        /// All three steps run on every request, postbacks included, so the labels, the language
        /// list and the script are rebuilt from the current culture each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            PopulateDdlLanguages();
            InitializeJsArrays();
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Most texts are looked up directly by culture, while the button captions go through
        /// Translate.
        /// </summary>
        protected override void SetLabels()
        {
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

        #endregion

        #region Private methods

        /// <summary>
        /// Double quotes in the value are swapped for two single quotes so they cannot end the
        /// JavaScript string early. The three-argument overload does no escaping, so the callers
        /// replace the quotes of an entry built with it directly themselves.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value)
        {
            return BuildDictionaryEntry(key, value.Replace("\"", "''"), false);
        }

        /// <summary>
        /// Emits one "key":"value" pair of a JavaScript object literal, with a trailing comma
        /// unless it is the last entry. For example, ("save", "Save", false) gives "save":"Save",.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry)
        {
            string entryFormat = (isLastEntry ? "\"{0}\":\"{1}\"" : "\"{0}\":\"{1}\",");
            return string.Format(entryFormat, key, value);
        }

        /// <summary>
        /// Writes the interface list as an array of {id, display} objects. Names go through
        /// JavaScriptStringEncode into single-quoted strings.
        /// </summary>
        private static void InitializeJsInterfaceArray(StringBuilder sb)
        {
            //General interface array used to fill filter lists
            sb.AppendLine();
            // Produces text such as global_interfaceArray =[{id:'3',display:'Pump'}]; where every
            // item is written with a comma and the final one is trimmed. With no interfaces the
            // last character is the opening bracket, nothing is removed, and an empty array []
            // results.
            sb.Append("global_interfaceArray =[");
            foreach (CompactInterface interf in ScheduledActions.GetInterfaces())
                sb.AppendFormat("{{id:'{0}',display:'{1}'}},", interf.Id, HttpUtility.JavaScriptStringEncode(interf.Name));

            //Remove last ",":
            if (sb[sb.Length - 1] == ',')
                sb.Remove(sb.Length - 1, 1);

            sb.Append("];");
        }

        /// <summary>
        /// The interface and dictionary writers append to this same builder, so their output sits
        /// between the script tags in call order.
        /// </summary>
        private void InitializeJsArrays()
        {
            StringBuilder jsScript = new StringBuilder();

            jsScript.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
            jsScript.AppendLine("//<![CDATA[\"");

            jsScript.AppendLine();
            InitializeJsInterfaceArray(jsScript);
            InitializeJsDictionayArrays(jsScript, CultureInfo);

            jsScript.AppendLine();
            // These display texts go through JavaScriptStringEncode instead of the quote
            // replacement that BuildDictionaryEntry applies.
            jsScript.AppendFormat("global_selectorTypes = [{{ id: 'add', display: '{0}' }}, {{ id: 'remove', display: '{1}'}}];", HttpUtility.JavaScriptStringEncode(DictionaryConstants.ADD[CultureInfo]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.REMOVE[CultureInfo]));
            jsScript.AppendLine();
            // Only the display texts vary with the language; the ids are fixed strings the client
            // matches on. The resource-type list offers all, analog, digital, status and alarm.
            jsScript.AppendFormat("global_resourceTypes = [{{ id: 'all', display: '{0}' }}, {{ id: 'analog', display: '{1}' }}, {{ id: 'digital', display: '{2}' }}, {{ id: 'status', display: '{3}' }}, {{ id: 'alarm', display: '{4}'}}];", HttpUtility.JavaScriptStringEncode(DictionaryConstants.ALL[CultureCode]), 
                                                                                                                                                                                        HttpUtility.JavaScriptStringEncode(DictionaryConstants.ANALOG[CultureCode]), 
                                                                                                                                                                                        HttpUtility.JavaScriptStringEncode(DictionaryConstants.DIGITAL[CultureCode]), 
                                                                                                                                                                                        HttpUtility.JavaScriptStringEncode(DictionaryConstants.STATE[CultureCode]), 
                                                                                                                                                                                        HttpUtility.JavaScriptStringEncode(DictionaryConstants.ALARM[CultureCode]));
            jsScript.AppendLine();
            jsScript.AppendFormat("global_interfaceAttributeArray = [{{ id: 'id', display: '{0}' }}, {{ id: 'name', display: '{1}'}}];", HttpUtility.JavaScriptStringEncode(DictionaryConstants.ID[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.NAME[CultureCode]));
            jsScript.AppendLine();
            jsScript.AppendFormat("global_deviceAttributeArray = [{{ id: 'name', display: '{0}' }}, {{ id: 'model', display: '{1}' }}, {{ id: 'address', display: '{2}'}}];", HttpUtility.JavaScriptStringEncode(DictionaryConstants.NAME[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.MODEL[CultureCode]), HttpUtility.JavaScriptStringEncode(DictionaryConstants.ADDRESS[CultureCode]));
            
            jsScript.AppendLine();
            jsScript.AppendLine("//]]>");
            jsScript.AppendLine("</script>");

            // Assigning Text replaces whatever the literal held, so each request writes one fresh
            // script block rather than adding another.
            javascriptArrays.Text = jsScript.ToString();
        }

        /// <summary>
        /// Writes global_uiDictionary and global_nodesDictionary as object literals keyed by the
        /// names the client script reads. Every entry but the last uses the two-argument overload,
        /// which adds the separating comma. The final entry of each object uses the three-argument
        /// overload with true, so the object closes without a trailing comma before }.
        /// </summary>
        private void InitializeJsDictionayArrays(StringBuilder sb, CultureInfo c)
        {
            sb.AppendLine();
            sb.Append("global_uiDictionary = {");
            
            sb.Append(BuildDictionaryEntry("titleView"                , DictionaryConstants.VIEW[c]));
            sb.Append(BuildDictionaryEntry("titleEdit"                , DictionaryConstants.EDIT[c]));
            sb.Append(BuildDictionaryEntry("titleDeviceFilter"        , DictionaryConstants.DEVICE_FILTER[c]));
            sb.Append(BuildDictionaryEntry("titleSubsidiaryFilterInput" , DictionaryConstants.SUBSIDIARY_INPUT_FILTER[c]));
            sb.Append(BuildDictionaryEntry("titleSubsidiaryFilterOutput", DictionaryConstants.SUBSIDIARY_OUTPUT_FILTER[c]));
            sb.Append(BuildDictionaryEntry("save"                     , DictionaryConstants.SAVE[c]));
            sb.Append(BuildDictionaryEntry("addSelector"              , DictionaryConstants.ADD_SELECTOR[c]));
            sb.Append(BuildDictionaryEntry("filter"                   , DictionaryConstants.FILTER[c]));
            sb.Append(BuildDictionaryEntry("quickSet"                 , DictionaryConstants.QUICK[c]));
            sb.Append(BuildDictionaryEntry("attribute"                , DictionaryConstants.ATTRIBUTE[c]));
            sb.Append(BuildDictionaryEntry("value"                    , DictionaryConstants.VALUE[c]));
            sb.Append(BuildDictionaryEntry("interface"                , DictionaryConstants.INTERFACE[c]));
            // The select and nodata texts are lower-cased and framed by dashes, so "Select"
            // becomes "--- select ---".
            sb.Append(BuildDictionaryEntry("select"                   , string.Format("--- {0} ---", DictionaryConstants.SELECT[c].ToLower())));
            sb.Append(BuildDictionaryEntry("nodata"                   , string.Format("--- {0} ---", DictionaryConstants.NO_DATA[c].ToLower())));
            sb.Append(BuildDictionaryEntry("filterlist"               , DictionaryConstants.LANGUAGE[c]));
            sb.Append(BuildDictionaryEntry("setvalue"                 , DictionaryConstants.SET_VALUE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_up"          , DictionaryConstants.MOVE_UP[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_down"        , DictionaryConstants.MOVE_DOWN[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_add"         , DictionaryConstants.ADD[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_remove"      , DictionaryConstants.REMOVE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_node_edit"        , DictionaryConstants.EDIT[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_device_address", DictionaryConstants.DEVICE_ADDRESS_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_interface_id", DictionaryConstants.INTERFACE_ID_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_interface_name", DictionaryConstants.INTERFACE_NAME_VALIDATION_MESSAGE[c]));
            sb.Append(BuildDictionaryEntry("tooltip_validation_resource_id", DictionaryConstants.RESOURCE_ID_VALIDATION_MESSAGE[c].Replace("\"", "''"), true));
            sb.Append("};");
            
            sb.AppendLine();
            sb.Append("global_nodesDictionary = {");

            sb.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            sb.Append(BuildDictionaryEntry("selector" , DictionaryConstants.SELECTOR[c]));
            sb.Append(BuildDictionaryEntry("device" , DictionaryConstants.DEVICE[c]));
            sb.Append(BuildDictionaryEntry("resource" , DictionaryConstants.RESOURCE[c]));
            sb.Append(BuildDictionaryEntry("id" , DictionaryConstants.ID[c]));
            sb.Append(BuildDictionaryEntry("name", DictionaryConstants.NAME[c]));
            sb.Append(BuildDictionaryEntry("type", DictionaryConstants.TYPE[c]));
            sb.Append(BuildDictionaryEntry("model", DictionaryConstants.MODEL[c]));
            sb.Append(BuildDictionaryEntry("label"   , DictionaryConstants.LABEL[c]));
            sb.Append(BuildDictionaryEntry("resourceTypes"   , DictionaryConstants.RESOURCE_TYPES[c]));
            sb.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c].Replace("\"", "''"), true));

            sb.Append("};");
        }

        /// <summary>
        /// The items are cleared before binding. DataTextField and DataValueField name CultureDto
        /// properties, so the drop-down shows each language name and posts its culture code.
        /// </summary>
        private void PopulateDdlLanguages()
        {
            dropDownListCultures.Items.Clear();
            dropDownListCultures.DataTextField = "Name";
            dropDownListCultures.DataValueField = "CultureCode";
            // Each language becomes a CultureDto whose culture code DictionaryFacade derives from
            // the language ID; ToList runs the projection before DataBind.
            dropDownListCultures.DataSource = Dictionary.Languages.Instance.Items.Select(l => new CultureDto { CultureCode = Dictionary.DictionaryFacade.GetCultureCodeFromLanguageID(l.LanguageId), Name = l.Name }).ToList();
            dropDownListCultures.DataBind();
        }

        #endregion

        #region Public class

        /// <summary>
        /// Binding target for the language drop-down. Its property names must match the strings set
        /// as DataTextField and DataValueField, or DataBind cannot find them.
        /// </summary>
        public sealed class CultureDto
        {
            public string CultureCode { get; set; }

            public string Name { get; set; }
        }

        #endregion
    }
}
