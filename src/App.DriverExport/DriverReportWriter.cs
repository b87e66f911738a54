/*
 * Builds a plain-text report for one device address from an Excel workbook of parameters and
 * collects all of it in the public reportText builder. The constructor opens the workbook and
 * picks a map sheet, trying one name and then a fallback. GenerateReport writes comment blocks,
 * lines derived from the address, and one block per parameter that passes a read-type filter.
 * AppendParameterMap reads a map file and turns it into per-parameter addresses through
 * MapProcessor and ParamPermissionProcessor. It then appends one line per consecutively numbered
 * address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Legacy;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;

namespace App.DriverExport
{
    /// <summary>
    /// Callers read the output from reportText, which accumulates across every call on one
    /// instance.
    /// </summary>
    internal class DriverReportWriter
    {
        #region Fields

        /// <summary>
        /// Opened in the constructor; GenerateReport looks its sheets up again on this object
        /// instead of reusing mapSheet.
        /// </summary>
        private ExcelRW workbook;

        /// <summary>
        /// Chosen once at construction and read only by AppendParameterMap; it stays null when the
        /// workbook has neither sheet.
        /// </summary>
        private ExcelSheet mapSheet;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Opens the workbook right away and keeps the map sheet, or the fallback sheet that
        /// GenerateReport also accepts, for later address listings.
        /// </summary>
        public DriverReportWriter(ExcelRW excel)
        {
            // The workbook is opened before the sheet lookups below run on it.
            excel.Open();

            this.workbook = excel;

            this.mapSheet = excel.GetSheet(StringTable.ReadString(20368));

            if (this.mapSheet == null)
            {
                // Fallback lookup, tried only when the first sheet name is not found.
                this.mapSheet = excel.GetSheet(StringTable.ReadString(18131));
            }
        }

        /// <summary>
        /// Builds the reader from the file's full path and delegates to the other constructor, so
        /// the file is opened as soon as the writer exists.
        /// </summary>
        public DriverReportWriter(FileInfo excelFile)
            :this(new ExcelRW(excelFile.FullName))
        {

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Nothing here clears this builder, so calling GenerateReport twice appends a second
        /// report after the first.
        /// </summary>
        public StringBuilder reportText = new StringBuilder();

        /// <summary>
        /// Set by GenerateReport and also used in AppendParameterMap's error message.
        /// </summary>
        public int deviceAddress = 0;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Writes header blocks and address lines, then one block per matching parameter. Throws
        /// ArgumentException for a zero address or a sheet with two rows or fewer.
        /// </summary>
        public void GenerateReport(int address)
        {
            // Stored before validation, so a rejected zero address still ends up in the field.
            this.deviceAddress = address;

            // Repeats the constructor's sheet choice on every call: the first name, else the
            // fallback.
            ExcelSheet sheet = this.workbook.GetSheet(StringTable.ReadString(20368));

            if (sheet == null)
            {
                sheet =
                  this.workbook.GetSheet(StringTable.ReadString(18131));
            }

            if (this.deviceAddress == 0)
            {
                throw new ArgumentException(StringTable.ReadString(29780));
            }

            // Formatted once and reused in several header and body lines.
            string addressText = string.Format(StringTable.ReadString(7287), this.deviceAddress);

            // The sheet must have more than two rows; YDim of 2 or less is rejected.
            if (sheet.YDim <= 2)
            {
                throw new ArgumentException(StringTable.ReadString(29813));
            }

            // AppendCommentLine pads each line of this block to a fixed width between the open and
            // close texts.
            this.OpenCommentBlock();
            this.AppendCommentLine(StringTable.ReadString(7302) + addressText + StringTable.ReadString(7339));
            // Uses the current local date in long format, so the output differs from day to day.
            this.AppendCommentLine(StringTable.ReadString(7348) + DateTime.Now.ToLongDateString());
            this.AppendCommentLine(StringTable.ReadString(29874));
            this.AppendCommentLine(StringTable.ReadString(7418));

            this.CloseCommentBlock();

            this.reportText.Append(StringTable.ReadString(7568));

            this.reportText.Append(StringTable.ReadString(7611));
            this.OpenCommentBlock();
            this.AppendCommentLine(StringTable.ReadString(7660) + addressText + StringTable.ReadString(7671) + addressText + StringTable.ReadString(164));
            // Empty text still produces a full padded line inside the block.
            this.AppendCommentLine(string.Empty);
            this.AppendCommentLine(string.Empty);
            this.AppendCommentLine(StringTable.ReadString(7696));
            this.AppendCommentLine(StringTable.ReadString(7731));
            this.AppendCommentLine(string.Empty);

            this.CloseCommentBlock();
            this.reportText.Append(StringTable.ReadString(7766));

            this.reportText.Append(StringTable.ReadString(7831) + addressText +
              StringTable.ReadString(7868));

            this.reportText.Append(StringTable.ReadString(7877));

            // The address is appended here as a plain decimal number.
            this.reportText.Append(
              StringTable.ReadString(7884) + this.deviceAddress +
              StringTable.ReadString(7931));

            this.reportText.Append(StringTable.ReadString(7938));

            // Splits the address into high and low bytes, formats each with the same format text,
            // then appends the trimmed decimal address. For 1000: 1000 / 256 = 3 and 1000 % 256 =
            // 232, since 3 * 256 = 768.
            this.reportText.Append(StringTable.ReadString(8001) + this.FormatValue(this.deviceAddress / 256, StringTable.ReadString(2524)) +
              StringTable.ReadString(8062) +
              this.FormatValue(this.deviceAddress % 256, StringTable.ReadString(2524)) +
              StringTable.ReadString(8067) + this.TrimText(this.ToText(this.deviceAddress)) +
              StringTable.ReadString(8114));

            this.reportText.Append(StringTable.ReadString(8135));

            this.reportText.Append(StringTable.ReadString(8166));

            // Only parameters whose TipoLettura equals one fixed value get a block; all others are
            // skipped.
            foreach (Parameter parameter in new ParamManager(this.workbook))
            {
                string readType = parameter.TipoLettura;

                if (readType != StringTable.ReadString(24688))
                {
                    continue;
                }

                this.AppendParameter(parameter);
            }
        }

        /// <summary>
        /// Appends one line per entry of the address map built from the file at mapFilePath, using
        /// the constructor's map sheet. Throws when no map is produced.
        /// </summary>
        public void AppendParameterMap(string mapFilePath, bool permissionOption, bool mapOption, bool isAllDriver)
        {
            short parameterCount;

            Dictionary<uint, uint?> addresses = this.ExtractParameterAddresses(mapFilePath, this.mapSheet, permissionOption, mapOption, isAllDriver, out parameterCount);

            // A null map becomes an exception that names the current deviceAddress.
            if (addresses == null)
            {
                throw new Exception(StringTable.ReadString(29935) + this.deviceAddress);
            }

            // Numbers run from 1 to Count, and the first missing number ends the method. With keys
            // {1, 2, 4}, Count is 3, so lines for 1 and 2 are written, and the method returns at
            // 3.
            for (uint number = 1; number <= addresses.Count; number++)
            {
                if (!addresses.ContainsKey(number))
                {
                    return;
                }

                // The value is a nullable uint; a value without content gives an empty string
                // here.
                string parameterAddress = addresses[number].ToString();

                // Every line repeats the same parameterCount, followed by the entry number and its
                // address.
                this.reportText.Append(StringTable.ReadString(30042) + parameterCount +
                  StringTable.ReadString(8062) + number +
                  StringTable.ReadString(8062) + parameterAddress +
                  StringTable.ReadString(30105));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the whole map file as text, lets MapProcessor turn it into values keyed by
        /// parameter index, and reads a count from one labelled parameter. It then lets
        /// ParamPermissionProcessor build the address map from the same values.
        /// </summary>
        private Dictionary<uint, uint?> ExtractParameterAddresses(string mapFilePath, ExcelSheet sheet, bool permissionOption, bool mapOption, bool isAllDriver, out short parameterCount)
        {
            string content;
            // Opened read-only; disposing the reader at the end of the using block releases the
            // file.
            using (TextReader reader = new StreamReader(File.Open(mapFilePath, FileMode.Open, FileAccess.Read)))
            {
                content = reader.ReadToEnd();
            }

            Dictionary<uint, string> valuesByIndex = null;
            MapProcessor map = new MapProcessor();

            bool result = map.ExtractValuesFromMap(
                sheet,
                P0435Version.V3_16,
                content,
                mapOption,
                isAllDriver,
                out valuesByIndex);

            // The enumerator's Current is checked before its first MoveNext call.
            ParameterEnum parameters = new ParameterEnum(sheet);

            // Stops at the first parameter whose upper-cased label equals any of three fixed
            // names. If the enumeration runs out first, it throws an exception naming the sheet.
            while (true)
            {
                string param = ((Parameter)parameters.Current).Label.ToUpper();
                if (param == StringTable.ReadString(20554))
                {
                    break;
                }

                if (param == StringTable.ReadString(30116))
                {
                    break;
                }

                if (param == StringTable.ReadString(30123))
                {
                    break;
                }

                if (!parameters.MoveNext())
                {
                    throw new Exception(StringTable.ReadString(30136) + sheet.SheetName);
                }
            }

            // Throws if no value exists for that index, or if the text is not a number within
            // short range.
            parameterCount = short.Parse(valuesByIndex[(uint)((Parameter)parameters.Current).Index]);

            Dictionary<uint, uint?> addresses = null;
            ParamPermissionProcessor permissionProcessor = new ParamPermissionProcessor();

            bool result2 = permissionProcessor.ExtractParamPermissions(
                sheet,
                P0435Version.V3_16,
                valuesByIndex,
                permissionOption,
                isAllDriver,
                out addresses);

            return addresses;
        }

        /// <summary>
        /// Public helper that appends two fixed texts as a separator between sections.
        /// </summary>
        public void AppendSectionBreak()
        {
            this.reportText.Append(StringTable.ReadString(8181));
            this.reportText.Append(StringTable.ReadString(8214));
        }

        /// <summary>
        /// Byte size picks the layout. A 1-byte parameter gets a format layout when it is a
        /// complemented byte, and a bit-field layout otherwise. A 2-byte parameter gets a reversed
        /// flag and a header type chosen by Complemented. Any other size writes only the footer.
        /// </summary>
        private void AppendParameter(Parameter parameter)
        {
            // The same address name is used for every parameter.
            string addressName = StringTable.ReadString(30171);

            switch (parameter.ByteNumber)
            {
                case 1:
                    {
                        if (parameter.IsByte() && parameter.Complemented)
                        {
                            this.AppendParameterHeader(parameter, StringTable.ReadString(8379));
                            this.AppendLabel(parameter);
                            this.AppendScale(parameter);
                            this.AppendLowLimit(parameter);
                            this.AppendHighLimit(parameter);
                            this.AppendValue(parameter);
                            this.AppendAddress(parameter, addressName, parameter.ByteNumber);
                            this.AppendComplementedFlag(parameter);
                            this.AppendFormat(parameter);

                            break;
                        }

                        this.AppendParameterHeader(parameter, StringTable.ReadString(8273));
                        this.AppendLabel(parameter);
                        this.AppendScale(parameter);
                        this.AppendLowLimit(parameter);
                        this.AppendHighLimit(parameter);
                        this.AppendValue(parameter);
                        this.AppendAddress(parameter, addressName, parameter.ByteNumber);
                        this.AppendComplementedFlag(parameter);
                        this.AppendBitMask(parameter);
                        break;
                    }

                case 2:
                    {
                        this.AppendParameterHeader(parameter, parameter.Complemented ? StringTable.ReadString(8352) : StringTable.ReadString(8327));
                        this.AppendLabel(parameter);
                        this.AppendScale(parameter);
                        this.AppendLowLimit(parameter);
                        this.AppendHighLimit(parameter);
                        this.AppendValue(parameter);
                        this.AppendAddress(parameter, addressName, parameter.ByteNumber);
                        this.AppendReversedFlag(parameter);
                        this.AppendFormat(parameter);
                        break;
                    }

                default: break;
            }

            this.AppendParameterFooter(parameter);
        }

        /// <summary>
        /// Takes hex text from Filter, starting two characters past where the first marker begins
        /// and ending at the second marker. It finds the lowest set bit and the length of the run
        /// of set bits that starts there. For mask 0x38 (binary 111000), firstBit is 3 and bitCount
        /// is 3.
        /// </summary>
        private void AppendBitMask(Parameter parameter)
        {
            int start = parameter.Filter.IndexOf(StringTable.ReadString(30216)) + 2;
            int end = parameter.Filter.IndexOf(StringTable.ReadString(1517));
            string maskText = parameter.Filter.Substring(start, end - start);
            long mask = int.Parse(maskText, NumberStyles.HexNumber);
            int firstBit = -1;
            // Starts at 1 because the first set bit is counted by setting firstBit, not by
            // incrementing this.
            int bitCount = 1;

            // Examines bits 0 to 30 only. A zero mask leaves firstBit at -1 and bitCount at 1.
            for (int bit = 0; bit <= 30; bit++)
            {
                if (mask % 2 != 0)
                {
                    if (firstBit < 0)
                    {
                        firstBit = bit;
                    }
                    else
                    {
                        bitCount++;
                    }
                }
                else
                {
                    // A clear bit after the run has started ends the scan, so only the first
                    // contiguous run is counted.
                    if (firstBit >= 0)
                    {
                        break;
                    }
                }

                mask = mask / 2;
            }

            this.reportText.Append(StringTable.ReadString(11853) + firstBit);
            this.reportText.Append(StringTable.ReadString(11853) + bitCount);
        }

        /// <summary>
        /// Opens a parameter block with the register type text and the parameter index;
        /// AppendParameterFooter closes it with the same index.
        /// </summary>
        private void AppendParameterHeader(Parameter parameter, string registerType)
        {
            this.reportText.Append(
                StringTable.ReadString(8748) + registerType + StringTable.ReadString(8817) + parameter.Index);
        }

        private void AppendParameterFooter(Parameter parameter)
        {
            this.reportText.Append(
                StringTable.ReadString(11960) + parameter.Index + StringTable.ReadString(12025));
        }

        /// <summary>
        /// The address is formatted with a fixed format text and followed by the byte count passed
        /// in.
        /// </summary>
        private void AppendAddress(Parameter parameter, string addressName, int byteNumber)
        {
            this.reportText.Append(
                StringTable.ReadString(30219) + addressName + StringTable.ReadString(30365) +
              parameter.Address.ToString(StringTable.ReadString(11036)) + StringTable.ReadString(8062) + byteNumber +
              StringTable.ReadString(1517));
        }

        private void AppendScale(Parameter parameter)
        {
            this.reportText.Append(StringTable.ReadString(10347) + parameter.Scale);
        }

        private void AppendLabel(Parameter parameter)
        {
            this.reportText.Append(StringTable.ReadString(8824) + parameter.Label + StringTable.ReadString(8931));
        }

        private void AppendValue(Parameter parameter)
        {
            this.reportText.Append(
                StringTable.ReadString(8934) + parameter.Value + StringTable.ReadString(1517));
        }

        private void AppendFormat(Parameter parameter)
        {
            this.reportText.Append(StringTable.ReadString(10347) + parameter.Format);
        }

        /// <summary>
        /// When the limit comes from another parameter, only that parameter's Index is written;
        /// otherwise the literal HighLim value is written. AppendLowLimit follows the same pattern
        /// with the same texts.
        /// </summary>
        private void AppendHighLimit(Parameter parameter)
        {
            if (parameter.HighLimParameter != null)
            {
                this.reportText.Append(StringTable.ReadString(10452));
                this.reportText.Append(StringTable.ReadString(10598) + parameter.HighLimParameter.Index + StringTable.ReadString(1517));
            }
            else
            {
                this.reportText.Append(StringTable.ReadString(10748));
                this.reportText.Append(StringTable.ReadString(10886) + parameter.HighLim + StringTable.ReadString(1517));
            }
        }

        private void AppendLowLimit(Parameter parameter)
        {
            if (parameter.LowLimParameter != null)
            {
                this.reportText.Append(StringTable.ReadString(10452));
                this.reportText.Append(StringTable.ReadString(10598) + parameter.LowLimParameter.Index + StringTable.ReadString(1517));
            }
            else
            {
                this.reportText.Append(StringTable.ReadString(10748));
                this.reportText.Append(StringTable.ReadString(10886) + parameter.LowLim + StringTable.ReadString(1517));
            }
        }

        private void AppendReversedFlag(Parameter parameter)
        {
            // Writes one of two fixed texts, chosen by IsReversed; AppendComplementedFlag uses the
            // same pair of texts.
            this.reportText.Append(StringTable.ReadString(10347) + (!parameter.IsReversed() ? StringTable.ReadString(11833) : StringTable.ReadString(11844)));
        }

        private void AppendComplementedFlag(Parameter parameter)
        {
            this.reportText.Append(StringTable.ReadString(10347) + (!parameter.Complemented ? StringTable.ReadString(11833) : StringTable.ReadString(11844)));
        }

        /// <summary>
        /// CloseCommentBlock writes the same two texts in reverse order, so the block's edges
        /// mirror each other.
        /// </summary>
        private void OpenCommentBlock()
        {
            this.reportText.Append(StringTable.ReadString(8406));
            this.reportText.Append(StringTable.ReadString(8570));
        }

        private void AppendCommentLine(string text)
        {
            // PadRight pads short text to 75 characters but does not cut longer text, so a long
            // line runs past the block's width.
            this.reportText.Append(StringTable.ReadString(8734) + text.PadRight(75, ' ') + StringTable.ReadString(8739));
        }

        private void CloseCommentBlock()
        {
            this.reportText.Append(StringTable.ReadString(8570));
            this.reportText.Append(StringTable.ReadString(8406));
        }

        /// <summary>
        /// Null becomes an empty string so the string concatenations above never receive null.
        /// </summary>
        private string ToText(object value)
        {
            return value != null
              ? value.ToString()
              : string.Empty;
        }

        private string TrimText(string text)
        {
            return text != null ? text.Trim() : string.Empty;
        }

        /// <summary>
        /// Wraps the format between two fixed texts to build a composite format string for the
        /// value. A null format returns an empty string.
        /// </summary>
        private string FormatValue(object value, string format)
        {
            return format != null
              ? string.Format(StringTable.ReadString(12042) + format + StringTable.ReadString(12049), value)
              : string.Empty;
        }
        #endregion

    }
}
