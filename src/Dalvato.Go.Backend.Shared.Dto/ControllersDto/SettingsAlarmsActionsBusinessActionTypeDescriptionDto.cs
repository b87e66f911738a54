/*
 * Pairs a business action type with its description text, both held as strings.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsAlarmsActionsBusinessActionTypeDescriptionDto
    {
        public string Type { get; set; }
        public string Description { get; set; }
    }
}
