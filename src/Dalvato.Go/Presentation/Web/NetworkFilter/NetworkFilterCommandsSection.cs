/*
 * Renders the commands block of the network filter as an HTML select. The list holds a
 * placeholder, a separator, one option per command and, when allowed, a group of on-demand
 * actions. The internal Render overload loads the lists and flags from a NetworkFilterCommandsDto
 * and then calls the parameterless Render. That method reads them, along with SelectedCommand, to
 * mark the chosen option. Each option value is a prefix letter, the delimiter and the id.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public sealed class NetworkFilterCommandsSection : NetworkFilterSection
    {
        /// <summary>
        /// Reused across calls and cleared at the start of Render, so each call returns only its
        /// own markup.
        /// </summary>
        private readonly StringBuilder _sb = new StringBuilder();
        public const string ActionPrefix = "A";
        public const string CommandPrefix = "C";
        /// <summary>
        /// Only the first element is used here, to join a prefix to an id.
        /// </summary>
        public static readonly char[] Delimiter = {'$'};
        private const string NoCommandSelected = "";
        private const string Separator = "----------------------";

        internal NetworkFilterCommandsSection()
        {
            // The empty value matches the placeholder's value, so an unset selection marks the
            // placeholder as selected.
            SelectedCommand = NoCommandSelected;
        }

        public CompactDeviceDto SelectedDevice { get; set; }
        public CompactDeviceDto[] SelectedDevices { get; set; }

        internal string SelectedCommand { get; set; }

        public override string Render()
        {
            _sb.Remove(0, _sb.Length);
            
            var commandsLabel = DictionaryConstants.COMMANDS.Translate(CultureInfo);
            var selectCommandLabel = Translate(1006);
            var selectActionLabel = DictionaryConstants.SELECT_AN_ACTION[CultureInfo];
            var filterAppliedText = SanitizationHelper.Sanitize("Commands filter applied");
            var image = "<img src=\"/media/img/Others/ActionSheduler/filter.gif\" alt=\"" + filterAppliedText + "\" name=\"imageCommandsFilterApplied\" id=\"imageCommandsFilterApplied\">" ;
            // The filter image is included only when the DTO reported the command list as
            // filtered.
            var filterCommandsImage = IsCommandListFiltered ? image : "" ;
            // The separator option carries the same empty value but never gets the selected
            // attribute.
            var noCommandSelectedAttr = SelectedCommand == NoCommandSelected ? "selected='selected' ": "";

            _sb.Append("<h6><span>" + SanitizationHelper.Sanitize(commandsLabel) + "</span></h6>\r\n" +
                "<table>\r\n" +
                "   <tr>\r\n" +
                "       <td class=\"FormInput\">\r\n" +
                "           <select id=\"DeviceCommandInstance\" name=\"DeviceCommandInstance\">\r\n" +
                "               <option value=\"\" "+ noCommandSelectedAttr +">"+ SanitizationHelper.Sanitize(selectCommandLabel) + "</option>\r\n" +
                "               <option value=\"\">"+SanitizationHelper.Sanitize(Separator)+"</option>");
                
			// Expects CommandsToRender to have been set by the overload below; on a null list this
			// loop would throw.
			foreach (IdNameDto<string, string> pair in CommandsToRender)
			{
                // Example: command id X7 gives the option value C$X7.
                var key = CommandPrefix + Delimiter[0] + pair.Id;
                // Ids starting with CUS40000 display only that prefix plus a trailing space; any
                // other id, including ones shorter than 8 characters, displays in full. Example:
                // id CUS40000123 with name Pump shows as CUS40000, two spaces, then Pump.
                var totalName = pair.Id.Length >= 8 && pair.Id.Substring(0, 8) == "CUS40000" ? "CUS40000 " : pair.Id;
                var selectedCommandIdAttr = SelectedCommand == key ? "selected='selected' " : "";
                
                _sb.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(key) + "\" "+ selectedCommandIdAttr + ">" +
                           SanitizationHelper.Sanitize(totalName) + " " + SanitizationHelper.Sanitize(pair.Name) + "</option>");
            }

            // The action group is skipped when actions are disabled or the list is empty, so no
            // orphan header or separator appears.
            if (DisplayActions && ActionsToRender.Any())
            {
                _sb.Append("<option value=\"\"></option>\r\n" +
                           "<option value=\"\">" + SanitizationHelper.Sanitize(selectActionLabel) + "</option>\r\n" +
                           "<option value=\"\">----------------------</option>");
               
                foreach (var pair in ActionsToRender)
                {
                    // Action values use the A prefix, for example id 12 gives A$12, which keeps
                    // them distinct from command values.
                    var key = ActionPrefix + Delimiter[0] + pair.Id;
                    var selectedActionAttr = SelectedCommand == key ? "selected='selected' " : "";
                    _sb.Append("<option value=\"" + key + "\" "+ selectedActionAttr +">" + SanitizationHelper.Sanitize(pair.Name) + "</option>");
                }
            }
            
            _sb.Append("       </select>\r\n" +               
                 "       "+ filterCommandsImage +"\r\n" +
                 "       </td>\r\n" +
                 "   </tr>\r\n" +
                 "</table>");

            return _sb.ToString();
        }       

        internal string Render(bool displayActions, NetworkFilterCommandsDto dto)
        {
            DisplayActions = displayActions;
            // A null dto yields empty lists and an unfiltered state, so rendering still produces a
            // select with only the placeholder and separator.
            CommandsToRender = dto?.CommandIdAndNames ?? new List<IdNameDto<string, string>>();
            ActionsToRender = dto?.OnDemandActionIdAndNames ?? new List<IdNameDto<int, string>>();
            IsCommandListFiltered = dto?.IsCommandListFiltered ?? false;

            return Render();
        }

        private List<IdNameDto<int, string>> ActionsToRender { get; set; }
        private List<IdNameDto<string, string>> CommandsToRender { get; set; }
        private bool DisplayActions { get; set; }
        private bool IsCommandListFiltered { get; set; }
    }
}
