/*
 * Reads parameter resource rows from an Excel workbook and exposes each row as an object with
 * typed accessors. ExcelResourceSource opens the workbook when it is built, takes a mask from the
 * file name, and hands the Resources sheet, with an optional dictionary processor, to a
 * ResourceEnum. The enumerator moves a row cursor and builds a new Resource for the current row on
 * each read of Current. A Resource reads its cells each time a property is accessed and caches
 * nothing. Translated descriptions are looked up through the dictionary processor by the row's
 * base string and a language key, with an English fallback and substitution of the row's
 * progressive number.
 */
using App.DriverExport;
using Dalvato.Tools.DataAcquisition.DriverGenerator;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Legacy;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace App.DriverExport
{
    internal class ExcelResourceSource
    {
        /// <summary>
        /// Stays null unless the two-argument constructor is used, and is passed unchanged to every
        /// enumerator that GetResources creates.
        /// </summary>
        DictionaryProcessor DPROC;
        ExcelRW PMSWB;
        /// <summary>
        /// Taken from the file name alone (FI.Name), not from the full path.
        /// </summary>
        public readonly int? Mask;
        private ExcelResourceSource(ExcelRW PMSWB)
        {
            // Open runs before the field is assigned, so if it throws, construction fails and no
            // source object exists.
            PMSWB.Open();
            this.PMSWB = PMSWB;
        }
        private ExcelResourceSource(ExcelRW PMSWB, DictionaryProcessor DPROC)
            : this(PMSWB)
        {
            this.DPROC = DPROC;
        }
        public ExcelResourceSource(FileInfo FI)
            : this(new ExcelRW(FI.FullName))
        {
            this.Mask = ParamManager.DetectMask(FI.Name);
        }
        public ExcelResourceSource(FileInfo FI, DictionaryProcessor DPROC)
            : this(new ExcelRW(FI.FullName), DPROC)
        {
            this.Mask = ParamManager.DetectMask(FI.Name);
        }

        public System.Collections.IEnumerator GetResources()
        {
            // Each call returns a new enumerator positioned before the first data row, so MoveNext
            // must be called before Current is read.
            return new ResourceEnum(PMSWB.GetSheet(Constants.EXCEL.PMS.STRING.Resources), DPROC);
        }
    }
}

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Legacy
{
        /// <summary>
        /// Implements IEnumerator for enumerating a collection of param manager resources
        /// </summary>
    public class ResourceEnum : System.Collections.IEnumerator
    {
        /// <summary>
        /// Null when the single-argument constructor is used; every Resource built by Current
        /// receives it as is.
        /// </summary>
        DictionaryProcessor DP = null;
        Excel.ExcelSheet PMS;
        /// <summary>
        /// Starts at 0 and MoveNext increments before testing, so row 0 is never yielded and the
        /// first Current is row 1; with YDim 5, rows 1 to 4 are yielded.
        /// </summary>
        int _position = 0;

        public ResourceEnum(Excel.ExcelSheet PMS)
        {
            this.PMS = PMS;
        }
        public ResourceEnum(Excel.ExcelSheet PMS, DictionaryProcessor DP)
            : this(PMS)
        {
            this.DP = DP;
        }
        
        public object Current
        {
            get
            {
                // A new Resource is built on every read, so two reads at the same position give
                // separate objects that read the same row.
                return new Resource(PMS, DP, _position);
            }
        }
        #region Member of IEnumerator
        public bool MoveNext()
        {
            ++_position;
            return _position < PMS.YDim;
        }
        public void Reset()
        {
            _position = 0;
        }
        #endregion
    }
    /// <summary>
    /// Resource enumerated by ResourceEnum (see class definition)
    /// </summary>
    public class Resource
    {
        DictionaryProcessor DP;
        Excel.ExcelSheet PMS;


        /// <summary>
        /// Column indices, passed as the first argument to GetElement; the second argument is
        /// always _position, the row index.
        /// </summary>
        const int iIdRes = 0;
        const int iLabel = 1;
        const int iDescription = 2;
        const int iLowLim = 3;
        const int iHighLim = 4;
        const int iScale = 5;
        const int iFormat = 6;



        /// <summary>
        /// The base string column supplies both the dictionary lookup key in Description and the
        /// middle part of DtmVariableName.
        /// </summary>
        const int iBase = 20;
        /// <summary>
        /// The progressive column is read by Progressivo and fills the "$1" placeholder in
        /// translated descriptions.
        /// </summary>
        const int iProg = 21;


        const int iResType = 22;
        int _position = 0;

        internal Resource(Excel.ExcelSheet PMS, int index)
        {
            this.PMS = PMS;
            this._position = index;
        }

        internal Resource(Excel.ExcelSheet PMS, DictionaryProcessor DP, int index)
            : this(PMS,index)
        {
            this.DP = DP;
        }

        public string Description(int? idLanguage)
        {
            // A null language skips the dictionary and returns the raw description cell,
            // untranslated.
            if (idLanguage == null)
                return PMS.GetElement(iDescription, _position);

            string sTradKey;
            // Any code not listed falls to the default branch and gets the same English key as
            // code 44.
            switch (idLanguage)
            {
                case 0:
                    sTradKey = StringTable.ReadString(29292);
                    break;
                case 39:
                    sTradKey = "ParamManager.Resource.Description.Italian";
                    break;
                case 44:
                    sTradKey = "ParamManager.Resource.Description.English";
                    break;
                case 33:
                    sTradKey = "ParamManager.Resource.Description.French";
                    break;
                case 34:
                    sTradKey = "ParamManager.Resource.Description.Spanish";
                    break;
                case 48:
                    sTradKey = "ParamManager.Resource.Description.Polish";
                    break;
                case 31:
                    sTradKey = "ParamManager.Resource.Description.Netherlands";
                    break;
                case 46:
                    sTradKey = "ParamManager.Resource.Description.Swedish";
                    break;
                case 86:
                    sTradKey = "ParamManager.Resource.Description.Chinese";
                    break;
                case 49:
                    sTradKey = "ParamManager.Resource.Description.German";
                    break;
                case 351:
                    sTradKey = "ParamManager.Resource.Description.Portuguese";
                    break;
                case 420:
                    sTradKey = "ParamManager.Resource.Description.Czech";
                    break;
                case 36:
                    sTradKey = "ParamManager.Resource.Description.Hungarian";
                    break;
                case 810:
                    sTradKey = "ParamManager.Resource.Description.Russian";
                    break;
                default:
                    sTradKey = "ParamManager.Resource.Description.English";
                    break;
            }

            // The lookup is keyed by the row's base string plus the language key; a null or empty
            // result retries with the English key, and a second miss yields an empty string.
            string sTranslate = DP.GetString(PMS.GetElement(iBase, _position), sTradKey);
            if (sTranslate == null || sTranslate == string.Empty)
                sTranslate = DP.GetString(PMS.GetElement(iBase, _position), "ParamManager.Resource.Description.English");
            if (sTranslate == null || sTranslate == string.Empty)
                return string.Empty;
            // All three marker forms become "$1" so one replacement handles them; for example "Fan
            // # speed" becomes "Fan $1 speed", then "Fan 3 speed" when Progressivo is 3, or "Fan
            // speed" when the progressive cell is not an integer.
            sTranslate = sTranslate.
                Replace(@"#", "$1").
                Replace("@1", "$1").
                Replace(@"%", "$1");
            if (sTranslate.IndexOf("$1") > 0)
            {
                // The progressive number replaces each "$1" placeholder in the text.
                if (this.Progressivo != null)
                    return sTranslate.Replace("$1", this.Progressivo.ToString());
                else
                    return sTranslate.Replace("$1", string.Empty);
            }
            else
            {
                return sTranslate;
            }



        }

        public string DtmVariableName
        {
            get
            {
                // Always uses language 44, which selects the English key, so the name goes through
                // the dictionary and does not come from the raw description cell.
                string sValue = this.Description(44); // english
                int idxOfSep;
                // Each pass removes one separator and capitalises the character that moves into
                // its place; for "max. fan speed" the passes give "max fan speed", "maxFan speed"
                // and "maxFanSpeed", so with base string "A1" the result is "pimA1_maxFanSpeed".
                while ((idxOfSep = sValue.IndexOfAny(new char[] { ' ', '.', ',', '-' })) > -1)
                {
                    sValue = sValue.Remove(idxOfSep, 1);
                    // Only the ASCII lowercase letters 'a' to 'z' are raised; digits, capitals and
                    // other characters stay as they are, and the first character of the text is
                    // never changed.
                    if (sValue.Length > idxOfSep && (sValue[idxOfSep] >= 97 && sValue[idxOfSep] <= 122))
                    {
                        sValue = sValue.Substring(0, idxOfSep) + sValue[idxOfSep].ToString().ToUpperInvariant() + sValue.Substring(idxOfSep + 1);
                    }
                }

                return "pim" + this.BaseStringa + "_" + sValue;
            }
        }
        public string BaseStringa
        {
            get
            {
                return PMS.GetElement(iBase, _position);
            }
        }
        public int? Progressivo
        {
            get
            {
                int iValue;
                // An empty or non-integer cell gives null, and Description then removes the
                // placeholder instead of filling it.
                if (int.TryParse(PMS.GetElement(iProg, _position), out iValue))
                    return iValue;
                else return null;
            }
        }

        


        public int Index
        {
            get
            {
                // int.Parse throws a FormatException when the cell is blank or not numeric.
                return int.Parse(this.PMS.GetElement(iIdRes, _position));
            }
        }
        public string ResType
        {
            get
            {
                return this.PMS.GetElement(iResType, _position);
            }
        }
        public string Label
        {
            get
            {
                return this.PMS.GetElement(iLabel, _position);
            }
        }

        /// <summary>
        /// The return type is nullable, but int.Parse never yields null, so a blank cell here or in
        /// HighLim throws.
        /// </summary>
        public int? LowLim
        {
            get
            {
                return int.Parse(this.PMS.GetElement(iLowLim, _position));
            }
        }
        public int? HighLim
        {
            get
            {
                return int.Parse(this.PMS.GetElement(iHighLim, _position));
            }
        }

        public string Scale
        {
            get
            {
                // The cell is trimmed and uppercased before the comparisons, which run in order so
                // the first match wins; several inputs map to the same result, and an unmatched
                // value returns the same string as ReadString(9246).
                string sGet = this.PMS.GetElement(iScale, _position).Trim().ToUpper();

                if (sGet == StringTable.ReadString(29618))
                    return StringTable.ReadString(9395);
                if (sGet == StringTable.ReadString(29629))
                    return StringTable.ReadString(10101);
                if (sGet == StringTable.ReadString(29634))
                    return StringTable.ReadString(10124);
                if (sGet == StringTable.ReadString(29639))
                    return StringTable.ReadString(10166);
                if (sGet == StringTable.ReadString(29644))
                    return StringTable.ReadString(9246);
                if (sGet == StringTable.ReadString(29653))
                    return StringTable.ReadString(10243);
                if (sGet == StringTable.ReadString(29662))
                    return StringTable.ReadString(10214);
                if (sGet == StringTable.ReadString(29671))
                    return StringTable.ReadString(9246);
                if (sGet == StringTable.ReadString(29678))
                    return StringTable.ReadString(10243);
                if (sGet == StringTable.ReadString(29685))
                    return StringTable.ReadString(10214);
                if (sGet == StringTable.ReadString(29692))
                    return StringTable.ReadString(10272);
                if (sGet == StringTable.ReadString(29699))
                    return StringTable.ReadString(10145);
                if (sGet == StringTable.ReadString(29706))
                    return StringTable.ReadString(10193);
                if (sGet == StringTable.ReadString(29713))
                    return StringTable.ReadString(10243);
                if (sGet == StringTable.ReadString(29726))
                    return StringTable.ReadString(10320);
                if (sGet == StringTable.ReadString(29739))
                    return StringTable.ReadString(9426);
                if (sGet == StringTable.ReadString(29754))
                    return StringTable.ReadString(9320);
                if (sGet == StringTable.ReadString(29777))
                    return StringTable.ReadString(10297);

                return StringTable.ReadString(9246);
            }
        }

        public int Format
        {
            get
            {
                string sGet = this.PMS.GetElement(iFormat, _position).Trim();
                // A blank cell gives 0; any other text that is not an integer makes int.Parse
                // throw.
                if (sGet.Length == 0) return 0;
                else return int.Parse(sGet);
            }
        }
    }
}
