namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using Dalvato.Go.Business.Commands;
    using Dalvato.Go.Business.Network;
    using Dalvato.Go.Business.Network.Physical;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Supervisor;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the commands section of the Network Filter UI.
    /// </summary>
    public sealed class NetworkFilterCommandsSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The action command prefix
        /// </summary>
        public const string ActionPrefix = "A";

        /// <summary>
        /// The command command prefix
        /// </summary>
        public const string CommandPrefix = "C";

        /// <summary>
        /// The no command selected
        /// </summary>
        private const string NoCommandSelected = "";

        /// <summary>
        /// The separator
        /// </summary>
        private const string Separator = "----------------------";

        /// <summary>
        /// The delimiter
        /// </summary>
        public static readonly char[] Delimiter = { '$' };

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterCommandsSection"/> class.
        /// </summary>
        internal NetworkFilterCommandsSection() {
            // The empty string means nothing is chosen, so the first Choose option is rendered as
            // selected.
            SelectedCommand = NoCommandSelected;
        }

        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// Renders the commands selection.
        /// </summary>
        /// <returns>
        /// An Html fragment containing the commands (and optionally the on demand actions) select
        /// </returns>
        public override string Render() {
            // The builder is shared across calls and is cleared so options are not duplicated.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var title = DictionaryConstants.COMMANDS[CultureInfo];
            // Only the placeholder option gets SELECTED when nothing is chosen; each command or
            // action option recomputes this flag for itself.
            var selectedCommand = SelectedCommand == NoCommandSelected ? "SELECTED " : string.Empty;
            var choose = Translate(1006);

            // Both the placeholder and the separator option have an empty value, so picking either
            // posts the same thing as no selection.
            _htmlStringBuilder.Append(
                $"<h6><span>{SanitizationHelper.Sanitize(title)}</span></h6>" +
                $"<table>" +
                $"<tr>" +
                $"<td class=\"FormInput\">" +
                $"<select id=\"DeviceCommandInstance\" name=\"DeviceCommandInstance\">" +
                $"<option value=\"\" {selectedCommand}>{SanitizationHelper.Sanitize(choose)}</option>" +
                $"<option value=\"\">{SanitizationHelper.Sanitize(Separator)}</option>");

            var customFilterIcon = string.Empty;
            var imgSrc = "<img src=\"/media/img/Others/ActionSheduler/filter.gif\" alt=\"" + SanitizationHelper.Sanitize("Commands filter applied") + "\" name=\"imageCommandsFilterApplied\" id=\"imageCommandsFilterApplied\">";

            // Priority: the SelectedDevices list wins, then the single SelectedDevice, then every
            // command of the site.
            IEnumerable<DeviceCommandDescriptor> commands;
            if (SelectedDevices != null) {
                // The filter icon appears only when the commands of the chosen devices differ in
                // count from all site commands; comparing counts alone means a subset of equal
                // size shows no icon.
                commands = GeneralHierarchyHelper.GetCommandsFromDevices(SelectedDevices).ToList();
                if (commands.Count() != TheSupervisor.Instance.CurrentSite.Commands.Count()) {
                    customFilterIcon = imgSrc;
                }
            } else {
                // Choose the correct commands (Device one or Site one)
                commands = (SelectedDevice != null ? ((CompactDevice)SelectedDevice).CommandDescriptors : TheSupervisor.Instance.CurrentSite.Commands);
            }

            foreach (var deviceCommandDescriptor in commands) {
                var id = SanitizationHelper.Sanitize(deviceCommandDescriptor.Id.ToString());
                // The option value is the prefix, the delimiter and the id, for example "C$12".
                // SelectedCommand must match this exact string for the option to be marked
                // selected.
                var commandOptionValue = $"{CommandPrefix}{Delimiter[0]}{id}";
                selectedCommand = SelectedCommand == commandOptionValue ? "SELECTED " : string.Empty;
                var commandName = CommandFormatter.GetCommandName(CultureInfo, deviceCommandDescriptor);
                _htmlStringBuilder.Append($"<option value=\"{commandOptionValue}\" {selectedCommand}>{id} {SanitizationHelper.Sanitize(commandName)}</option>");
            }

            if (DisplayActions) {
                // Only scheduled actions whose schedule is on demand are listed; other schedules
                // never appear here.
                var onDemandActions = ScheduledActions.Configuration.Actions.Where(a => a.Schedule.ScheduleAsObject is Business.ScheduledActions.Schedules.ScheduleOnDemand).ToList();

                if (onDemandActions.Any()) {
                    var selectAnAction = DictionaryConstants.SELECT_AN_ACTION[CultureInfo];
                    // A blank option, a heading and a dashed line separate the actions from the
                    // commands; all three post an empty value.
                    _htmlStringBuilder.Append($"<option value=\"\"></option><option value=\"\">{SanitizationHelper.Sanitize(selectAnAction)}</option><option value=\"\">----------------------</option>");

                    foreach (var action in onDemandActions) {
                        // Actions use the "A" prefix, for example "A$7", so a posted value can be
                        // split on '$' and told apart from a command.
                        var actionOptionValue = $"{ActionPrefix}{Delimiter[0].ToString(CultureInfo.InvariantCulture)}{action.Id}";
                        selectedCommand = SelectedCommand == actionOptionValue ? "SELECTED " : string.Empty;
                        _htmlStringBuilder.Append($"<option value=\"{actionOptionValue}\" {selectedCommand}>{SanitizationHelper.Sanitize(action.ActionName)}</option>");
                    }
                }
            }

            _htmlStringBuilder.Append($"</select>{customFilterIcon}</td></tr></table>");

            var htmlToShow = _htmlStringBuilder.ToString();
            return htmlToShow;
        }

        /// <summary>
        /// Renders the specified display actions.
        /// </summary>
        /// <param name="displayActions">if set to <c>true</c> [display actions].</param>
        /// <returns>the rendered html string</returns>
        internal string Render(bool displayActions) {
            // The flag persists on the instance, so a later plain Render() call reuses the last
            // value.
            DisplayActions = displayActions;
            return Render();
        }

        #endregion PUBLIC METHODS

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the option value of the selected command or action.
        /// An empty string means "No Command Selected".
        /// </summary>
        /// <value>
        /// The option value of the selected command.
        /// </value>
        internal string SelectedCommand { get; set; }

        /// <summary>
        /// Gets or sets the selected device.
        /// When set, the commands of the device are rendered, otherwise
        /// the commands in Site are rendered.
        /// </summary>
        /// <value>
        /// The selected device.
        /// </value>
        public PhysicalDevice SelectedDevice { get; set; }

        /// <summary>
        /// When non-null, this list takes precedence over SelectedDevice, even if it is empty.
        /// </summary>
        public ReadOnlyList<IGeneralDevice> SelectedDevices { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [display actions].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [display actions]; otherwise, <c>false</c>.
        /// </value>
        private bool DisplayActions { get; set; }

        #endregion PROPERTIES
    }
}
