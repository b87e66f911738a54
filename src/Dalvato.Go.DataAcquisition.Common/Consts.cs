using System;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// Shared literal values for the acquisition code. Every member except the last is a C# const,
    /// so its value is copied into each calling assembly at build time. Changing one means
    /// rebuilding those assemblies too.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// All five markers share 65535. An ID of 65535 in any of these fields is therefore read as
        /// a marker, and "invalid" and "not numbered" cannot be told apart by value.
        /// </summary>
        public const ushort ControllerResourceInvalidID = UInt16.MaxValue;
        public const ushort ControllerResourceNotNumbered = UInt16.MaxValue;
        public const ushort ControllerParameterInvalidID = UInt16.MaxValue;
        public const ushort ControllerParameterNotNumbered = UInt16.MaxValue;
        public const ushort ParameterGroupInvalidID = UInt16.MaxValue;

        /// <summary>
        /// Named arguments for a flag that says whether a value carries a sign.
        /// </summary>
        public const bool BOOLEAN_HAS_SIGN = true;
        public const bool BOOLEAN_HASNT_SIGN = false;

        /// <summary>
        /// Identifies the Byte '00'
        /// </summary>
        public const byte BYTE_H00 = 0x00;
        /// <summary>
        /// Identifies the Byte '01'
        /// </summary>
        public const byte BYTE_H01 = 0x01;
        /// <summary>
        /// Identifies the Byte '03'
        /// </summary>
        public const byte BYTE_H03 = 0x03;
        /// <summary>
        /// Identifies the Byte '3F'
        /// </summary>
        public const byte BYTE_H3F = 0x3F;
        /// <summary>
        /// Identifies the Byte '7F'
        /// </summary>
        public const byte BYTE_H7F = 0x7F;
        /// <summary>
        /// Identifies the Byte '80'
        /// </summary>
        public const byte BYTE_H80 = 0x80;
        /// <summary>
        /// Identifies the Byte 'C0'
        /// </summary>
        public const byte BYTE_HC0 = 0xC0;
        /// <summary>
        /// Identifies the Byte 'FC'
        /// </summary>
        public const byte BYTE_HFC = 0xFC;
        /// <summary>
        /// Identifies the Byte 'FF'
        /// </summary>
        public const byte BYTE_HFF = 0xFF;
        /// <summary>
        /// Identifies the Word 'FF00'
        /// </summary>
        public const UInt16 UINT16_HFF00 = 0xFF00;
        /// <summary>
        /// Identifies the Word '00FF'
        /// </summary>
        public const UInt16 UINT16_H00FF = 0x00FF;
        /// <summary>
        /// Identifies the unsigned short value '0'
        /// </summary>
        public const UInt16 UINT16_ZERO = 0;
        /// <summary>
        /// Identifies the integer value '0x000000FF' or '255'
        /// </summary>
        public const Int32 INT32_H000000FF = 0x000000FF;
        /// <summary>
        /// Identifies the integer value '0x0000FF00' or '65280'
        /// </summary>
        public const Int32 INT32_H0000FF00 = 0x0000FF00;
        /// <summary>
        /// Identifies the integer value '0x00FF0000' or '16711680'
        /// </summary>
        public const Int32 INT32_H00FF0000 = 0x00FF0000;
        /// <summary>
        /// Identifies the integer value '0'
        /// </summary>
        public const Int32 INT32_ZERO = 0;
        /// <summary>
        /// Identifies the integer value '1'
        /// </summary>
        public const Int32 INT32_ONE = 1;
        /// <summary>
        /// Identifies the integer value '2'
        /// </summary>
        public const Int32 INT32_TWO = 2;
        /// <summary>
        /// Identifies the integer value '8'
        /// </summary>
        public const Int32 INT32_8 = 8;
        /// <summary>
        /// Identifies the integer value '16'
        /// </summary>
        public const Int32 INT32_16 = 16;
        /// <summary>
        /// Identifies the integer value '32'
        /// </summary>
        public const Int32 INT32_32 = 32;
        /// <summary>
        /// Identifies the integer value '64'
        /// </summary>
        public const Int32 INT32_64 = 64;
        /// <summary>
        /// Identifies the integer value '10'
        /// </summary>
        public const Int32 INT32_BASE10 = 10;
        /// <summary>
        /// Identifies the unsigned integer value '0'
        /// </summary>
        public const UInt32 UINT32_ZERO = 0;
        /// <summary>
        /// Identifies the unsigned integer value '10'
        /// </summary>
        public const UInt32 UINT32_10 = 10;
        /// <summary>
        /// Identifies the unsigned integer value '0x0000000F' or '15'
        /// </summary>
        public const UInt32 UINT32_H0000000F = 0x0000000F;
        /// <summary>
        /// Identifies the unsigned integer value '0x000000FF' or '255'
        /// </summary>
        public const UInt32 UINT32_H000000FF = 0x000000FF;
        /// <summary>
        /// Identifies the unsigned integer value '0x0000FF00' or '65280'
        /// </summary>
        public const UInt32 UINT32_H0000FF00 = 0x0000FF00;
        /// <summary>
        /// Identifies the unsigned integer value '0x00FF0000' or '16711680'
        /// </summary>
        public const UInt32 UINT32_H00FF0000 = 0x00FF0000;
        /// <summary>
        /// Identifies the unsigned integer value '0xFF000000' or '4278190080'
        /// </summary>
        public const UInt32 UINT32_HFF000000 = 0xFF000000;
        /// <summary>
        /// Identifies the unsigned integer value '8'
        /// </summary>
        public const UInt32 UINT32_8 = 8;
        /// <summary>
        /// Identifies the unsigned integer value '255'
        /// </summary>
        public const UInt32 UINT32_BYTE_BOUND = 255;

        /// <summary>
        /// Identifies the bit shift of a single bit
        /// </summary>
        public const int SHIFT_ONE_BIT = 1;
        /// <summary>
        /// Identifies the bit shift of two bits
        /// </summary>
        public const int SHIFT_TWO_BIT = 2;
        /// <summary>
        /// Identifies the bit shift of six bits
        /// </summary>
        public const int SHIFT_SIX_BIT = 6;
        /// <summary>
        /// Identifies the bit shift of one byte
        /// </summary>
        public const int SHIFT_ONE_BYTE = 8;
        /// <summary>
        /// Identifies the bit shift of two bytes
        /// </summary>
        public const int SHIFT_TWO_BYTE = 16;
        /// <summary>
        /// Identifies the numeric base of a half-byte
        /// </summary>
        public const int BASE_HALF_BYTE = 16;
        /// <summary>
        /// Identifies the numeric base of a single byte
        /// </summary>
        public const int BASE_ONE_BYTE = 256;
        /// <summary>
        /// Identifies the numeric base of two bytes
        /// </summary>
        public const int BASE_TWO_BYTE = 65536;
        /// <summary>
        /// Charachter compare result is 'greater than'
        /// </summary>
        public const int COMPARE_RETURN_GREATER = 1;
        /// <summary>
        /// Charachter compare result is 'lesser than'
        /// </summary>
        public const int COMPARE_RETURN_LESSER = -1;
        /// <summary>
        /// Charachter compare result is 'equals to'
        /// </summary>
        public const int COMPARE_RETURN_EQUALS = 0;

        /// <summary>
        /// Identifies the character 'A'
        /// </summary>
        public const char CHAR_A = 'A';
        /// <summary>
        /// Identifies the character 'a'
        /// </summary>
        public const char CHAR_a = 'a';
        /// <summary>
        /// Identifies the character 'F'
        /// </summary>
        public const char CHAR_F = 'F';
        /// <summary>
        /// Identifies the character 'f'
        /// </summary>
        public const char CHAR_f = 'f';
        /// <summary>
        /// Identifies the character ','
        /// </summary>
        public const char CHAR_COMMA = ',';
        /// <summary>
        /// Identifies the character ';'
        /// </summary>
        public const char CHAR_SEMICOLON = ';';
        /// <summary>
        /// Identifies the character '\'
        /// </summary>
        public const char CHAR_PATH_SLASH = '\\';
        /// <summary>
        /// Identifies the character '('
        /// </summary>
        public const char CHAR_ROUND_BRACKET_OPEN = '(';
        /// <summary>
        /// Identifies the character ')'
        /// </summary>
        public const char CHAR_ROUND_BRACKET_CLOSE = ')';
        /// <summary>
        /// Identifies the character '{'
        /// </summary>
        public const char CHAR_CURLY_BRACKET_OPEN = '{';
        /// <summary>
        /// Identifies the character '}'
        /// </summary>
        public const char CHAR_CURLY_BRACKET_CLOSE = '}';
        /// <summary>
        /// Identifies the character '='
        /// </summary>
        public const char CHAR_EQUALS = '=';
        /// <summary>
        /// Identifies the character '&'
        /// </summary>
        public const char CHAR_AMPERSAND = '&';
        /// <summary>
        /// An empty string, syntax sugar for ""
        /// </summary>
        public const string EMPTY_STRING = "";
        /// <summary>
        /// Identifies the string '('
        /// </summary>
        public const string STRING_ROUND_BRACKET_OPEN = "(";
        /// <summary>
        /// Identifies the string ')'
        /// </summary>
        public const string STRING_ROUND_BRACKET_CLOSE = ")";
        /// <summary>
        /// Identifies the string '{'
        /// </summary>
        public const string STRING_CURLY_BRACKET_OPEN = "{";
        /// <summary>
        /// Identifies the string '}'
        /// </summary>
        public const string STRING_CURLY_BRACKET_CLOSE = "}";
        /// <summary>
        /// Identifies the string ','
        /// </summary>
        public const string STRING_COMMA = ",";
        /// <summary>
        /// Identifies the string '+'
        /// </summary>
        public const string STRING_PLUS = "+";
        /// <summary>
        /// Identifies the string '-'
        /// </summary>
        public const string STRING_MINUS = "-";
        /// <summary>
        /// Identifies the string 'B'
        /// </summary>
        public const string STRING_B = "B";
        /// <summary>
        /// Identifies the string 'b'
        /// </summary>
        public const string STRING_b = "b";
        /// <summary>
        /// Identifies the string 'H'
        /// </summary>
        public const string STRING_H = "H";
        /// <summary>
        /// Identifies the string 'h'
        /// </summary>
        public const string STRING_h = "h";
        /// <summary>
        /// Identifies the string '0x'
        /// </summary>
        public const string STRING_0x = "0x";
        /// <summary>
        /// Identifies the string '0'
        /// </summary>
        public const string STRING_ZERO = "0";

        public const string STRING_SINGLE_SPACE = " ";

        /// <summary>
        /// Building blocks of a driver name. How they are joined is left to the callers.
        /// </summary>
        public const string DRIVER_NAME_SEED = "TCD";
        /// <summary>
        /// D4 pads with zeros to at least four digits and never truncates: 7 gives "F0007", 12345
        /// gives "F12345".
        /// </summary>
        public const string DRIVER_NAME_MASK = "F{0:D4}";
        /// <summary>
        /// No padding here: 12 gives "P12".
        /// </summary>
        public const string DRIVER_NAME_MODEL = "P{0}";
        public const string DRIVER_NAME_MULTIPLE_COMPATIBILITY = "X";
        public const string DRIVER_NAME_MICRONET_PROTOCOL = "u";
        public const string DRIVER_NAME_MODBUS_PROTOCOL = "M";

        /// <summary>
        /// ".NetworkNaming.xml" also ends with ".xml". An extension test on DRIVER_XML_EXTENSION
        /// alone also accepts network-naming files, so test the longer extension first when both
        /// kinds must be told apart.
        /// </summary>
        public const string DRIVER_BINARY_EXTENSION = ".bin";
        public const string DRIVER_XML_EXTENSION = ".xml";
        public const string NETWORK_NAMING_EXTENSION = ".NetworkNaming.xml";

        /// <summary>
        /// Tokens come in open/close pairs. An empty closing token means the opening token has no
        /// terminator. Only the extract-data and ignore-bytes tokens close, with ")", and their
        /// opening tokens already include the "(".
        /// </summary>
        public const string RCDP_MICRONET_TARGET_OPEN = "UTA";
        public const string RCDP_MICRONET_TARGET_CLOSE = "";
        public const string RCDP_MODBUS_TARGET_OPEN = "MTA";
        public const string RCDP_MODBUS_TARGET_CLOSE = "";
        public const string RCDP_MICRONET_SOURCE_OPEN = "USA";
        public const string RCDP_MICRONET_SOURCE_CLOSE = "";
        public const string RCDP_MICRONET_LENGTH_OPEN = "ULE";
        public const string RCDP_MICRONET_LENGTH_CLOSE = "";
        public const string RCDP_EXTRACT_DATA_OPEN = "XD(";
        public const string RCDP_EXTRACT_DATA_CLOSE = ")";
        public const string RCDP_IGNORE_BYTES_OPEN = "XI(";
        public const string RCDP_IGNORE_BYTES_CLOSE = ")";
        public const string RCDP_IGNORE_LENGTH_OPEN = "IL";
        public const string RCDP_IGNORE_LENGTH_CLOSE = "";
        public const string RCDP_MICRONET_CRC_OPEN = "UCRC2";
        public const string RCDP_MICRONET_CRC_CLOSE = "";
        public const string RCDP_MODBUS_CRC_OPEN = "MCRC2";
        public const string RCDP_MODBUS_CRC_CLOSE = "";

        /// <summary>
        /// Decimal copies of 0, 1, BASE_HALF_BYTE and BASE_ONE_BYTE, so arithmetic done in decimal
        /// stays free of binary floating-point rounding.
        /// </summary>
        public const decimal DECIMAL_ZERO = 0;
        public const decimal DECIMAL_ONE = 1;
        public const decimal DECIMAL_BASE16 = 16;
        public const decimal DECIMAL_BASE256 = 256;

        public const int DICTIONARY_PREALLOCATION_RATIO = 2;

        public const int VALUE_FOR_ACCESS_CLASS_NOT_AVAILABLE = -1;
        public const int VALUE_FOR_ACCESS_CLASS_IN_SIMPLIFIED_MODEL = 100;

        /// <summary>
        /// Values that mark a placeholder resource. The label "DUM" is also the first three
        /// characters of the type code.
        /// </summary>
        public const int DUMMY_NETWORK_ID = 0;
        public const string DUMMY_RESOURCE_TYPE_CODE = "DUM00000";
        public const string DUMMY_RESOURCE_LABEL = "DUM";

        /// <summary>
        /// This is readonly and null, so anything that reads the type code index of a dummy
        /// resource gets null and must cope with it.
        /// </summary>
        public static readonly TypeCodeIndex DUMMY_RESOURCE_TYPE_CODE_INDEX = null;
    }
}
