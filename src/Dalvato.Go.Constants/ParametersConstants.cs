/*
 * Text and number constants for parameter .dat files, the DAM display-mode and data-type keys, and
 * the alarm resource type. Some strings hold a whole key=value line, others only a bare key, and
 * some end at '=' for the caller to complete. ALARM_RESOURCE_TYPE is 4, which equals
 * ResourceType.Alarm in the legacy enum, not ResourceTypeFlag.Alarm, which is 16.
 */
using System;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Costanti per i parametri
    /// </summary>
    public static class ParametersConstants
    {
        /// <summary>
        /// costanti del file .dat
        /// </summary>
        public const string FILE_DAT_SETUP = "Setup";
        /// <summary>
        /// These are full lines with both key and value fixed, and they are written as they stand.
        /// </summary>
        public const string FILE_DAT_PROGRAM = "Program=Televis";
        public const string FILE_DAT_VERSION = "Version=1.0";
        public const string FILE_DAT_MSK = "MSK";
        public const string FILE_DAT_KEY_MSK = "Msk";
        public const string FILE_DAT_KEY_MODEL = "Model";
        public const string FILE_DAT_MODEL_LANGUAGE = "ModelLanguage=UK";
        public const string FILE_DAT_REPORT_AUTHOR = "ReportAuthor=Televis";
        public const string FILE_DAT_REPORT_TITLE = "PARAMETERS TABLE";
        /// <summary>
        /// Ends at '=', so the caller appends the report file name. FILE_DAT_DATE below works the
        /// same way with the date.
        /// </summary>
        public const string FILE_DAT_REPORT_FILE_NAME = "ReportFilename=";
        public const string FILE_DAT_CHECKVERIFY = "CheckVerify=0";
        public const string FILE_DAT_DATE = "Date=";
        public const string FILE_DAT_PARAMETERS = "Parameters";
        /// <summary>
        /// Same text as FILE_DAT_KEY_MSK, while FILE_DAT_MSK is upper case. Under ordinal
        /// comparison "Msk" and "MSK" differ, so these constants are not interchangeable.
        /// </summary>
        public const string NAME_FILE_DAT = "Msk";
        /// <summary>
        /// Parameter labels are kept exactly as written, including the mixed case of dEA.
        /// </summary>
        public const string PARAMETER_DEA = "dEA";
        public const string PARAMETER_FAA = "FAA";
        public const string PARAMETER_TAB = "TAB";
        public const string PARAMETER_ADDR = "ADDR";
        public const short MSK_147_TEWIS = 147;
        public const short MSK_330_CRC = 330;

        /// <summary>
        /// DAM Display Modes
        /// </summary>
        public const string DAM_UM_CELS = "DAM_UM_CELS";
        /// <summary>
        /// Each display-mode key's value is its own name. Renaming a constant leaves the text
        /// unchanged, but editing the value changes what is written and matched.
        /// </summary>
        public const string DAM_UM_FAR = "DAM_UM_FAR";
        public const string DAM_UM_BAR = "DAM_UM_BAR";
        public const string DAM_UM_RH = "DAM_UM_RH";
        public const string DAM_UM_VOID = "DAM_UM_VOID";
        public const string DAM_UM_PA = "DAM_UM_PA";
        public const string DAM_UM_BIN = "DAM_UM_BIN";
        public const string DAM_UM_PSI = "DAM_UM_PSI";
        public const string DAM_UM_VOLT = "DAM_UM_VOLT";
        public const string DAM_UM_AMP = "DAM_UM_AMP";
        public const string DAM_UM_HZ = "DAM_UM_HZ";
        public const string DAM_UM_PERC = "DAM_UM_PERC";
        public const string DAM_UM_SECONDS = "DAM_UM_SECONDS";
        public const string DAM_UM_MINUTES = "DAM_UM_MINUTES";
        public const string DAM_UM_HOURS = "DAM_UM_HOURS";
        public const string DAM_UM_CELS10 = "DAM_UM_CELS10";
        public const string DAM_UM_SECONDS10 = "DAM_UM_SECONDS10";
        public const string DAM_UM_BAR10 = "DAM_UM_BAR10";
        public const string DAM_UM_REAMUR = "DAM_UM_REAMUR";
        public const string DAM_UM_CELS_FAR = "DAM_UM_CELS_FAR";
        public const string DAM_UM_MIN_SEC = "DAM_UM_MIN_SEC";
        public const string DAM_UM_HOURS_MIN_SEC = "DAM_UM_HOURS_MIN_SEC";
        public const string DAM_UM_STRING = "DAM_UM_STRING";
        /// <summary>
        /// DAM Types
        /// </summary>
        public const string DAM_TYPE_DOUBLE = "DAM_TYPE_DOUBLE";
        /// <summary>
        /// The type keys follow the same rule as the display-mode keys: each value equals its name.
        /// </summary>
        public const string DAM_TYPE_LONG = "DAM_TYPE_LONG";
        public const string DAM_TYPE_BITS = "DAM_TYPE_BITS";
        public const string DAM_TYPE_DWORD = "DAM_TYPE_DWORD";
        public const string DAM_TYPE_WORD = "DAM_TYPE_WORD";
        public const string DAM_TYPE_STRING = "DAM_TYPE_STRING";
        /// <summary>
        /// Constant for alarm mask
        /// </summary>
        public const int ALARM_RESOURCE_TYPE = 4;
    }
}
