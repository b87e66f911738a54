/*
 * Builds the built-in driver that is used when no loaded driver matches a modem name. The
 * constructor parses an embedded .ini text and passes it to the inherited Load. Load then fills
 * the name, the PROPERTIES values (two timeouts and a TRUE flag) and the VOICE_CALL and DATA_CALL
 * functions. Each of those functions is a single dial step whose command carries a {0}
 * placeholder.
 */
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Default driver provided for modems with no associated driver.
    /// </summary>
    public class ATModemDefaultDriver : ATModemDriver
    {
        //
        // Variables.
        //

        /// <summary>
        /// Driver as text.
        /// </summary>
        private string DEFAULT_MODEM_AS_ONE_BIG_STRING = 
            "[IDENTITY]\r\n" +
            "VERSION=1.0\r\n" +
            "NAME=\"DEFAULT\"\r\n" +
            "\r\n" +
            "[PROPERTIES]\r\n" +
            "SHORT_TIMEOUT=1000\r\n" +
            "LONG_TIMEOUT=10000\r\n" +
            "ZERO_LENGTH_OCTECT_PRESENCE_IN_PDU=TRUE\r\n" +
            "\r\n" +
            "[VOICE_CALL]\r\n" +
            "SEQUENCE=START_VOICE_CALL\r\n" +
            "\r\n" +
            "[DATA_CALL]\r\n" +
            "SEQUENCE=START_DATA_CALL\r\n" +
            "\r\n" +
            "[START_VOICE_CALL]\r\n" +
            "COMMAND=\"ATD{0}@;\"\r\n" +
            "TIMEOUT=120000\r\n" +
            "FAILURE=2\r\n" +
            "FAILURE_000=\"NO DIAL TONE\"\r\n" +
            "FAILURE_001=\"NO DIALTONE\"\r\n" +
            "WAIT=0\r\n" +
            "SUCCESS=3\r\n" +
            "SUCCESS_000=\"NO CARRIER\"\r\n" +
            "SUCCESS_001=\"NO ANSWER\"\r\n" +
            "SUCCESS_002=\"BUSY\"\r\n" +
            "IF_UNKNOWN=WAIT\r\n" +
            "\r\n" +
            "[START_DATA_CALL]\r\n" +
            "COMMAND=\"ATD{0}@\"\r\n" +
            "TIMEOUT=120000\r\n" +
            "FAILURE=2\r\n" +
            "FAILURE_000=\"NO DIAL TONE\"\r\n" +
            "FAILURE_001=\"NO DIALTONE\"\r\n" +
            "WAIT=0\r\n" +
            "SUCCESS=3\r\n" +
            "SUCCESS_000=\"NO CARRIER\"\r\n" +
            "SUCCESS_001=\"NO ANSWER\"\r\n" +
            "SUCCESS_002=\"BUSY\"\r\n" +
            "IF_UNKNOWN=WAIT\r\n";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ATModemDefaultDriver()
        {
            // The text uses the same sections and keys as driver files on disk, so it goes through
            // the same parser and validation as a file.
            IniFile file = IniParser.ParseText(DEFAULT_MODEM_AS_ONE_BIG_STRING);

            // Load takes NAME from IDENTITY, turns SHORT_TIMEOUT and LONG_TIMEOUT into int values
            // and the TRUE flag into a bool, and builds both functions from their SEQUENCE keys.
            Load(file);

            // Assigned after Load, so the name is "DEFAULT" whatever Load derived from the
            // IDENTITY section.
            Name = "DEFAULT";
        }
    }
}
