/*
 * Gathers system settings: the default language, the web server HTTPS port and the pull mode data
 * transfer port, followed by the email life test settings.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsGenericSystemDto
    {
        public GenericSettingDropDownDto SystemDefaultLanguage { get; set; }
        public GenericSettingIntDto WebServerHttpsPort { get; set; }
        public GenericSettingIntDto DataTransferPullModeServerPort { get; set; }

        // Email life test
        public GenericSettingTimeSpanDto EmailLifeTestStartingHour { get; set; }
        /// <summary>
        /// Unlike the starting hour, which is a time span, the interval is an integer setting with
        /// no unit stated.
        /// </summary>
        public GenericSettingIntDto EmailLifeTestInterval { get; set; }
        public GenericSettingStringDto EmailLifeTestRecipient { get; set; }
        public GenericSettingBooleanDto EmailLifeTestVisible { get; set; }

    }
}
