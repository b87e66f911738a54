/*
 * One archive setting row keyed by RecordId, holding its name, a Value, a separate NewValue and an
 * IsEditable flag.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsArchiveParameterDto
    {
        public int RecordId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public string NewValue { get; set; }
        public bool IsEditable { get; set; }
    }
}
