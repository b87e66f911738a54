/*
 * Action code for notifying a recipient of an alarm. None is 0, and each Description gives the
 * action's short label.
 */
using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Recipient actions legacy enumeration.
    /// </summary>
    public enum RecipientsActionCode
    {
        [Description("None")]
        None = 0,
        [Description("Send FAX")]
        SendFaxAlarm = 1,
        [Description("Send SMS")]
        SendSmsAlarm = 2,
        [Description("Send EMAIL")]
        SendEmailAlarm = 3
    }
}
