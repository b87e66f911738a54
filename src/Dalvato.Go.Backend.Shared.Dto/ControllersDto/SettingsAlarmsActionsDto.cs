using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Actions;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Alarm actions settings page model.
    /// </summary>
    public class SettingsAlarmsActionsDto
    {
        public string SignalStrengthMessage { get; set; }
        public string TestActivationTimeSpanDescription { get; set; }

        public List<SettingsAlarmsActionsDeviceCoordinatesAndNameDto> DeviceCoordinateAndNames { get; set; }
        public List<SettingsAlarmsActionsBusinessActionTypeDescriptionDto> BusinessActionTypeAndDescriptions { get; set; }

        /// <summary>
        /// List of alarm actions for the default popup page of settings alerts -> actions
        /// </summary>
        public List<SendingActionDto> Actions { get; set; }

        /// <summary>
        /// Specify which action has been updated from the popup page pof Actions -> Edit
        /// To display properly the updated action by a specific page number
        /// </summary>
        public int? UpdatedActionId { get; set; }
    }
}
