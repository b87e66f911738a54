/*
 * Reads device parameters row by row from an Excel sheet. Each Parameter is a view of one row and
 * parses its cells only when a property is read. ParamManager opens the workbook. Its
 * GetEnumerator picks the first sheet found among "P0435_XL50" and "CC2", sets the static
 * IsP0435_Version_3 flag to choose between the two column layouts, and returns a ParameterEnum
 * that hands out a Parameter for each row after row 0. The layout flag is static and shared by
 * every Parameter, so GetEnumerator must run before properties are read, and a later call changes
 * how existing Parameters read their cells.
 */
using System;
using System.IO;
using System.Collections;
using App.DriverExport;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Legacy
{
    public class Parameter
    {
        /// <summary>
        /// Column indexes for the layout used when IsP0435_Version_3 is true, which GetEnumerator
        /// keeps when the "P0435_XL50" sheet is found.
        /// </summary>
        private const int Column_Index_v3 = 0;
        private const int Column_Label_v3 = 1;
        private const int Column_Min_Range_v3 = 3;
        private const int Column_Max_Range_v3 = 4;
        private const int Column_Scale_v3 = 5;
        private const int Column_Format_v3 = 6;
        private const int Column_Default_Value_v3 = 7;
        private const int Column_Complemented_v3 = 8;
        private const int Column_Read_Type_v3 = 9;
        private const int Column_Memory_Address_v3 = 10;
        private const int Column_Byte_Number_v3 = 11;
        private const int Column_Filter_v3 = 12;
        private const int Column_Id_Text_Expression_v3 = 20;
        private const int Column_IdProgessivo_v3 = 21;

        /// <summary>
        /// Column indexes for the layout used when the flag is false, that is when only the "CC2"
        /// sheet is found. Each property picks between this set and the _v3 set on every read.
        /// </summary>
        private const int Column_Index = 0;
        private const int Column_Label = 1;
        private const int Column_Id_Text_Expression = 3;
        private const int Column_IdProgessivo = 4;
        private const int Column_Min_Range = 7;
        private const int Column_Max_Range = 8;
        private const int Column_Format = 9;
        private const int Column_Complemented = 10;
        private const int Column_Scale = 11;
        private const int Column_Read_Type = 12;
        private const int Column_Memory_Address = 13;
        private const int Column_Byte_Number = 14;
        private const int Column_Filter = 17;
        private const int Column_Default_Value = 99;

        /// <summary>
        /// Keeps only the sheet and row number. Nothing is read here, so a bad cell only surfaces
        /// when the matching property is accessed.
        /// </summary>
        internal Parameter(ExcelSheet excelSheet, int line)
        {
            P04353 = excelSheet;
            this.line = line;
        }

        /// <summary>
        /// The dictionary set here is what Description reads. ParameterEnum.Current uses this
        /// overload, while LowLimParameter and HighLimParameter use the two-argument one.
        /// </summary>
        internal Parameter(ExcelSheet excelSheet, DictionaryProcessor dictionary, int line)
            : this(excelSheet, line)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// proprietà statica che indica se P0435/CC2 è della nuovissima versione o della vecchia versione
        /// </summary>
        public static bool IsP0435_Version_3 { get; set; }

        /// <summary>
        /// Indica se il parametro è complementato o meno
        /// </summary>
        public bool Complemented
        {
            get
            {
                // The cell is trimmed and upper-cased first, so " mc " counts as complemented. Any
                // other value, including an empty one, gives false.
                string _complemented = P04353.GetElement(IsP0435_Version_3 ? Column_Complemented_v3 : Column_Complemented, line).Trim().ToUpper();
                return _complemented == "MC" || _complemented == "BC";
            }
        }


        /// <summary>
        /// Restituisce il numero di Byte del parametro corrente
        /// </summary>
        public int ByteNumber
        {
            // int.Parse throws when the cell is empty or not an integer.
            get { return int.Parse(P04353.GetElement(IsP0435_Version_3 ? Column_Byte_Number_v3 : Column_Byte_Number, line)); }
        }

        public string Description(int idLanguage)
        {
            string defaultLabel;
            // Picks the fallback label passed to the dictionary lookup for the given language id.
            // Id 44 and every id not listed fall through to "Label_XX".
            switch (idLanguage)
            {
                case 0: defaultLabel = StringTable.ReadString(29292); break;
                case 31: defaultLabel = StringTable.ReadString(29414); break;
                case 33: defaultLabel = StringTable.ReadString(29326); break;
                case 34: defaultLabel = StringTable.ReadString(29349); break;
                case 36: defaultLabel = StringTable.ReadString(29539); break;
                case 39: defaultLabel = StringTable.ReadString(29303); break;
                case 46: defaultLabel = StringTable.ReadString(29393); break;
                case 48: defaultLabel = StringTable.ReadString(29456); break;
                case 49: defaultLabel = StringTable.ReadString(29372); break;
                case 86: defaultLabel = StringTable.ReadString(29437); break;
                case 351: defaultLabel = StringTable.ReadString(29477); break;
                case 420: defaultLabel = StringTable.ReadString(29506); break;
                case 810: defaultLabel = StringTable.ReadString(29564); break;
                case 44:
                default: defaultLabel = "Label_XX"; break;
            }

            // Looks up this row's text-expression id with the language fallback. If that yields
            // null or empty, it retries with "Label_XX", and only when both are empty is
            // string.Empty returned.
            string textExpression = dictionary.GetString(P04353.GetElement(IsP0435_Version_3 ? Column_Id_Text_Expression_v3 : Column_Id_Text_Expression, line), defaultLabel);
            if (string.IsNullOrEmpty(textExpression)) textExpression = dictionary.GetString(P04353.GetElement(IsP0435_Version_3 ? Column_Id_Text_Expression_v3 : Column_Id_Text_Expression, line), "Label_XX");
            if (string.IsNullOrEmpty(textExpression)) return string.Empty;
            // The three marker spellings all become the "{0}" placeholder, so one string.Format
            // call handles any of them.
            textExpression = textExpression.Replace("<n n>", "{0}")
                                            .Replace("<n> <n>", "{0}")
                                            .Replace("<n><n>", "{0}");

            //se l'argomento del format è a 0 toglie il formato
            if (textExpression.IndexOf("{0}") > 0)
            {
                // For example, "Zone <n n>" with Progressivo 3 becomes "Zone 3". When the
                // progressive cell is not a number, the placeholder is removed and "Zone " is
                // returned.
                if (Progressivo != null) return string.Format(textExpression, Progressivo.ToString());
                else return textExpression.Replace("{0}", string.Empty);
            }
            else
            {
                return textExpression;
            }
        }

        public int? Progressivo
        {
            get
            {
                // TryParse means an empty or non-numeric cell gives null instead of throwing.
                // Description relies on that null to drop the placeholder.
                int progressivo = 0;
                if (int.TryParse(P04353.GetElement(IsP0435_Version_3 ? Column_IdProgessivo_v3 : Column_IdProgessivo, line), out progressivo))
                    return progressivo;
                else return null;
            }
        }

        /// <summary>
        /// Restituisce Campi filtro
        /// </summary>
        public string Filter
        {
            get
            {
                // Returned untrimmed; IsByte and IsReversed read it directly, so trailing spaces
                // change what IsByte sees.
                return P04353.GetElement(IsP0435_Version_3 ? Column_Filter_v3 : Column_Filter, line);
            }
        }

        /// <summary>
        /// Restituisce l'etichetta del parametro
        /// </summary>
        public string Label
        {
            get
            {
                return P04353.GetElement(IsP0435_Version_3 ? Column_Label_v3 : Column_Label, line).Trim();
            }
        }

        /// <summary>
        /// Restituisce il Tipo di Lettura
        /// </summary>
        public string TipoLettura
        {
            get
            {
                return P04353.GetElement(IsP0435_Version_3 ? Column_Read_Type_v3 : Column_Read_Type, line).Trim();
            }
        }

        /// <summary>
        /// Restituisce il Parametro
        /// </summary>
        public int Index
        {
            get
            {
                // Same parse rule as ByteNumber: the cell must be a plain integer.
                return int.Parse(P04353.GetElement(IsP0435_Version_3 ? Column_Index_v3 : Column_Index, line));
            }
        }

        /// <summary>
        /// Restituisce il LowLim
        /// </summary>
        public int? LowLim
        {
            get
            {
                // A value starting with 'P' names another row instead of a number. For "P12" this
                // returns null and LowLimParameter returns the Parameter at row 12; for "250" it
                // returns 250. The cell is not trimmed.
                string lowLim = P04353.GetElement(IsP0435_Version_3 ? Column_Min_Range_v3 : Column_Min_Range, line);
                if (lowLim[0] == 'P') return null;

                return int.Parse(lowLim);
            }
        }

        public Parameter LowLimParameter
        {
            get
            {
                // Mirror of LowLim: only a 'P' prefix yields a Parameter, built on the same sheet
                // from the number after the prefix and without a dictionary.
                string lowLim = P04353.GetElement(IsP0435_Version_3 ? Column_Min_Range_v3 : Column_Min_Range, line);
                if (lowLim[0] != 'P') return null;
                return new Parameter(P04353, int.Parse(lowLim.Substring(1)));
            }
        }

        /// <summary>
        /// Restituisce il HighLim
        /// </summary>
        public int? HighLim
        {
            get
            {
                // Same rule as LowLim, applied to the maximum-range column.
                string lowLim = P04353.GetElement(IsP0435_Version_3 ? Column_Max_Range_v3 : Column_Max_Range, line);
                if (lowLim[0] == 'P') return null;

                return int.Parse(lowLim);
            }
        }


        public Parameter HighLimParameter
        {
            get
            {
                // Mirror of HighLim: for "P7" this returns the Parameter at row 7, otherwise null.
                string highLim = P04353.GetElement(IsP0435_Version_3 ? Column_Max_Range_v3 : Column_Max_Range, line);
                if (highLim[0] != 'P') return null;
                return new Parameter(P04353, int.Parse(highLim.Substring(1)));
            }
        }

        /// <summary>
        /// Restituisce il default
        /// </summary>
        public string Value
        {
            get
            {
                // Returned raw, without trimming or parsing.
                return P04353.GetElement(IsP0435_Version_3 ? Column_Default_Value_v3 : Column_Default_Value, line);
            }
        }

        /// <summary>
        /// Restituisce l'indirizzo di memoria
        /// </summary>
        public int Address
        {
            get
            {
                // After trimming, a leading 'H' marks hexadecimal: "H1A" gives 26, while "26" is
                // parsed as decimal and also gives 26.
                string _address = P04353.GetElement(IsP0435_Version_3 ? Column_Memory_Address_v3 : Column_Memory_Address, line).Trim();
                if (_address[0] == 'H') return int.Parse(_address.Substring(1), System.Globalization.NumberStyles.HexNumber);
                else
                    return int.Parse(_address);
            }
        }

        /// <summary>
        /// Restituisce true o false nel caso fosse l'ultimo byte
        /// </summary>
        public bool IsByte()
        {
            // Compares the two characters just before the last one, so a Filter of "AHL)" yields
            // "HL" and true. Filter needs at least three characters for this Substring.
            return Filter.Substring(Filter.Length - 3, 2) == "HL";
        }

        /// <summary>
        /// Indica se il campo di un byte è invertito
        /// </summary>
        public bool IsReversed()
        {
            // Any occurrence of "//" anywhere in Filter counts.
            return Filter.IndexOf(@"//") > -1;
        }

        /// <summary>
        /// Restituisce la scala dei parametri 
        /// </summary>
        public string Scale
        {
            get
            {
                // The trimmed, upper-cased cell is compared against string-table entries in order
                // and mapped to an output entry. The first match wins, several inputs share one
                // output, and an unmatched value falls back to the final entry.
                string scale = P04353.GetElement(IsP0435_Version_3 ? Column_Scale_v3 : Column_Scale, line).Trim().ToUpper();

                if (scale == StringTable.ReadString(29618)) return StringTable.ReadString(9395);
                if (scale == StringTable.ReadString(29739)) return StringTable.ReadString(9426);
                if (scale == StringTable.ReadString(29754)) return StringTable.ReadString(9320);
                if (scale == StringTable.ReadString(29777)) return StringTable.ReadString(10297);
                if (scale == StringTable.ReadString(29629)) return StringTable.ReadString(10101);
                if (scale == StringTable.ReadString(29634)) return StringTable.ReadString(10124);
                if (scale == StringTable.ReadString(29639)) return StringTable.ReadString(10166);
                if (scale == StringTable.ReadString(29699)) return StringTable.ReadString(10145);
                if (scale == StringTable.ReadString(29706)) return StringTable.ReadString(10193);
                if (scale == StringTable.ReadString(29692)) return StringTable.ReadString(10272);
                if (scale == StringTable.ReadString(29726)) return StringTable.ReadString(10320);
                if (scale == StringTable.ReadString(29653)
                    || scale == StringTable.ReadString(29678)
                    || scale == StringTable.ReadString(29713))
                    return StringTable.ReadString(10243);
                if (scale == StringTable.ReadString(29662)
                    || scale == StringTable.ReadString(29685))
                    return StringTable.ReadString(10214);

                return StringTable.ReadString(9246);
            }
        }

        /// <summary>
        /// Restituisce il formato. Default 0
        /// </summary>
        public int Format
        {
            get
            {
                // A cell that is blank after trimming gives 0; any other text must parse as an
                // integer.
                string _format = P04353.GetElement(IsP0435_Version_3 ? Column_Format_v3 : Column_Format, line).Trim();
                if (_format.Length == 0) return 0;
                return int.Parse(_format);
            }
        }

        /// <summary>
        /// Sheet shared with every Parameter built from it, including those returned by the limit
        /// properties.
        /// </summary>
        private ExcelSheet P04353;

        /// <summary>
        /// Only the three-argument constructor sets it.
        /// </summary>
        private DictionaryProcessor dictionary = null;

        /// <summary>
        /// Numero Line del parametro corrente
        /// </summary>
        private int line = 0;
    }

    /// <summary>
    /// Enumerable over the parameter rows of a workbook, which is opened in the constructor and
    /// kept for GetEnumerator.
    /// </summary>
    public class ParamManager : IEnumerable
    {
        /// <summary>
        /// Crea un manager per parametri per la classe P04353
        /// </summary>
        /// <param name="P04353">Oggetto file di Excel</param>
        public ParamManager(ExcelRW P04353)
        {
            // Opened before being stored, so GetEnumerator can call GetSheet with no further
            // setup.
            P04353.Open();
            this.P04353 = P04353;
        }

        public ParamManager(ExcelRW P04353, DictionaryProcessor dictionary)
            : this(P04353)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Crea un manager per parametri per la classe P04353
        /// </summary>
        /// <param name="P04353File">Path del file P04353 di XL50 o CC2</param>
        public ParamManager(FileInfo P04353File)
            : this(new ExcelRW(P04353File.FullName))
        {
            // Only the FileInfo constructors set Mask, from the file name; the ExcelRW
            // constructors leave it null.
            Mask = DetectMask(P04353File.Name);
        }

        /// <summary>
        /// Crea un manager per parametri per la classe P04353
        /// </summary>
        /// <param name="P04353File">Path del file P04353 di XL50 o CC2</param>
        public ParamManager(FileInfo P04353File, DictionaryProcessor dictionary)
            : this(new ExcelRW(P04353File.FullName), dictionary)
        {
            Mask = DetectMask(P04353File.Name);
        }

        /// <summary>
        /// Metodo per calcolare il mask del codice
        /// </summary>
        /// <param name="fileName">Nome del file</param>
        /// <returns></returns>
        public static int? DetectMask(string fileName)
        {
            // The search runs on the upper-cased name, so "_mask_" also matches. Without the
            // marker the result is null.
            int indexOf = fileName.ToUpper().IndexOf("_MASK_");
            if (indexOf > -1)
            {
                // The character at indexOf + 8 is the third character after "_MASK_" ends, so a
                // digit there means a three-digit mask. For example, in "X_MASK_123.xls" the code
                // reads "123" and returns 123. In "X_MASK_12.xls" that position holds '.', so it
                // reads "12".
                char maskFirstNumericalChar = fileName[indexOf + 8];

                if (maskFirstNumericalChar >= '0' && maskFirstNumericalChar <= '9')
                {
                    // The substring starts at indexOf + 6, the first character after "_MASK_".
                    // The number is parsed with int.Parse, so non-numeric text at that place
                    // throws.
                    return int.Parse(fileName.Substring(indexOf + 6, 3)); // 3-digit mask number
                }
                else
                {
                    return int.Parse(fileName.Substring(indexOf + 6, 2)); // 2-digit mask number
                }
            }
            else return null;
        }

        private ExcelRW P04353;

        #region IEnumerable Membri di

        public IEnumerator GetEnumerator()
        {
            // Order matters: "P0435_XL50" is tried first and keeps the flag true. "CC2" is used,
            // and the flag cleared, only when the first sheet is absent.
            string[] availableSheetNames = { "P0435_XL50", "CC2" };
            // Reset to true on each call before searching, so the flag reflects the workbook of
            // the most recent GetEnumerator call.
            Parameter.IsP0435_Version_3 = true;

            ExcelSheet sheet = null;
            foreach (string availableSheetName in availableSheetNames)
            {
                sheet = P04353.GetSheet(availableSheetName);
                if (sheet != null)
                {
                    if (sheet.SheetName == "CC2")
                    {
                        Parameter.IsP0435_Version_3 = false;
                    }

                    break;
                }
            }

            // The enumerator gets the same dictionary, so each Parameter it yields can build its
            // Description.
            return new ParameterEnum(sheet, dictionary);
        }
        #endregion

        /// <summary>
        /// Readonly, yet assignable in the constructors that take a FileInfo.
        /// </summary>
        public readonly int? Mask = null;

        private DictionaryProcessor dictionary = null;

    }

    /// <summary>
    /// Walks the rows of one sheet by number, creating Parameter views on demand.
    /// </summary>
    public class ParameterEnum : IEnumerator
    {
        ExcelSheet P04353;

        public ParameterEnum(ExcelSheet PMS)
        {
            this.P04353 = PMS;
        }

        public ParameterEnum(ExcelSheet PMS, DictionaryProcessor DP)
            : this(PMS)
        {
            this.dictionary = DP;
        }

        #region IEnumerator Membri di

        public object Current
        {
            get
            {
                // A new Parameter is built on every read of Current, so two reads give different
                // objects over the same row.
                return new Parameter(P04353, dictionary, line);
            }
        }

        DictionaryProcessor dictionary = null;

        /// <summary>
        /// Line Corrente Enumerabile
        /// </summary>
        int line = 0;

        /// <summary>
        /// Muove il Enumerator alla prossima riga
        /// </summary>
        /// <returns></returns>
        public bool MoveNext()
        {
            // Incrementing before the bound check makes row 1 the first row yielded, so row 0 is
            // never returned; the last is YDim - 1.
            line++;
            return line < P04353.YDim;
        }

        /// <summary>
        /// Resetta il Enumerator alla prima posizione
        /// </summary>
        public void Reset()
        {
            // Back to 0, so the next MoveNext lands on row 1 again, as with a new enumerator.
            this.line = 0;
        }
        #endregion
    }
}
