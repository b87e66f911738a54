/*
 * Reads one row of a P0435 Excel sheet, found by data model id, and builds the AccessCoordinates
 * that say where a value sits in device memory and how to decode it. If every step succeeds, it
 * stores them on the data model. Run dispatches on the protocol to the SNAP7 or Modbus path. Each
 * path resolves a MemoryAddress, either a virtual one from the address text or one built from the
 * command, offset and size/subaddress, then fills in signedness and encoding and finally bit
 * start, bit count and endianness. Failures travel back as Error objects tagged with row, column
 * and sheet, and the top level turns them into notifications. A final size check confirms that the
 * bit range fits in the resolved address.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.Virtual;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Reports problems through the base Processor's AddNotification, so callers get a bool and
    /// must read the notifications to learn why a row failed.
    /// </summary>
    public class ValueAccessCoordinatesProcessor : Processor
    {
        // Parameters

        private ExcelSheet _sheet;
        /// <summary>
        /// Row key for every _sheet.GetElement lookup, also copied into RowName on most errors.
        /// </summary>
        private string _dataModelId;
        /// <summary>
        /// Target object, written only once the whole row has parsed and passed
        /// CheckAddressValidation.
        /// </summary>
        private IValueAccessCoordinatesProperty _dataModel;
        /// <summary>
        /// Only SNAP7 and MODBUS are handled; any other value makes ProcessAccessCoordinates throw.
        /// </summary>
        private NetworkProtocol _protocol;
        /// <summary>
        /// Chooses the header text for each logical column through P0435Translator. It also chooses
        /// the filter parser in ProcessBitStartBitCount, where only V3_16 and V4_1 are accepted.
        /// </summary>
        private P0435Version _p0435Version;
        /// <summary>
        /// When true, the complemented column is never read and every value is marked signed with
        /// the Default encoding.
        /// </summary>
        private bool _ignoreComplemented;
        /// <summary>
        /// When true, IsLittleEndian is forced to false whatever the filter column says;
        /// IsSpecialLittleEndian is still taken from the filter.
        /// </summary>
        private bool _ignoreLittleEndian;

        /// <summary>
        /// Only stores the arguments; no sheet access happens until Run.
        /// </summary>
        public ValueAccessCoordinatesProcessor(ExcelSheet sheet, string dataModelId,
                                               IValueAccessCoordinatesProperty dataModel, NetworkProtocol protocol,
                                               P0435Version p0435Version, bool ignoreLittleEndian, bool ignoreComplemented)
        {
            _sheet = sheet;
            _dataModelId = dataModelId;
            _dataModel = dataModel;
            _protocol = protocol;
            _p0435Version = p0435Version;
            _ignoreComplemented = ignoreComplemented;
            //This flag allows to force LE to false (to use for instance, the modbus parameters that seem to have always WORD swapped)
            _ignoreLittleEndian = ignoreLittleEndian;
        }

        /// <summary>
        /// Same as the full constructor with ignoreComplemented set to false, so signedness is read
        /// from the sheet.
        /// </summary>
        public ValueAccessCoordinatesProcessor(ExcelSheet sheet, string dataModelId,
                                               IValueAccessCoordinatesProperty dataModel, NetworkProtocol protocol,
                                               P0435Version p0435Version, bool ignoreLittleEndian)
            : this(sheet, dataModelId, dataModel, protocol, p0435Version, ignoreLittleEndian, false)
        {
        }

        /// <summary>
        /// Returns true only when ValueAccessCoordinates has been assigned; on false a notification
        /// has already been added.
        /// </summary>
        public bool Run()
        {
            return ProcessAccessCoordinates();
        }

        private bool ProcessAccessCoordinates()
        {
            Error error = null;
            AccessCoordinates dataModelAccessCoordinates;
            // An unsupported protocol throws instead of adding a notification, so it aborts the
            // caller rather than marking one row as bad.
            switch (_protocol)
            {
                case NetworkProtocol.SNAP7:
                    error = ProcessSNAP7(out dataModelAccessCoordinates);
                    break;

                case NetworkProtocol.MODBUS:
                    error = ProcessModbus(out dataModelAccessCoordinates);
                    break;

                default:
                    throw new Exception(Resources.MsgError_P0435_ValueAccessCoordinatesProcessor_NotFoundProtocol);
            }


            if (error != null)
            {
                // Errors from the protocol paths are not notified inside them, so this is the
                // single place they are reported.
                AddNotification(error);
                return false;
            }

            // CheckAddressValidation adds its own notification, so nothing is added here.
            if (!CheckAddressValidation(dataModelAccessCoordinates))
                return false;

            // Assigning only at the end means a failed row leaves any earlier
            // ValueAccessCoordinates on the model untouched.
            _dataModel.ValueAccessCoordinates = dataModelAccessCoordinates;
            return true;
        }

        /// <summary>
        /// Returns null on success. dataModelAccessCoordinates is non-null once any address
        /// resolution has been attempted, but it is only meaningful when the result is null.
        /// </summary>
        private Error ProcessSNAP7(out AccessCoordinates dataModelAccessCoordinates)
        {
            dataModelAccessCoordinates = null;
            uint memoryOffSet;
            uint memorySizeSubaddress;
            Error error;

            // The write-command column is preferred; sheets that lack it fall back to the plain
            // command column. The chosen header is later reported as the error column.
            string commandColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MICRONET_WRITE_COMMAND,
                                                              _p0435Version);
            if(!_sheet.HasColumn(commandColumn))
                commandColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MICRONET_COMMAND, _p0435Version);
                

            // "WS" selects a virtual address. Any other text is passed to
            // MemoryAddressBuilderFunctionMap as the builder key.
            string commandElement = _sheet.GetElement(commandColumn, _dataModelId);
            
            string addressColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MICRONET_ADDRESS, _p0435Version);
            
            //******************************************
            //Filter B378-I205
            //******************************************
            string filterColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_FILTER, _p0435Version);
            // Used here only for the S7400 size override below; ProcessBitStartBitCount reads the
            // same cell again.
            string filterElement = _sheet.GetElement(filterColumn, _dataModelId);


            //******************************************
            //Televis Properties (only P04354) B374-I626
            //******************************************
            string televisPropertiesElement = string.Empty;

            if (_p0435Version.Equals(P0435Version.V4_1))
            {

                if (_sheet.SheetName.Equals(ExcelWorksheetParameterPropertyValueExtractor.ProcessSheetParameters))
                {
                    string televisPropertiesColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_TELEVIS_PROPERTIES,
                                                                                _p0435Version);
                    televisPropertiesElement = _sheet.GetElement(televisPropertiesColumn, _dataModelId);

                    //Gets Alarm Condition
                    string alarmConditionElement = _sheet.GetElement(ExcelWorksheetAlarmPropertyValueExtractor.AlarmCondition,
                                                         _dataModelId);
                }
            }


            // Created before the address is resolved because the virtual path sets readback flags
            // on it directly.
            dataModelAccessCoordinates = new AccessCoordinates();

            string memorySizeSubaddressColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MICRONET_SIZE_SUBADRRESS,_p0435Version);

            MemoryAddress memoryAddress;


            // Virtual addresses skip the offset and size columns entirely; only the address text
            // is used.
            if (commandElement == "WS")
            {
                if (!ProcessAccessCoordinatesVirtualMemorySnap7(NetworkProtocol.SNAP7, addressColumn, dataModelAccessCoordinates, out memoryAddress,
                                                                out error))
                    return error;
            }
            else
            {

                #region Process Offset

                // The address column must parse as an unsigned 32-bit number; anything else
                // becomes a "cannot decode address" error on that column.
                error = ProcessUInt32Element(addressColumn, out memoryOffSet);
                if (error != null)
                    return error;

                #endregion Process Offset

                #region Process Size-Subaddress

                // The size/subaddress column is parsed the same way and passed unchanged to the
                // builder.
                error = ProcessUInt32Element(memorySizeSubaddressColumn, out memorySizeSubaddress);
                if (error != null)
                    return error;

                #endregion Process Size-Subaddress

                // The builder picks the address type from the command text. Builder errors carry
                // no location, so the row, command column and sheet are filled in here.
                error = MemoryAddressBuilderFunctionMap.GetMemoryAddress(commandElement, memoryOffSet, memorySizeSubaddress,
                                                                         out memoryAddress);
                if (error != null)
                {
                    error.RowName = _dataModelId;
                    error.ColumnName = commandColumn;
                    error.SheetName = _sheet.SheetName;
                    return error;
                }
            }

            //ONLY S7400
            //*************************************************************
            //v4.3 - To read a DRVOSAddress only (with area, offset and size).
            //B374-F371
            if (televisPropertiesElement.Equals("WORD_READ_ONLY") && memoryAddress.GetType() == typeof(DRVOSAddress) && filterElement.Contains("RESULT"))
            {
                // When the cell is WORD_READ_ONLY, the address is a DRVOSAddress and the filter
                // mentions RESULT, a new DRVOSAddress is built. It keeps the area, multi-area and
                // offset but takes its size from the filter value cast to byte. A null filter
                // result keeps the original size.
                uint? filtersSizes = CommonProcessors.ProcessFilterElementsAsArray(filterElement);
                if (filtersSizes != null)
                    memoryAddress = new DRVOSAddress(((DRVOSAddress) memoryAddress).Area,
                                                     ((DRVOSAddress) memoryAddress).MultiArea,
                                                     ((DRVOSAddress) memoryAddress).Offset,
                                                     (byte) filtersSizes.Value);
            }

            // Set before the signed and bit steps so the address is in place even when those steps
            // fail.
            dataModelAccessCoordinates.MemoryAddress = memoryAddress;

            
            //*************************************************************

            #region Process Signed

            error = ProcessDMAccessCoordinateSigned(dataModelAccessCoordinates);

            if (error != null)
                return error;

            #endregion

            #region Process BitStart/SubIndex and BitCount/SubSize

            // The bit/endianness step's Error (null on success) becomes this method's result.
            return ProcessBitStartBitCount(dataModelAccessCoordinates);

            #endregion
        }


        /// <summary>
        /// Mirrors ProcessSNAP7 but has no size column: the subaddress is derived from the filter's
        /// bit count instead.
        /// </summary>
        private Error ProcessModbus(out AccessCoordinates dataModelAccessCoordinates)
        {
            dataModelAccessCoordinates = null;
            uint memoryAddress = 0x00;
            Error error = null;

            var commandColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MODBUS_COMMAND, _p0435Version);
            var commandElement = _sheet.GetElement(commandColumn, _dataModelId);
            // Default subaddress passed to the builder when the filter's bit count is 16 or less.
            uint subaddress = 0x02;

            //******************************************
            //Filter B378-I205
            //******************************************
            var filterColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_FILTER, _p0435Version);
            var filterElement = _sheet.GetElement(filterColumn, _dataModelId);



            bool isSigned;
            bool isSpecialLittleEndian;
            uint bitStart, bitCount;
            
            // Always uses the P04354 filter parser, whatever _p0435Version is, and here only
            // bitCount is used. Errors from it come back without row or column set.
            error = CommonProcessors.ProcessFilterElementsFromP04354(filterElement, out isSigned, out isSpecialLittleEndian, out bitStart, out bitCount);
            if (error != null)
                return error;

            if (bitCount > 0x10)
            {
                // Rounds the bit count up to whole 16-bit words and doubles the result. For
                // example, 17 or 32 bits give (32+15)/16 = 2, so the subaddress becomes 4; 48 bits
                // gives 63/16 = 3, so it becomes 6; 16 bits keeps the default 2.
                subaddress = ((bitCount + 0x0F)/0x10);
                subaddress = subaddress * 2;
            }

            var addressColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MODBUS_ADDRESS, _p0435Version);
            dataModelAccessCoordinates = new AccessCoordinates();

            #region Virtual Address
            MemoryAddress memoryAddressFromMap;
            // "WV" is the Modbus marker for a virtual address; the lookup is keyed by MODBUS
            // rather than SNAP7.
            if (commandElement == "WV")
            {
                if (
                    !ProcessAccessCoordinatesVirtualMemorySnap7(NetworkProtocol.MODBUS, addressColumn,
                                                                dataModelAccessCoordinates,out memoryAddressFromMap, out error))
                    return error;
            }
            else
            #endregion Virtual Address
            {

                #region Process Offset

                // The Modbus address column must parse as an unsigned 32-bit number, like the
                // SNAP7 offset.
                error = ProcessUInt32Element(addressColumn, out memoryAddress);
                if (error != null)
                    return error;

                #endregion Process Offset
                // Builder failures get the same row/column/sheet tagging as in the SNAP7 path.
                error = MemoryAddressBuilderFunctionMap.GetMemoryAddress(commandElement, memoryAddress, subaddress,
                                                                      out memoryAddressFromMap);
                if (error != null)
                {
                    error.RowName = _dataModelId;
                    error.ColumnName = commandColumn;
                    error.SheetName = _sheet.SheetName;
                    return error;
                }

            }
            // Both branches leave memoryAddressFromMap non-null here, because each returns early
            // on failure.
            dataModelAccessCoordinates.MemoryAddress = memoryAddressFromMap;

            #region Process Signed

            // Signedness is read after the address, so a bad complemented cell is reported only
            // once the address has parsed.
            error = ProcessDMAccessCoordinateSigned(dataModelAccessCoordinates);

            if (error != null)
                return error;

            #endregion

            #region Process BitStart/SubIndex and BitCount/SubSize

            return ProcessBitStartBitCount(dataModelAccessCoordinates);

            #endregion
        }

        /// <summary>
        /// Resolves a virtual address from the raw address text for the given protocol. A null
        /// lookup yields an untagged error and returns false. On success the coordinates are marked
        /// as able to skip readback, with no readback emulation data.
        /// </summary>
        private bool ProcessAccessCoordinatesVirtualMemorySnap7(NetworkProtocol protocol, string addressColumn,
                                                                AccessCoordinates dataModelAccessCoordinates,out MemoryAddress virtualAddress,out Error error
            )
        {
            error = null;
            var offsetElement = _sheet.GetElement(addressColumn, _dataModelId);
            virtualAddress = MemoryAddressBuilderFunctionMap.GetVirtualMemoryAddress(protocol, offsetElement);
            if (virtualAddress == null)
            {
        
                error = new Error(Resources.MsgError_P0435_ValueAccessCoordinatesProcessor_NotFoundVirtualAddress);
                return false;
            }
            // Set only for virtual addresses; the regular paths never touch these two properties.
            dataModelAccessCoordinates.CanISkipReadback = true;
            dataModelAccessCoordinates.ReadbackEmulationFillingData = null;

            return true;
        }

        /// <summary>
        /// Sets IsSigned and NumericEncoding, returning an Error only when the complemented cell is
        /// unreadable. "[Ones-Complemented]" and "[Two-Complemented]" mark the value as signed with
        /// that encoding. Any other text is parsed as a true/false field and keeps the Default
        /// encoding.
        /// </summary>
        private Error ProcessDMAccessCoordinateSigned(AccessCoordinates dataModelAccessCoordinates)
        {
            bool isSigned = false;
            var numericEncoding = NumericEncoding.Default;

            if (_ignoreComplemented)
                isSigned = true;
            else
            {
                #region Process Signed
                var columnsHeader = P0435Translator.GetColumns(P0435Functions.COLUMN_4_COMPLEMENTED, _p0435Version);

                var isComplementedElement = _sheet.GetElement(columnsHeader, _dataModelId);

                if (isComplementedElement == "[Ones-Complemented]")
                {
                    isSigned = true;
                    numericEncoding = NumericEncoding.OnesComplement;
                }
                else if (isComplementedElement == "[Two-Complemented]")
                {
                    isSigned = true;
                    numericEncoding = NumericEncoding.TwosComplement;
                }
                else
                {
                    // A cell that is neither bracketed marker nor valid true/false text fails
                    // here, tagged with the complemented column.
                    var error = CommonProcessors.ProcessTrueFalseField(isComplementedElement, out isSigned);
                    if (error != null)
                    {
                        error.RowName = _dataModelId;
                        error.ColumnName = columnsHeader;
                        error.SheetName = _sheet.SheetName;
                        return error;
                    }
                }
                #endregion
            }

            // Reached only without errors, so a failed cell leaves both properties as they were.
            dataModelAccessCoordinates.IsSigned = isSigned;
            dataModelAccessCoordinates.NumericEncoding = numericEncoding;

            return null;
        }

        /// <summary>
        /// Fills StartBit, BitCount, IsLittleEndian and IsSpecialLittleEndian from the filter
        /// column, using the parser that matches the sheet version.
        /// </summary>
        private Error ProcessBitStartBitCount(AccessCoordinates dataModelAccessCoordinates)
        {
            #region Process Signed

            var columnsHeader = P0435Translator.GetColumns(P0435Functions.COLUMN_4_FILTER, _p0435Version);

            var filterElement = _sheet.GetElement(columnsHeader, _dataModelId);

            #endregion

            bool isLittleEndian;
            bool isSpecialLittleEndian;
            uint bitStart, bitCount;

            Error error = null;


            // An unknown version throws, reusing the protocol-not-found message rather than
            // returning an Error.
            switch (_p0435Version)
            {
                case P0435Version.V3_16:
                    error = CommonProcessors.ProcessFilterElementsFromP04353(filterElement, out isLittleEndian,
                                                                             out isSpecialLittleEndian, out bitStart,
                                                                             out bitCount);
                    break;

                case P0435Version.V4_1:
                    error = CommonProcessors.ProcessFilterElementsFromP04354(filterElement, out isLittleEndian,
                                                                             out isSpecialLittleEndian, out bitStart,
                                                                             out bitCount);
                    break;

                default:
                    throw new Exception(Resources.MsgError_P0435_ValueAccessCoordinatesProcessor_NotFoundProtocol);
            }


            if (error != null)
            {
                error.RowName = _dataModelId;
                error.ColumnName = columnsHeader;
                error.SheetName = _sheet.SheetName;
                return error;
            }

            // Both values are narrowed to byte; CheckAddressValidation later uses them to compute
            // the byte span.
            dataModelAccessCoordinates.StartBit = (byte) bitStart;
            dataModelAccessCoordinates.BitCount = (byte) bitCount;
            // The ignore flag takes priority over the parsed value, but only for IsLittleEndian.
            if (_ignoreLittleEndian)
                dataModelAccessCoordinates.IsLittleEndian = false;
            else
                dataModelAccessCoordinates.IsLittleEndian = isLittleEndian;
            dataModelAccessCoordinates.IsSpecialLittleEndian = isSpecialLittleEndian;

            return null;
        }

        /// <summary>
        /// Reads the cell, converts it with the ToUInt32 helper, and on failure returns a tagged
        /// error with data set to 0.
        /// </summary>
        private Error ProcessUInt32Element(string addressColumn, out uint data)
        {
            var addressElement = _sheet.GetElement(addressColumn, _dataModelId);

            var result = addressElement.ToUInt32();

            if (!result.HasValue)
            {
                var error = new Error(Resources.MsgError_P0435_ValueAccessCoordinatesProcessor_NotDecodeAddress);
                error.RowName = _dataModelId;
                error.ColumnName = addressColumn;
                error.SheetName = _sheet.SheetName;
                data = 0;
                return error;
            }

            data = result.Value;
            return null;
        }

        /// <summary>
        /// The only bit counts accepted for ones-complement values in CheckAddressValidation.
        /// </summary>
        private static short[] _bitExtractionSizes = new short[] {32, 64};

        /// <summary>
        /// Fails when there is no address, when the bit range needs more bytes than the address's
        /// DataSize, or when a ones-complement value is not exactly 32 or 64 bits wide. The byte
        /// span is (StartBit + BitCount + 7) / 8. For example, start 4 with count 12 gives 23/8 = 2
        /// bytes and passes for DataSize 2, while start 5 with count 12 gives 3 bytes and fails.
        /// </summary>
        private bool CheckAddressValidation(AccessCoordinates accessCoordinates)
        {
            // Created up front and used only on the failure path; its ColumnName is never set.
            Error error = new Error(Resources.MsgError_P0435_ValueAccessCoordinatesProcessor_AddressExceedsSlotLimit);
            if (accessCoordinates.MemoryAddress != null)
            {
                //check slot max size (drvAddress layout max size: byteSize)
                var maxByteSize = accessCoordinates.MemoryAddress.DataSize;
                var currentByteSize = (accessCoordinates.StartBit + accessCoordinates.BitCount + 7)/8;
                if (currentByteSize <= maxByteSize)
                {
                    //DoSAGE bit extraction (only for unsigned values.)
                    if (accessCoordinates.NumericEncoding == NumericEncoding.OnesComplement)
                    {
                        foreach (var size in _bitExtractionSizes)
                        {
                            if (accessCoordinates.BitCount == size)
                                return true;
                        }
                    }
                    else
                        return true;
                }
            }

            //ADD Notification
            error.RowName = _dataModelId;
            // Every failing case, including a null MemoryAddress, ends here with the slot-limit
            // message.
            error.SheetName = _sheet.SheetName;

            // Notified here, so ProcessAccessCoordinates only has to return false.
            AddNotification(error);

            return false;
        }

    }
}
