namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration specifing which kind of alphabet should be used for composing a SMS
    /// </summary>
    public enum SmsAlphabet
    {
        /// <summary>
        /// Modem with GSM sim card
        /// </summary>
        Standard7Bit = 0,

        /// <summary>
        /// A UCS-2 message carries 16-bit characters, so fewer characters fit in one SMS than with
        /// a 7-bit alphabet.
        /// </summary>
        UCS2 = 1,

        Russian7Bit = 2,

        Ucs2 = UCS2
    }
}
