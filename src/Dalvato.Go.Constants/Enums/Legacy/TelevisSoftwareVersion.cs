/*
 * Televis release identifiers. The Description, not the member name, carries the version text; for
 * example, TelevisNet200 describes Televis Net 4.0.0.
 */
using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Televis versions enumeration
    /// </summary>
    public enum TelevisSoftwareVersion
    {
        [Description("Invalid")]
        Invalid = 0,
        [Description("Televis Net 3.7.0")]
        TelevisNet100 = 1,
        [Description("Televis Net 3.7.5")]
        TelevisNet150 = 2,
        [Description("Televis Net 4.0.0")]
        TelevisNet200 = 3,
        [Description("Televis Net 5.0.0")]
        TelevisNet300 = 4,
        [Description("Televis Net 6.0.0")]
        TelevisNet400 = 5,
        /// <summary>
        /// Set apart at 10 and has no Description, unlike the versions 0 to 5.
        /// </summary>
        ParamManager = 10
    }
}
