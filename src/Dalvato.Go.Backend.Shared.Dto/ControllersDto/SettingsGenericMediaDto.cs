/*
 * Gathers the media settings page. Primary and secondary media for email and phone are drop-downs,
 * followed by dial-up settings for PSTN, GSM and GPRS and one status entry per medium. The
 * settings use the generic setting types, while the status entries use
 * SettingsGenericMediaStatusDto, defined below.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsGenericMediaDto
    {
        public GenericSettingDropDownDto EMailPrimaryMedium { get; set; }
        public GenericSettingDropDownDto EMailSecondaryMedium { get; set; }
        public GenericSettingDropDownDto PhonePrimaryMedium { get; set; }
        public GenericSettingDropDownDto PhoneSecondaryMedium { get; set; }

        /// <summary>
        /// Each dial-up group starts with its enable flag; PSTN and GSM then carry a number,
        /// password and user, while GPRS carries only an APN.
        /// </summary>
        public GenericSettingBooleanDto PstnDialUpEnabled { get; set; }
        public GenericSettingStringDto PstnDialUpPhoneNumber { get; set; }
        public GenericSettingStringDto PstnDialUpPassword { get; set; }
        public GenericSettingStringDto PstnDialUpUser { get; set; }

        public GenericSettingBooleanDto EnableGsmDialUp { get; set; }
        public GenericSettingStringDto GsmDialUpPhoneNumber { get; set; }
        public GenericSettingStringDto GsmDialUpPassword { get; set; }
        public GenericSettingStringDto GsmDialUpUser { get; set; }

        public GenericSettingBooleanDto EnableGprsDialUp { get; set; }
        public GenericSettingStringDto GprsApn { get; set; }

        /// <summary>
        /// Seven status entries, one per medium, each with a translated type, a name and an ok
        /// flag.
        /// </summary>
        public SettingsGenericMediaStatusDto Ethernet { get; set; }
        public SettingsGenericMediaStatusDto GPRSDialUp { get; set; }
        public SettingsGenericMediaStatusDto GSMDialUp { get; set; }
        public SettingsGenericMediaStatusDto PhoneGSM { get; set; }
        public SettingsGenericMediaStatusDto PhonePSTN { get; set; }
        public SettingsGenericMediaStatusDto PSTNDialUp { get; set; }
        public SettingsGenericMediaStatusDto SMS { get; set; }
    }

    public class SettingsGenericMediaStatusDto
    {
        public string MediumTypeTranslated { get; set; }
        public bool MediumOk { get; set; }
        public string MediumName { get; set; }
    }
}
