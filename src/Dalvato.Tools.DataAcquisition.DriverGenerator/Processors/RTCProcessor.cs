/*
 * Turns rows of the write sheet into RTC clock-writing commands and a combined command order.
 * GetItemObject sorts each row by its signal cell. Init and end sequence rows contribute the
 * commands listed in their write-sequence cell. Rows naming a time field (English or Italian,
 * singular or plural) get a WriteSpecification whose value program reads a live
 * TimeWriteArgumentSpecification built alongside it. Each accepted row's commands are indexed by
 * its numeric row id. SpecializedBuilItem then fills the access coordinates and requires exactly 8
 * bits. CrossReferencesVerification registers the collected time arguments in the driver and
 * installs GetSequenceCommandList as the RTC overrider. When UseRTCSheet is false, every step
 * returns true at once.
 */
using System;
using System.Collections.Generic;
using App.DriverExport;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class RTCProcessor : DataModelProcessor<WriteSpecification>
    {
        /// <summary>
        /// Time arguments created by GetValueBuildingProgram, one per time-field row.
        /// CrossReferencesVerification adds them to the driver.
        /// </summary>
        List<TimeWriteArgumentSpecification> _automaticRTCList;
        /// <summary>
        /// Row id mapped to the commands that row contributes, in cell order. A row id seen twice
        /// is rejected in GetItemObject, so each key has one owner.
        /// </summary>
        Dictionary<UInt32, List<String>> _sequenceIndex;
        /// <summary>
        /// Each init row overwrites this key. An earlier init row would then be ordered among the
        /// ordinary rows by GetSequenceCommandList.
        /// </summary>
        UInt32? _initSequenceKey;
        UInt32? _endSequenceKey;

        const String AUTO_RTC_STEP_PREFIX = "AUTOMATIC_RTC_STEP_#";
        const String AUTO_RTC_PREFIX = "AUTOMATIC_RTC_#";
        const String INIT_SEQUENCE = "InitSequence";
        const String COMMAND_LABEL_INIT = "SeqInitScrittura RTC";

        const String COLUMN_SECOND = "Second";
        const String COLUMN_MINUTE = "Minute";
        const String COLUMN_HOUR = "Hour";

        const String COLUMN_SECONDS = "Seconds";
        const String COLUMN_MINUTES = "Minutes";
        const String COLUMN_HOURS = "Hours";

        const String COLUMN_DAY = "Day";
        const String COLUMN_DAYOFWEEK = "DayOfWeek";

        const String COLUMN_MONTH = "Month";
        const String COLUMN_YEAR = "Year";

        const String COLUMN_ITA_SECOND = "Secondi";
        const String COLUMN_ITA_MINUTE = "Minuti";
        const String COLUMN_ITA_HOUR = "Ore";

        const String COLUMN_ITA_DAY = "Giorno";
        const String COLUMN_ITA_DAYOFWEEK = "Giorno della settimana";

        const String COLUMN_ITA_MONTH = "Mese";
        const String COLUMN_ITA_YEAR = "Anno";

        const String END_SEQUENCE = "EndSequence";
        const String COMMAND_LABEL_END = "SeqEndScrittura RTC";

        public RTCProcessor() : base()
        {
            _sequenceIndex = new Dictionary<UInt32, List<String>>();
            _automaticRTCList = new List<TimeWriteArgumentSpecification>();
        }

        /// <summary>
        /// Signal cell text mapped to the time field it encodes. Lookup in GetItemObject is an
        /// exact, case-sensitive comparison, so each spelling needs its own entry.
        /// </summary>
        static Pair<String, TimeEncode>[] _mappingTable = new Pair<String, TimeEncode>[]
        {
            new Pair<String, TimeEncode>(COLUMN_SECOND, TimeEncode.Second),
            new Pair<String, TimeEncode>(COLUMN_ITA_SECOND, TimeEncode.Second),
            new Pair<String, TimeEncode>(COLUMN_SECONDS, TimeEncode.Second),
            new Pair<String, TimeEncode>(COLUMN_MINUTE, TimeEncode.Minute),
            new Pair<String, TimeEncode>(COLUMN_ITA_MINUTE, TimeEncode.Minute),
            new Pair<String, TimeEncode>(COLUMN_MINUTES, TimeEncode.Minute),
            new Pair<String, TimeEncode>(COLUMN_HOUR, TimeEncode.Hour),
            new Pair<String, TimeEncode>(COLUMN_ITA_HOUR, TimeEncode.Hour),
            new Pair<String, TimeEncode>(COLUMN_HOURS, TimeEncode.Hour),
            new Pair<String, TimeEncode>(COLUMN_DAY, TimeEncode.Day),
            new Pair<String, TimeEncode>(COLUMN_ITA_DAY, TimeEncode.Day),
            new Pair<String, TimeEncode>(COLUMN_DAYOFWEEK, TimeEncode.DayOfWeek),
            new Pair<String, TimeEncode>(COLUMN_ITA_DAYOFWEEK, TimeEncode.DayOfWeek),
            new Pair<String, TimeEncode>(COLUMN_MONTH, TimeEncode.Month),
            new Pair<String, TimeEncode>(COLUMN_ITA_MONTH, TimeEncode.Month),
            new Pair<String, TimeEncode>(COLUMN_YEAR, TimeEncode.Year),
            new Pair<String, TimeEncode>(COLUMN_ITA_YEAR, TimeEncode.Year),
        };

        protected override Boolean GetItemObject(ExcelSheet mainSheet, String itemId, out WriteSpecification itemObject)
        {
            Error error = null;
            itemObject = null;

            // The row is accepted without producing an object, so nothing RTC-related is
            // collected.
            if (CompilerConfiguration.UseRTCSheet.Value == false)
            {
                return true;
            }

            List<String> commandsSequence = new List<string>();
            Boolean isInitSequence = false;
            Boolean isEndSequence = false;

            // The signal cell alone decides whether the row is an init sequence, an end sequence
            // or a single time-field step.
            String columnSignal = mainSheet.GetElement(Signal.COLUMN_NAME, itemId);

            if (columnSignal == INIT_SEQUENCE
                || columnSignal == COMMAND_LABEL_INIT)
            {
                // For sequence rows itemObject stays null; only the command list from the
                // write-sequence column is kept.
                AddSequenceCommandList(mainSheet, itemId, commandsSequence);
                isInitSequence = true;
            }
            else if (columnSignal == END_SEQUENCE
                || columnSignal == COMMAND_LABEL_END)
            {
                AddSequenceCommandList(mainSheet, itemId, commandsSequence);
                isEndSequence = true;
            }
            else
            {
                Boolean found = false;

                foreach (Pair<String, TimeEncode> pair in _mappingTable)
                {
                    if (pair.FirstItem == columnSignal)
                    {
                        itemObject = new WriteSpecification();
                        // The step's id is the only command in its sequence, so
                        // GetSequenceCommandList places it by row number. For example, row "7"
                        // yields the command AUTOMATIC_RTC_STEP_#7.
                        itemObject.Id = AUTO_RTC_STEP_PREFIX + itemId;
                        commandsSequence.Add(itemObject.Id);

                        // The time argument is registered in _automaticRTCList even if the
                        // expression then fails to compile.
                        EProgram prog = GetValueBuildingProgram(pair.SecondItem, itemId);
                        if (prog != null)
                        {
                            found = true;
                            itemObject.ValueBuildingProgram = prog;
                        }

                        break;
                    }
                }

                // This is reached when no table entry matches, and also when the expression
                // failed. In the failed case the row gets this error in addition to the
                // compilation error, while itemObject keeps its id.
                if (!found)
                {
                    error = new Error(LRM.ErrorCodes.TYPE_SIGNATURE_NOT_RECOGNIZED, new String[] { columnSignal });
                }
            }

            if (error == null)
            {
                // The row id must be an unsigned decimal. For example, "12" gives 12, while text
                // with letters gives null and an error.
                UInt32? signalId = StringConversions.FromUnsignedDecimalToUInt32(itemId);
                if (signalId == null)
                {
                    error = new Error(LRM.ErrorCodes.POINTER_CIO_NOT_NUMBER, new String[] { itemId });
                }
                else
                {
                    UInt32 signalIndex = signalId.Value;
                    // The first row registered under an id keeps it; a second row with the same id
                    // becomes an error.
                    if (_sequenceIndex.ContainsKey(signalIndex))
                    {
                        error = new Error(LRM.ErrorCodes.POINTER_CIO_NOT_NUMBER, new String[] { itemId });
                    }
                    else
                    {
                        _sequenceIndex.Add(signalIndex, commandsSequence);
                        if (isInitSequence == true)
                        {
                            _initSequenceKey = signalIndex;
                        }
                        if (isEndSequence == true)
                        {
                            _endSequenceKey = signalIndex;
                        }
                    }
                }
            }


            // Errors are located on the write sheet's Store column and the row. Returning false
            // marks the row as failed.
            if (error != null)
            {
                error.SheetName = MainSheetName;
                error.ColumnName = MainColumnIndex;
                error.RowName = itemId;
                AddNotification(error);
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override Boolean SpecializedBuilItem(ExcelSheet mainSheet, WriteSpecification item, String itemId)
        {
            if (CompilerConfiguration.UseRTCSheet.Value == false)
            {
                return true;
            }

            Boolean result = true;

            ValueAccessCoordinatesProcessor vacp = new ValueAccessCoordinatesProcessor(mainSheet, itemId,
                                              item,
                                              CompilerConfiguration.CompilingProtocol,
                                              P0435Version,
                                              CompilerConfiguration.IgnoreModbusREV.Value,
                                              true
                                             );

            // The processor writes the coordinates into item. Its notifications are forwarded
            // whether or not it succeeded.
            result &= vacp.Run();

            AddNotificationRange(vacp.NotificationList);

            // Each time field is written as a single byte. A missing coordinate or any width other
            // than 8 bits fails the row.
            if(item.ValueAccessCoordinates == null || item.ValueAccessCoordinates.BitCount != 8)
            {
                Error e = new Error(LRM.ErrorCodes.TIMEWRITE_NOT_ONE_BYTE);
                e.SheetName = mainSheet.SheetName;
                e.RowName = itemId;
                AddNotification(e);
                result = false;
            }

            return result;
        }


        protected override Boolean CrossReferencesVerification(Driver driver)
        {
            if (CompilerConfiguration.UseRTCSheet.Value == false)
            {
                return true;
            }

            foreach (TimeWriteArgumentSpecification ws in _automaticRTCList)
            {
                ws.Description = new DictionaryEntry(null, null);
                // Processing stops at the first argument the driver refuses. The remaining
                // arguments are not added and the overrider is not installed.
                if (!driver.AddSpecification<WriteArgumentSpecification>(0, ws))
                {
                    Error e = new Error(LRM.ErrorCodes.RTC_ADD_SPECIFICATION, new String[] { ws.Id });
                    e.SheetName = MainSheetName;
                    AddNotification(e);
                    return false;
                }
            }

            // The method is passed as a delegate, so the order is computed when the overrider
            // calls it, from the index state at that time.
            CompilerConfiguration.RTCOverrider = new RTCWriteListOverrider(GetSequenceCommandList);

            return true;
        }

        protected override String MainSheetName
        {
            get
            {
                return LRM.SHEET_NAME_FOR_WRITE;
            }
        }

        protected override String MainColumnIndex
        {
            get
            {
                return Store.COLUMN_NAME;
            }
        }

        protected override string[] CommonPropertiesMap
        {
            get 
            {
                // The RTC sheet does not use the common property mapping, so any read of this
                // property throws.
                throw new Exception(LRM.COMMON_PROPERTIES_FOR_RTC_NOT_USED);
            }
        }

        /// <summary>
        /// Builds a single-field encoding pattern with live time and registers it before parsing.
        /// It wraps the argument id between the time and end placeholders, then returns a program
        /// holding that one condition, or null after adding a compilation error.
        /// </summary>
        EProgram GetValueBuildingProgram(TimeEncode te, String workingRowName)
        {
            TimeWriteArgumentSpecification ws = new TimeWriteArgumentSpecification();
            List<TimeEncode> pattern = new List<TimeEncode>();
            pattern.Add(te);
            ws.EncodingPattern = pattern;
            ws.Id = AUTO_RTC_PREFIX + workingRowName;
            ws.LiveTime = true;
            _automaticRTCList.Add(ws);

            String expression = LRM.EXPRESSION_PLUGIN_TIME_PLACEHOLDER + ws.Id + LRM.EXPRESSION_PLUGIN_PLACEHOLDER;

            ECondition condit;
            Boolean outCall = RpnConditionParser.TryParseCondition(expression, out condit);

            // Success is judged by the parsed condition being non-null; the parser's Boolean
            // result is not consulted.
            if (condit == null)
            {
                Error e = new Error(LRM.ErrorCodes.EXPRESSION_COMPILATION_ERROR, new String[] { expression });
                e.SheetName = MainSheetName;
                e.RowName = workingRowName;
                AddNotification(e);
                return null;
            }
            else
            {
                List<ECondition> cl = new List<ECondition>();
                cl.Add(condit);
                EProgram prog = new EProgram();
                prog.ConditionList = cl;
                return prog;
            }
        }

        /// <summary>
        /// Result order is the init commands, then the other rows by ascending row id, then the end
        /// commands. For example, {9: [x, y] as init, 5: [a], 2: [b]} gives x, y, b, a.
        /// </summary>
        private List<String> GetSequenceCommandList()
        {
            List<String> result = new List<string>();
            List<UInt32> keys = new List<uint>();


            foreach (KeyValuePair<UInt32, List<String>> kvp in _sequenceIndex)
            {
                if (_initSequenceKey.HasValue && _initSequenceKey.Value == kvp.Key)
                {
                    continue; //inizio sempre con la init sequence
                }

                if (_endSequenceKey.HasValue && _endSequenceKey.Value == kvp.Key)
                {
                    continue; //termino sempre con la end sequence
                }
                keys.Add(kvp.Key);
            }

            // Dictionary enumeration follows no key order, so the sort is what orders the steps by
            // row id.
            keys.Sort();

            // add init sequence, if required
            if(_initSequenceKey.HasValue)
            {
                result.AddRange(_sequenceIndex[_initSequenceKey.Value]);
            }

            //add sequence commands ordered by rowindex
            foreach(UInt32 key in keys)
            {
                result.AddRange(_sequenceIndex[key]);
            }

            // add end sequence command, if required
            if (_endSequenceKey.HasValue)
            {
                result.AddRange(_sequenceIndex[_endSequenceKey.Value]);
            }

            return result;
        }

        /// <summary>
        /// Splits the version's write-sequence cell on the version's separator and drops empty
        /// pieces. For example, with separator ";" the text "A;;B" adds A then B. An empty cell
        /// adds nothing.
        /// </summary>
        private void AddSequenceCommandList(ExcelSheet sheet, string itemId, List<string> seq)
        {
            String commandListColname = P0435Translator.GetColumns(P0435Functions.COLUMN_4_WRITE_SEQUENCE, P0435Version);
            String separator = P0435Translator.GetString(P0435Functions.STRING_4_WRITE_OPERATIONS_SEPARATOR, P0435Version);
            String commandListPropertyValue = sheet.GetElement(commandListColname, itemId);
            String[] separated = commandListPropertyValue.Split(new String[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String command in separated)
            {
                seq.Add(command);
            }
        }
    }
}
