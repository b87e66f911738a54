/*
 * Gathers service settings: the Ews enable switch, language and HTTPS port, then the twin life
 * test delay, interval, retry timeout and action duration, all four as time span settings.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsGenericServicesDto
    {
        public GenericSettingBooleanDto EwsEnabled { get; set; }
        public GenericSettingDropDownDto EwsLanguage { get; set; }
        public GenericSettingIntDto EwsHttpsPort { get; set; }

        public GenericSettingTimeSpanDto TwinLifeTestDelay { get; set; }
        public GenericSettingTimeSpanDto TwinLifeTestInterval { get; set; }
        public GenericSettingTimeSpanDto TwinLifeTestRetryTimeout { get; set; }
        public GenericSettingTimeSpanDto TwinLifeTestActionDuration { get; set; }
    }
}
