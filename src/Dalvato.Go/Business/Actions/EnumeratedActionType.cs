/*
 * Kinds of action, numbered 1 to 6; Undefined, zero, is the default.
 */
namespace Dalvato.Go.Business.Actions
{
    public enum EnumeratedActionType
    {
        Undefined = 0,
        SmsViaModem = 1,
        Email = 2,
        Twin = 3,
        Relay = 4,
        Command = 5,
        PhoneCall = 6
    }
}
