/*
 * Gathers the alarm settings page. Signal strength and the default SMS and email texts are plain
 * strings. Typed generic settings then cover default recipients, twin alarm timing, the emergency
 * recipient, the SMS alphabet, the field strength threshold and the system mail server account.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsGenericAlarmsDto
    {
        public string SignalStrength { get; set; }
        public string DefaultSmsText { get; set; }
        public string DefaultEmailText { get; set; }
        public GenericSettingStringDto DefaultPhoneNumber { get; set; }
        public GenericSettingStringDto DefaultEmailAddress { get; set; }

        /// <summary>
        /// The twin alarm retry timeout and action duration are time span settings, not integers.
        /// </summary>
        public GenericSettingTimeSpanDto TwinAlarmRetryTimeout { get; set; }
        public GenericSettingTimeSpanDto TwinAlarmActionDuration { get; set; }

        public GenericSettingStringDto EmergencyAlarmRecipient { get; set; }
        public GenericSettingDropDownDto SmsAlphabetInUse { get; set; }
        public GenericSettingIntDto FieldStrengthLowerThreshold { get; set; }

        /// <summary>
        /// The mail server settings follow: address, port, sender, account, password and timeout,
        /// plus boolean switches for SSL, invalid certificates and authentication.
        /// </summary>
        public GenericSettingStringDto EmailServerAddress { get; set; }
        public GenericSettingIntDto EmailServerPort { get; set; }
        public GenericSettingStringDto EmailSenderName { get; set; }
        public GenericSettingStringDto EmailAccountName { get; set; }
        public GenericSettingStringDto EmailAccountPassword { get; set; }
        public GenericSettingBooleanDto AcceptInvalidCertificateWhenSslWithSystemMail { get; set; }
        public GenericSettingIntDto EmailServerTimeout { get; set; }
        public GenericSettingBooleanDto EnableSslWithSystemMail { get; set; }
        public GenericSettingBooleanDto AccountAuthenticationIsRequired { get; set; }
    }
}
