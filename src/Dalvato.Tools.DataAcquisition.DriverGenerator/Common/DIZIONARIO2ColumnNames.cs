using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.GUI;
using Dalvato.Go.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
	/// <summary>
	/// Column and sheet names read from the DIZIONARIO2 spreadsheet. Each value must match the
	/// header text exactly.
	/// </summary>
	public static class DIZIONARIO2ColumnNames
	{
        /// <summary>
        /// Stringa di chiave indice (GENERAL TABLES)
        /// </summary>
        public const string INDICE_STRINGA = "INDICE STRINGA";

        /// <summary>
        /// Current UT language
        /// </summary>
        public const string LINGUA_00_UT = "00 UT";

        /// <summary>
        /// Italian language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_39_ITALIANO = "39 ITALIANO";

        /// <summary>
        /// English language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_44_INGLESE = "44 INGLESE";

        /// <summary>
        /// French language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_33_FRANCESE = "33 FRANCESE";

        /// <summary>
        /// Spanish language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_34_SPAGNOLO = "34 SPAGNOLO";

        /// <summary>
        /// German language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_49_TEDESCO = "49 TEDESCO";

        /// <summary>
        /// Dutch language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_31_OLANDESE = "31 OLANDESE";

        /// <summary>
        /// Chinese language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_86_CINESE = "86 CINESE";

        /// <summary>
        /// Polish language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_48_POLACCO = "48 POLACCO";

        /// <summary>
        /// Portuguese language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_351_PORTOGHESE = "351 PORTOGHESE";

        /// <summary>
        /// Turkish language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_90_TURCO = "90 TURCO";

        /// <summary>
        /// Russian language (TABELLA LINGUE)
        /// </summary>
        public const string LINGUA_810_RUSSO = "810 RUSSO";

        /// <summary>
        /// WEBADAPTER sheet
        /// </summary>
        public const string WEB_ADAPTER_SHEET = "WEBADAPTER";

        /// <summary>
        /// Available languages
        /// </summary>
        public static readonly string[] LANGUAGES = new string[] {
            LINGUA_00_UT,
            LINGUA_39_ITALIANO,
            LINGUA_44_INGLESE,
            LINGUA_33_FRANCESE,
            LINGUA_34_SPAGNOLO,
            LINGUA_49_TEDESCO,
            LINGUA_31_OLANDESE,
            LINGUA_86_CINESE,
            LINGUA_48_POLACCO,
            LINGUA_351_PORTOGHESE,
            LINGUA_90_TURCO,
            LINGUA_810_RUSSO
        };
    }
}
