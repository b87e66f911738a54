/*
 * Maps abstract P0435Functions keys to the concrete sheet names, column headers, table column
 * lists and marker strings of two P0435 workbook layouts. Each category holds one array of pairs
 * per layout: the "_4" arrays serve P0435Version.V3_16 and the "_4_1" arrays serve V4_1. The four
 * public getters choose the array from the version and hand it to SearchFunction, which scans it
 * linearly and returns the value of the first pair whose key matches. An unlisted version throws.
 * A key missing from the chosen array gives null instead of an error, as does a key whose stored
 * value is null, so callers must check the result.
 */
using System;
using App.DriverExport;
using Dalvato.Go.BusinessObjects;
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
	public static class P0435Translator
	{
		/// <summary>
		/// Five-slot column list for the parameter table under V3_16. The arrays at 9 through 41
		/// are positional: slot 0 is the standard index, 1 the category, 2 the description text, 3
		/// the progressive and 4 an extra column. A null slot means the layout has no such column.
		/// Here slot 4 is null, while the client table at 17 fills it with "TIPO".
		/// </summary>
		private static string[] TABLE_4_PARAMETER = (new string[]
		{
			"IndiceInDimValoriStandard",
			"CategoriaDM",
			"Descrizione",
			"Progressivo",
			null
		});
		private static string[] TABLE_4_CLIENT = (new string[]
		{
			"IndiceInDimValoriStandard",
			"CategoriaDM",
			"Descrizione",
			"Progressivo",
			"TIPO"
		});
		/// <summary>
		/// V4_1 counterpart of TABLE_4_PARAMETER. Slot order is the same, but slot 2 reads
		/// "Commento" where V3_16 has "Descrizione".
		/// </summary>
		private static string[] TABLE_3_PARAMETER = (new string[]
		{
			"IndiceInDimValoriStandard",
			"CategoriaDM",
			"Commento",
			"Progressivo",
			null
		});
		/// <summary>
		/// V4_1 counterpart of TABLE_4_CLIENT. Slot 2 becomes "Commento" and slot 4 becomes
		/// "CondizioneValori" in place of "TIPO".
		/// </summary>
		private static string[] TABLE_3_CLIENT = (new string[]
		{
			"IndiceInDimValoriStandard",
			"CategoriaDM",
			"Commento",
			"Progressivo",
			"CondizioneValori"
		});
		/// <summary>
		/// Only slots 0 and 1 are filled. The same array is registered for both versions, at 178
		/// and 187, so any edit here changes both layouts.
		/// </summary>
		private static string[] TABLE_4_RVD = (new string[]
		{
			"IndiceInDimValoriStandard",
			"CategoriaDM",
			null,
			null,
			null
		});
		/// <summary>
		/// Public, unlike the other lists, so other code can read it directly. It is also the V3_16
		/// entry for TABLE_4_EXISTENCE at 174, and that entry refers to this same array.
		/// </summary>
		public static string[] P04353_CLIENT_EXISTENCE_CONDITION_COLUMNS = (new string[]
		{
			"CondizioneValiditaClient",
			"Client"
		});
		/// <summary>
		/// Both slots take the same text from StringTable.ReadString(21612). Static field
		/// initializers run before the class is first used, so StringTable must be able to answer
		/// this id by then, or type initialization fails.
		/// </summary>
		private static string[] TABLE_3_EXISTENCE = (new string[]
		{
			StringTable.ReadString(21612),
			StringTable.ReadString(21612)
		});
		/// <summary>
		/// Two-slot pair with the same header in both slots. The V4_1 version at 64 uses a
		/// different header.
		/// </summary>
		private static string[] TABLE_4_MEASUREMENT_UNIT = (new string[]
		{
			"UmPred",
			"UmPred"
		});
		private static string[] TABLE_3_MEASUREMENT_UNIT = (new string[]
		{
			"UnitaMisuraPred",
			"UnitaMisuraPred"
		});
		/// <summary>
		/// Under V3_16 the value-condition pair has different names in its two slots, "Client" and
		/// then "Filtro". Under V4_1 at 74 both slots are "Client".
		/// </summary>
		private static string[] TABLE_4_VALUE_CONDITION = (new string[]
		{
			"Client",
			"Filtro"
		});
		private static string[] TABLE_3_VALUE_CONDITION = (new string[]
		{
			"Client",
			"Client"
		});
		/// <summary>
		/// Only V4_1 has an error-condition column pair. The V3_16 table list stores null for this
		/// key at 175.
		/// </summary>
		private static string[] TABLE_3_ERROR_CONDITION = (new string[]
		{
			"CONDIZIONE_ERRORE",
			"CONDIZIONE_ERRORE"
		});
		/// <summary>
		/// V3_16 sheet names. SHEET_4_MAIN_PARAMETERS and SHEET_4_PARAM_MANAGER both resolve to
		/// "Les_parametres". This list has no SHEET_4_DATA_ACQUISITION_INIT entry, so GetSheet
		/// returns null for that key under V3_16.
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_SHEET_NAMES_4 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.TIMEOUT_AND_BUFFER, "Drv_timeouttimer"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MASK_NUMBER, "Code_11_buff"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MODELS_LIST, "Code_15_Models"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_DEFAULT_VALUE, "Code_20and21_values"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_PARAM_PERMISSION, "Code_24_22_ClientReading"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_MAIN_PARAMETERS, "Les_parametres"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_RESOURCES, "ClassificazioneRisorsa"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_RVD, "Ressources_variables_de_driver"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_PARAM_MANAGER, "Les_parametres")
		});
		/// <summary>
		/// V4_1 sheet names. TIMEOUT_AND_BUFFER and MASK_NUMBER share one sheet,
		/// "Code_01_TimeoutAndDrvBuf", and the main-parameter and parameter-manager keys share
		/// "Tabella_Parametri". SHEET_4_DATA_ACQUISITION_INIT appears only here.
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_SHEET_NAMES_4_1 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.TIMEOUT_AND_BUFFER, "Code_01_TimeoutAndDrvBuf"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MASK_NUMBER, "Code_01_TimeoutAndDrvBuf"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MODELS_LIST, "Code_07_Modelli"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_DEFAULT_VALUE, "Code_10_11_ClientWriting"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_PARAM_PERMISSION, "Code_12_13_ClientReading"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_MAIN_PARAMETERS, "Tabella_Parametri"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_RESOURCES, "ClassificazioneRisorsa"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_RVD, "Risorse_Variabili_di_driver"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_DATA_ACQUISITION_INIT, "Code_16_init"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.SHEET_4_PARAM_MANAGER, "Tabella_Parametri")
		});
		/// <summary>
		/// V3_16 column headers. Both description keys map to "Descrizione".
		/// COLUMN_4_MODBUS_COMMAND is absent, so GetColumns returns null for it under this version.
		/// The headers include non-ASCII characters such as "N° decimali" and "ProprietàTelevis",
		/// so the text must be kept exactly as written.
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_COLUMN_NAMES_4 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MODEL_NAME, "MODELLO"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_RESOURCE_TYPE, "CLASSIFICAZIONE_RISORSA"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_STANDARD_INDEX, "IndiceInDimValoriStandard"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_DAM_CATEGORY, "CategoriaDM"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_COMMAND, "Comando"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_WRITE_COMMAND, "ComandoScrittura"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_ADDRESS, "IndirizzoMicronet"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_SIZE_SUBADRRESS, "DimensioneSubIndirizzo"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MODBUS_ADDRESS, "IndirizzoModbus"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_FILTER, "Filtro"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_COMPLEMENTED, "Complementato"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_PM_NAME, "NomeParceMicroNET"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MODBUS_PM_NAME, "NomeParceModbus"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_DECIMAL_POSITION, "N° decimali"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_READ_WRITE_PROPERTY, "Lett/Scri"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_LOW_LIMIT, "LimiteInferiore"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_HIGH_LIMIT, "LimiteSuperiore"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TYPE_CODE, "TIPO"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PARAMETER_GROUPS, "GruppiParametri"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TELEVIS_PROPERTIES, "ProprietàTelevis"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_WRITE_SEQUENCE, "SequenzaScrittura"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_CLIENT_DESCRIPTION, "Descrizione"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PARAM_DESCRIPTION, "Descrizione"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PROGRESSIVE, "Progressivo"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_EXCLUDE_FROM, "EscludiDa"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_ERROR_CONDITION, "CONDIZIONE_ERRORE"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TAGS, "Note")
		});
		/// <summary>
		/// V4_1 column headers. Three keys resolve to "Comando": the MicroNET command, the MicroNET
		/// write command and the Modbus command. COLUMN_4_TYPE_CODE maps to "CondizioneValori", and
		/// both description keys map to "Commento".
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_COLUMN_NAMES_4_1 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.MODEL_NAME, "MODELLO"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_RESOURCE_TYPE, "CLASSIFICAZIONE_RISORSA"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_STANDARD_INDEX, "IndiceInDimValoriStandard"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_DAM_CATEGORY, "CategoriaDM"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_COMMAND, "Comando"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_WRITE_COMMAND, "Comando"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_ADDRESS, "IndirizzoMicronet"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_SIZE_SUBADRRESS, "DimensioneSubIndirizzo"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MODBUS_ADDRESS, "IndirizzoModbus"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_FILTER, "Filtro"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MODBUS_COMMAND, "Comando"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_COMPLEMENTED, "Complementato"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MICRONET_PM_NAME, "NomeParceMicroNET"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_MODBUS_PM_NAME, "NomeParceModbus"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_DECIMAL_POSITION, "N° decimali"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_READ_WRITE_PROPERTY, "Lett/Scri"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_LOW_LIMIT, "LimiteInferiore"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_HIGH_LIMIT, "LimiteSuperiore"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TYPE_CODE, "CondizioneValori"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PARAMETER_GROUPS, "GruppiParametri"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TELEVIS_PROPERTIES, "ProprietàTelevis"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_WRITE_SEQUENCE, "SequenzaScrittura"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_CLIENT_DESCRIPTION, "Commento"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PARAM_DESCRIPTION, "Commento"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_PROGRESSIVE, "Progressivo"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_EXCLUDE_FROM, "EscludiDa"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_ERROR_CONDITION, "CONDIZIONE_ERRORE"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.COLUMN_4_TAGS, "Note")
		});
		/// <summary>
		/// V3_16 table column lists, each entry an array from above. TABLE_4_ERROR_CONDITION stores
		/// null, so GetTable returns null for it just as for an unknown key.
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>[] COMMON_TABLE_NAMES_4 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_CLIENT, P0435Translator.TABLE_4_CLIENT),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_PARAMETER, P0435Translator.TABLE_4_PARAMETER),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_EXISTENCE, P0435Translator.P04353_CLIENT_EXISTENCE_CONDITION_COLUMNS),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_MEASUREMENT_UNIT, P0435Translator.TABLE_4_MEASUREMENT_UNIT),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_VALUE_CONDITION, P0435Translator.TABLE_4_VALUE_CONDITION),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_ERROR_CONDITION, null),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_RVD, P0435Translator.TABLE_4_RVD)
		});
		/// <summary>
		/// V4_1 table column lists, built from the TABLE_3_* arrays. The RVD entry reuses
		/// TABLE_4_RVD, so both versions return the same array for that key.
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>[] COMMON_TABLE_NAMES_4_1 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_CLIENT, P0435Translator.TABLE_3_CLIENT),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_PARAMETER, P0435Translator.TABLE_3_PARAMETER),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_EXISTENCE, P0435Translator.TABLE_3_EXISTENCE),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_MEASUREMENT_UNIT, P0435Translator.TABLE_3_MEASUREMENT_UNIT),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_VALUE_CONDITION, P0435Translator.TABLE_3_VALUE_CONDITION),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_ERROR_CONDITION, P0435Translator.TABLE_3_ERROR_CONDITION),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string[]>(P0435Functions.TABLE_4_RVD, P0435Translator.TABLE_4_RVD)
		});
		/// <summary>
		/// V3_16 marker strings. The password marker is the same in both versions. The
		/// write-operations separator here is ";#$#", while V4_1 at 204 adds a trailing semicolon,
		/// ";#$#;".
		/// </summary>
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_STRING_NAMES_4 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_NET_ADDRESS_MARKER, "# NET_ADDRESS #"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_PASSWORD_MARKER, "# PASSWORD #"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_WRITE_OPERATIONS_SEPARATOR, ";#$#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_DEFROST_MARKER, "#DEFR#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_COMPRESSOR_MARKER, "#COMPRESS#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_DOOR_MARKER, "#DOOR#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_FAN_MARKER, "#FAN#")
		});
		private static Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[] COMMON_STRING_NAMES_4_1 = (new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>[]
		{
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_NET_ADDRESS_MARKER, "#IND_RETE#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_PASSWORD_MARKER, "# PASSWORD #"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_WRITE_OPERATIONS_SEPARATOR, ";#$#;"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_DEFROST_MARKER, "#SBR#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_COMPRESSOR_MARKER, "#COMPRESSORE#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_DOOR_MARKER, "#PORTA#"),
			new Dalvato.Go.Common.DataTypes.Pair<P0435Functions, string>(P0435Functions.STRING_4_FAN_MARKER, "#VENTOLA#")
		});
		/// <summary>
		/// Resolves a sheet key to the sheet name of the given layout. For example, MODELS_LIST
		/// gives "Code_15_Models" under V3_16 and "Code_07_Modelli" under V4_1. A key missing from
		/// the chosen list returns null.
		/// </summary>
		public static string GetSheet(P0435Functions sheetByFunction, P0435Version version)
		{
			switch (version)
			{
			case P0435Version.V3_16:
				return P0435Translator.SearchFunction<string>(sheetByFunction, P0435Translator.COMMON_SHEET_NAMES_4);
			case P0435Version.V4_1:
				return P0435Translator.SearchFunction<string>(sheetByFunction, P0435Translator.COMMON_SHEET_NAMES_4_1);
			default:
				// Reached for any P0435Version value other than the two handled, including an
				// integer cast to the enum. It throws a plain System.Exception rather than
				// returning null, so an unknown version cannot be mistaken for a missing key.
				throw new Exception("P0435 version is not defined.");
			}
		}
		/// <summary>
		/// Resolves a column key to its header text in the chosen layout. For example,
		/// COLUMN_4_TYPE_CODE gives "TIPO" under V3_16 and "CondizioneValori" under V4_1, and
		/// COLUMN_4_MODBUS_COMMAND gives null under V3_16 because that list has no entry for it.
		/// </summary>
		public static string GetColumns(P0435Functions sheetByFunction, P0435Version version)
		{
			switch (version)
			{
			case P0435Version.V3_16:
				return P0435Translator.SearchFunction<string>(sheetByFunction, P0435Translator.COMMON_COLUMN_NAMES_4);
			case P0435Version.V4_1:
				return P0435Translator.SearchFunction<string>(sheetByFunction, P0435Translator.COMMON_COLUMN_NAMES_4_1);
			default:
				throw new Exception("P0435 version is not defined.");
			}
		}
		/// <summary>
		/// Resolves a marker key to its literal text. For example, STRING_4_DEFROST_MARKER gives
		/// "#DEFR#" under V3_16 and "#SBR#" under V4_1, and STRING_4_NET_ADDRESS_MARKER gives "#
		/// NET_ADDRESS #" and "#IND_RETE#" respectively.
		/// </summary>
		public static string GetString(P0435Functions stringByFunction, P0435Version version)
		{
			switch (version)
			{
			case P0435Version.V3_16:
				return P0435Translator.SearchFunction<string>(stringByFunction, P0435Translator.COMMON_STRING_NAMES_4);
			case P0435Version.V4_1:
				return P0435Translator.SearchFunction<string>(stringByFunction, P0435Translator.COMMON_STRING_NAMES_4_1);
			default:
				throw new Exception("P0435 version is not defined.");
			}
		}
		/// <summary>
		/// Returns the column-name list registered for a table key. For example,
		/// TABLE_4_MEASUREMENT_UNIT gives {"UmPred","UmPred"} under V3_16 and
		/// {"UnitaMisuraPred","UnitaMisuraPred"} under V4_1. A null result means either the key is
		/// not listed or its stored value is null, as for TABLE_4_ERROR_CONDITION under V3_16.
		/// </summary>
		public static string[] GetTable(P0435Functions tableByFunction, P0435Version version)
		{
			switch (version)
			{
			case P0435Version.V3_16:
				return P0435Translator.SearchFunction<string[]>(tableByFunction, P0435Translator.COMMON_TABLE_NAMES_4);
			case P0435Version.V4_1:
				return P0435Translator.SearchFunction<string[]>(tableByFunction, P0435Translator.COMMON_TABLE_NAMES_4_1);
			default:
				throw new Exception("P0435 version is not defined.");
			}
		}
		/// <summary>
		/// Scans the pairs in array order and returns the value of the first one whose key equals
		/// tofind. If a key is ever listed twice, the later entry is never reached. Every caller
		/// passes one of this class's own static arrays, so the array argument is never null here.
		/// </summary>
		private static T SearchFunction<T>(P0435Functions tofind, Dalvato.Go.Common.DataTypes.Pair<P0435Functions, T>[] sheetNames)
		{
			foreach (Dalvato.Go.Common.DataTypes.Pair<P0435Functions, T> item in sheetNames)
			{
				// The comparison uses == on the enum, which compares the underlying enum values.
				if (item.FirstItem == tofind)
				{
					return item.SecondItem;
				}
			}
			// Reached when no pair matches. For the string and string[] types used here,
			// default(T) is null, which callers cannot tell apart from a pair whose stored value
			// is null.
			return default(T);
		}
	}
}
