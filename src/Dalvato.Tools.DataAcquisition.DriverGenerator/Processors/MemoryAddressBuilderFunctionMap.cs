/*
 * Builds engine memory-address objects from driver-generator input in two ways. In the first, a
 * static table pairs each type-signature string with a builder delegate. GetMemoryAddress
 * upper-cases the requested signature, finds the first table entry with an equal signature, and
 * passes the numeric address and index to that entry's builder, which casts them to the widths the
 * chosen MemoryAddress subclass expects. In the second, GetVirtualMemoryAddress parses a
 * semicolon-separated list of raw tags into two parallel arrays, one of function texts and one of
 * static-parameter texts, and hands them with the protocol to CustomCommandExtractor. Both paths
 * need only static state, and the table is built once, when the class is first used.
 */
using System;
using System.Collections.Generic;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	/// <summary>
    /// Class MemoryAddressBuilderFunctionMap
    /// </summary>
    public class MemoryAddressBuilderFunctionMap
    {

        #region Public constants
        /// <summary>
        /// FILTER VALUE FOR EXTENDED LOGICAL
        /// </summary>
        public const string FILTER_VALUE_FOR_EXTENDED_LOGICAL = "S[4]";

        /// <summary>
        /// LOGICAL ID
        /// </summary>
        public const string LOGICAL_ID = "L";
        /// <summary>
        /// EXTENDED LOGICAL ID
        /// </summary>
        public const string EXTENDED_LOGICAL_ID = "L+";

        /// <summary>
        /// CUSTOM ID
        /// </summary>
        public const string CUSTOM_ID = "C";
        #endregion

        #region Private Const
        /// <summary>
        /// FIELD_TYPE ID
        /// </summary>
        private const string FIELD_TYPE = "F";
        /// <summary>
        /// MULTILOGICAL_TYPE ID
        /// </summary>
        private const string MULTILOGICAL_TYPE = "M";
        /// <summary>
        /// DRVOS ID
        /// </summary>
        private const string DRVOS_TYPE_ID = "D";
        /// <summary>
        /// SLAVE ID
        /// </summary>
        private const string SLAVE_TYPE_ID = "S";
        /// <summary>
        /// PHYSICAL ADDRESS ID
        /// </summary>
        private const string PHYSICAL_ADDRESS_TYPE_ID = "P";
        /// <summary>
        /// RACK ADDRESS ID
        /// </summary>
        private const string RACK_ADDRESSD_TYPE_ID = "A";
        /// <summary>
        /// RECORD ADDRESS ID
        /// </summary>
        private const string RECORD_ADDRESS_TYPE_ID = "R";
        /// <summary>
        /// MT DE OUTPUT REGISTER WRITE ADDRESS ID
        /// </summary>
        private const string OUTPUT_REGISTER_WRITE_ADDRESS_TYPE_ID = "O";
        /// <summary>
        /// OUTPUT COIL WRITE ADDRESS ID
        /// </summary>
        private const string OUTPUT_COIL_WRITE_ADDRESS_TYPE_ID = "N";
        /// <summary>
        /// WRITE MULTIPLE REGISTERS ADDRESS ID
        /// </summary>
        private const string WRITE_MULTIPLE_REGISTERS_ADDRESS_TYPE_ID = "W";
        
        /// <summary>
        /// MINIMUM LENGTH OF A TAG
        /// </summary>
        private const int TAG_MINIMUM_LENGTH = 5;

        /// <summary>
        /// TAG LENGTH FOR PHYSICAL ADDRESSES
        /// </summary>
        private const int TAG_LENGTH_PHYSICAL = 1;
        /// <summary>
        /// TAG LENGTH FOR MULTILOGICAL ADDRESSES
        /// </summary>
        private const int TAG_LENGTH_MULTILOGICAL = 3;
        #endregion

        #region RAW(XXXXX)
        /// <summary>
        /// RAW
        /// </summary>
        private const string RAW_TAG_HEADER = "RAW(";
        /// <summary>
        /// RAW
        /// </summary>
        private const string RAW_TAG_HEADER_NONE = "NONE";
        #endregion

        #region Private fields
        /// <summary>
        /// TypeSignature
        /// </summary>
        private string typeSignature;

        /// <summary>
        /// BuilderFunction
        /// </summary>
        private MemoryAddressBuilderFunction builderFunction;
        #endregion

        #region Contructor
        /// <summary>
        /// constructor of MemoryAddressBuilderFunctionMap
        /// </summary>
        /// <param name="typeSiganture">TypeSignature</param>
        /// <param name="builderFunction">BuilderFunction</param>
        public MemoryAddressBuilderFunctionMap(string typeSiganture, MemoryAddressBuilderFunction builderFunction)
        {
            // The signature is kept exactly as given, so a lookup can match it only if it equals
            // the caller's upper-cased text.
            this.typeSignature = typeSiganture;
            this.builderFunction = builderFunction;
        }
        #endregion
        #region Public Property
        /// <summary>
        /// TypeSignature
        /// </summary>
        public string TypeSignature
        {
            get { return this.typeSignature; }
        }
        /// <summary>
        /// BuilderFunction
        /// </summary>
        public MemoryAddressBuilderFunction BuilderFunction
        {
            get { return this.builderFunction; }
        }
        #endregion

        #region Static table Memory address from string

        /// <summary>
        /// List for memory address table from string
        /// </summary>
        private static MemoryAddressBuilderFunctionMap[] memoryAddressFromStringMappingList =
        {
            #region Full Mnemonic map
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_PHYSICAL          ,(MemoryAddressBuilderFunction)NewPhysicalAddress                       ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_LOGICAL           ,(MemoryAddressBuilderFunction)NewLogicalAddress                        ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_MULTILOGICAL      ,(MemoryAddressBuilderFunction)NewMultiLogicalAddress                   ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_DRVOS            ,(MemoryAddressBuilderFunction)NewDRVOSAddress                          ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_RECORD            ,(MemoryAddressBuilderFunction)NewRecordAddress                         ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC06_03     ,(MemoryAddressBuilderFunction)NewModbusRegisterAddress_H06H03          ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC10_03     ,(MemoryAddressBuilderFunction)NewModbusRegisterAddress_H10H03          ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC04       ,(MemoryAddressBuilderFunction)NewModbusInputRegisterAddress_H04_Orthodox),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC05_01     ,(MemoryAddressBuilderFunction)NewModbusCoilAddress_H05H01               ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC0F_01     ,(MemoryAddressBuilderFunction)NewModbusCoilAddress_H0FH01               ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC02        ,(MemoryAddressBuilderFunction)NewModbusDiscreteInputAddress_H02         ),
            new MemoryAddressBuilderFunctionMap(BuilderTable.MEMORY_ADDRESS_BUILDER_GENERIC16_04     ,(MemoryAddressBuilderFunction)NewModbusRegisterAddress_H16H04_Workaround)
            #endregion
        };

        /// <summary>
        /// Return a MemoryAddress depending of the input Type signature
        /// </summary>
        /// <param name="typeSignature">A name id</param>
        /// <param name="address">primary parameter of MemoryAddress</param>
        /// <param name="index">secondary parameter of MemoryAddress</param>
        /// <param name="memoryAddress">Return the MemoryAddress object</param>
        /// <returns>A Error if no error is detected else null</returns>
        public static Error GetMemoryAddress(string typeSignature, uint address, uint index,  out MemoryAddress memoryAddress)
        {
            // change the templtae to upper char
            if (typeSignature != null)
                typeSignature = typeSignature.ToUpper();

            // The out parameter has to be assigned on every path, so it starts as null and stays
            // null when no signature matches.
            memoryAddress = null;
            // Linear scan in table order, so if two entries shared a signature the earlier one
            // would always win.
            for (int i = 0; i < memoryAddressFromStringMappingList.Length; i++)
            {
                // String == is an ordinal, case-sensitive comparison, which is why the input is
                // upper-cased first; a null signature matches only an entry whose signature is
                // also null.
                if (memoryAddressFromStringMappingList[i].TypeSignature == typeSignature)
                {
                    // The builder gets the raw uint values and does its own narrowing, so
                    // out-of-range bits are dropped there, not here.
                    memoryAddress = memoryAddressFromStringMappingList[i].BuilderFunction(address, index);
                    // A null Error signals success; callers must check for null, not for an error
                    // code.
                    return null;
                }
            }
            // The error carries the upper-cased form of the signature (or null), not the caller's
            // original spelling.
            return new Error(CompilerError.P0527_E4019_THIS_GIVEN_MEMORY_ADDRESS_TYPE_NAME_IS_UNKNOWN, typeSignature);
        }
        #endregion

        #region CUSTOMER RAW TAG
        /// <summary>
        /// Returns null as soon as any non-empty tag is malformed, so one bad slot discards the
        /// whole list; a null input string throws when Split is called.
        /// </summary>
        public static VirtualMemoryAddress GetVirtualMemoryAddress(NetworkProtocol protocol, string test)
        {
            // Slot positions follow the order of the tags, and a trailing ';' yields an empty last
            // tag, which becomes a null slot.
            string[] tagList = test.Split(';');
            List<string> functionList = new List<string>();
            List<string> staticParamList = new List<string>();
            for (int i = 0; i < tagList.Length; i++)
            {
                // "NONE" is matched case-sensitively and without trimming; such a slot still adds
                // a null to both lists so the two arrays stay aligned with the tag positions.
                if (tagList[i] == RAW_TAG_HEADER_NONE || string.IsNullOrEmpty(tagList[i]))
                {
                    functionList.Add(null);
                    staticParamList.Add(null);
                }
                else
                {
                    // A tag with leading spaces or lower-case "raw(" fails here and voids the
                    // whole result.
                    if (!tagList[i].StartsWith(RAW_TAG_HEADER))
                        return null;

                    // Splitting on both braces and dropping empty pieces turns "RAW({abc}:{def})"
                    // into "RAW(", "abc", ":", "def", ")"; an empty pair "{}" yields no piece,
                    // which changes the count.
                    string[] paramList = tagList[i].Split(new char[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
                    // Exactly five pieces means exactly two non-empty brace groups with text
                    // between and around them; any other shape is rejected.
                    if (paramList.Length != 5)
                        return null;

                    // Pieces 1 and 3 are the contents of the first and second brace groups, "abc"
                    // and "def" in the example above.
                    functionList.Add(paramList[1]);
                    staticParamList.Add(paramList[3]);
                }
            }
            // Both arrays have one element per tag, with nulls in the same positions for NONE or
            // empty tags.
            return CustomCommandExtractor.GetVirtualMemoryAddress(protocol,functionList.ToArray(),staticParamList.ToArray());
        }
        #endregion

        #region Private function

        /// <summary>
        /// PHYSICAL_ADDRESS_TYPE_ID
        /// </summary>
        private static MemoryAddress NewPhysicalAddress(uint address, uint index)
        {
            // The address keeps only its low 16 bits and the index its low 8 bits, unless checked
            // arithmetic is enabled.
            PhysicalAddress value = new PhysicalAddress((ushort)address, (byte)index);
            return value;
        }

        /// <summary>
        /// LOGICAL_ID
        /// </summary>
        private static MemoryAddress NewLogicalAddress(uint address, uint index)
        {
            // Both values are narrowed to a byte, so an address of 0x105 becomes 0x05.
            LogicalAddress value = new LogicalAddress((byte)address, (byte)index);
            return value;
        }

        /// <summary>
        /// MULTILOGICAL_TYPE
        /// </summary>
        private static MemoryAddress NewMultiLogicalAddress(uint address, uint index)
        {
            // constuct tje list of logical adress
            List<byte> subLogicalIds = new List<byte>();
            // The sub-ids are always the pair index and index+1, truncated to bytes; index 255
            // gives 255 and 0, because 256 wraps when cast.
            subLogicalIds.Add((byte)index);
            subLogicalIds.Add((byte)(index + 1));
            
            // The primary address is narrowed to a byte, as in the single logical builder.
            MultiLogicalAddress value = new MultiLogicalAddress((byte)address, subLogicalIds);
            return value;
        }

        /// <summary>
        /// RECORD_ADDRESS_TYPE_ID
        /// </summary>
        private static MemoryAddress NewRecordAddress(uint address, uint index)
        {
            // Both values are narrowed to a byte, as in the logical builder.
            RecordAddress value = new RecordAddress((byte)address, (byte)index);
            return value;
        }

        /// <summary>
        /// DRVOS_TYPE_ID
        /// </summary>
        private static MemoryAddress NewDRVOSAddress(uint address, uint index)
        {
            // Takes bits 8 to 15 of the address; for 0x1234 this is 0x12, and bits above 16 are
            // ignored.
            byte low_address = (byte)((address & 0xFF00)>>8);
            // Takes bits 0 to 7; for 0x1234 this is 0x34.
            byte high_address = (byte)(address & 0xFF);
            byte parameter_number = (byte)index;

            // Every address from this builder is created with the WRITE access permission,
            // whatever the signature text.
            DRVOSAddress value = new DRVOSAddress(low_address,high_address, parameter_number,(byte)DRVOSAddress.AccessPermission.WRITE);
            return value;
        }

        /// <summary>
        /// GEN + 06 + 03
        /// </summary>
        private static MemoryAddress NewModbusRegisterAddress_H06H03(uint address, uint index)
        {
            // The index is turned into a count by GetNumberOfRegister, not passed through, unlike
            // in the coil builders.
            ModbusRegisterAddress_H06H03 value = new ModbusRegisterAddress_H06H03((ushort)address, GetNumberOfRegister(index));
            return value;
        }
        /// <summary>
        /// GEN + 10 + 03
        /// </summary>
        private static MemoryAddress NewModbusRegisterAddress_H10H03(uint address, uint index)
        {
            // Same narrowing and count conversion as the 06/03 builder.
            ModbusRegisterAddress_H10H03 value = new ModbusRegisterAddress_H10H03((ushort)address, GetNumberOfRegister(index));
            return value;
        }

        /// <summary>
        /// GEN + 16 + 04
        /// </summary>
        private static MemoryAddress NewModbusRegisterAddress_H16H04_Workaround(uint address, uint index)
        {
            // Same narrowing and count conversion as the other register builders.
            ModbusRegisterAddress_H16H04Workaround value = new ModbusRegisterAddress_H16H04Workaround((ushort)address ,GetNumberOfRegister(index));
            return value;
        }

        /// <summary>
        /// GEN + 04
        /// </summary>
        private static MemoryAddress NewModbusInputRegisterAddress_H04_Orthodox(uint address, uint index)
        {
            // Same count conversion, so an index of 4 gives a count of 2.
            ModbusInputRegisterAddress_H04Orthodox value = new ModbusInputRegisterAddress_H04Orthodox((ushort)address, GetNumberOfRegister(index));
            return value;
        }

        /// <summary>
        /// GEN + 05 + 01
        /// </summary>
        private static MemoryAddress NewModbusCoilAddress_H05H01(uint address, uint index)
        {
            // The index is passed as-is, narrowed to 16 bits, with no halving, unlike the register
            // builders.
            ModbusCoilAddress_H05H01 value = new ModbusCoilAddress_H05H01((ushort)address,(ushort)index);
            return value;
        }
        /// <summary>
        /// GEN + 0F + 01
        /// </summary>
        private static MemoryAddress NewModbusCoilAddress_H0FH01(uint address, uint index)
        {
            // Same direct use of the index as the 05/01 coil builder.
            ModbusCoilAddress_H0FH01 value = new ModbusCoilAddress_H0FH01((ushort)address, (ushort)index);
            return value;
        }
        /// <summary>
        /// GEN + 02
        /// </summary>
        private static MemoryAddress NewModbusDiscreteInputAddress_H02(uint address, uint index)
        {
            // Unlike the coil builders, this one halves the index through GetNumberOfRegister.
            ModbusDiscreteInputAddress_H02 value = new ModbusDiscreteInputAddress_H02((ushort)address, GetNumberOfRegister(index));
            return value;
        }

        /// <summary>
        /// Shared by the register and discrete-input builders to turn the index into the count
        /// passed to their constructors.
        /// </summary>
        private static ushort GetNumberOfRegister(uint index)
        {
            // Integer division after adding one rounds half up: 0 gives 0, 1 and 2 give 1, 5 gives
            // 3.
            return (ushort)(((index + 1) / 2));
        }
        #endregion
    }

}
