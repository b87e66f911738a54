using System;
using System.Collections.Generic;
using System.IO.Ports;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Code of the types of serializable classes.
    /// 
    /// TypeCodes are grouped in a granularity, which makes them easier to read, to maintain 
    /// and also to reserve a maximum amount of identifiers even if they are not yet implemented.
    /// 
    /// Gaps represent unused positions within a granularity, which are available for assignments.
    /// 
    /// Gaps between granularities provide as well some space for growth in the future.
    /// </summary>
    public class TypeCodes
    {
        #region Base class(es)
        /// <summary>
        /// null => null object (no surprise))
        /// </summary>
        public const uint NULL_OBJECT = 0;

        /// <summary>
        /// INT32 => primitive type "int" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(int))]
        public const uint INT_32 = 1;

        /// <summary>
        /// UINT32 => primitive type "uint" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(uint))]
        public const uint UINT_32 = 2;

        /// <summary>
        /// STRING => primitive type "string" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(string))]
        public const uint STRING = 3;

        /// <summary>
        /// CHAR => primitive type "char" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(char))]
        public const uint CHAR = 4;

        /// <summary>
        /// BYTE => primitive type "byte" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(byte))]
        public const uint BYTE = 5;

        /// <summary>
        /// TYPE => primitive type "Type"
        /// </summary>
        [ArchiveBasicType(typeof(Type))]
        public const uint TYPE = 6;

        /// <summary>
        /// OBJECT => primitive type "object"
        /// </summary>
        [ArchiveBasicType(typeof(object))]
        public const uint OBJECT = 7;

        /// <summary>
        /// BOOLEAN => primitive type "bool"
        /// </summary>
        [ArchiveBasicType(typeof(bool))]
        public const uint BOOLEAN = 8;

        /// <summary>
        /// GUID => primitive type "Guid"
        /// </summary>
        [ArchiveBasicType(typeof(Guid))]
        public const uint GUID = 9;

        /// <summary>
        /// SBYTE => primitive type "sbyte" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(sbyte))]
        public const uint SBYTE = 10;

        /// <summary>
        /// UINT16 => primitive type "ushort" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(UInt16))]
        public const uint UINT16 = 11;

        /// <summary>
        /// INT64 => primitive type "long" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(Int64))]
        public const uint INT64 = 12;

        /// <summary>
        /// UINT64 => primitive type "ulong" = multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(UInt64))]
        public const uint UINT64 = 13;

        /// <summary>
        /// Array INT32[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(int[]))]
        public const uint INT32_SINGLE_ARRAY = 101;

        /// <summary>
        /// Array UINT32[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(uint[]))]
        public const uint UNSIGNED_INT32_SINGLE_ARRAY = 102;

        /// <summary>
        /// Array CHAR[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(char[]))]
        public const uint CHAR_SINGLE_ARRAY = 104;

        /// <summary>
        /// Array BYTE[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(byte[]))]
        public const uint BYTE_SINGLE_ARRAY = 105;

        /// <summary>
        /// Array OBJECT[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(object[]))]
        public const uint OBJECT_SINGLE_ARRAY = 107;

        /// <summary>
        /// Array STRING[] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(string[]))]
        public const uint STRING_SINGLE_ARRAY = 108;

        /// <summary>
        /// Array BYTE[,] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(byte[,]))]
        public const uint BYTE_DOUBLE_ARRAY = 205;

        /// <summary>
        /// Array OBJECT[,] => multiple basic objects
        /// </summary>
        [ArchiveBasicType(typeof(object[,]))]
        public const uint OBJECT_DOUBLE_ARRAY = 207;

        /// <summary>
        /// List of INT32
        /// </summary>
        [ArchiveBasicType(typeof(List<int>))]
        public const uint LIST_INT32 = 1001;

        /// <summary>
        /// List of string
        /// </summary>
        [ArchiveBasicType(typeof(List<string>))]
        public const uint LIST_STRING = 1003;

        /// <summary>
        /// List of chars
        /// </summary>
        [ArchiveBasicType(typeof(List<char>))]
        public const uint LIST_CHAR = 1004;

        /// <summary>
        /// List of bytes
        /// </summary>
        [ArchiveBasicType(typeof(List<byte>))]
        public const uint LIST_BYTE = 1005;

        /// <summary>
        /// List of UINT16
        /// </summary>
        [ArchiveBasicType(typeof(List<UInt16>))]
        public const uint LIST_UINT16 = 1011;

        /// <summary>
        /// Dictionary of Int32 and char
        /// </summary>
        [ArchiveBasicType(typeof(Dictionary<int, char>))]
        public const uint Dictionary_Int32_Char = 2104;

        /// <summary>
        /// Serializable enumerator of type ResourceType (legacy)
        /// </summary>
        [ArchiveBasicType(typeof(ResourceType))]
        public const uint RESOURCE_TYPE = 5000;

        /// <summary>
        /// Serializable enumerator of type NetworkProtocol
        /// </summary>
        [ArchiveBasicType(typeof(NetworkProtocol))]
        public const uint NETWORK_PROTOCOL = 5001;

        /// <summary>
        /// Serializable enumerator of type Parity
        /// </summary>
        [ArchiveBasicType(typeof(Parity))]
        public const uint PARITY = 5002;

        /// <summary>
        /// Serializable enumerator of type StopBits
        /// </summary>
        [ArchiveBasicType(typeof(StopBits))]
        public const uint STOP_BITS = 5003;

        /// <summary>
        /// Serializable enumerator of type ValueStatus
        /// </summary>
        [ArchiveBasicType(typeof(ValueStatus))]
        public const uint VALUE_STATUS = 5004;

        /// <summary>
        /// Serializable class Detection info
        /// </summary>
        [ArchiveBasicType(typeof(DetectionInfo))]
        public const uint DETECTION_INFO = 5005;

        /// <summary>
        /// Serializable enumerator of type ResourceCategory
        /// </summary>
        [ArchiveBasicType(typeof(ResourceCategory))]
        public const uint RESOURCE_CATEGORY = 5006;

        /// <summary>
        /// Serializable enumerator of type TypeCodeIndexType
        /// </summary>
        [ArchiveBasicType(typeof(TypeCodeIndexType))]
        public const uint TYPE_CODE_INDEX_TYPE = 5007;

        /// <summary>
        /// Serializable enumerator of type Tool
        /// </summary>
        [ArchiveBasicType(typeof(Tool))]
        public const uint TOOL = 5008;


        /// <summary>
        /// AbstractDataValue
        /// </summary>
        public const uint DATA_VALUE = 9000;

        /// <summary>
        /// BooleanDataValue
        /// </summary>
        public const uint BOOLEAN_DATA_VALUE = 9001;

        /// <summary>
        /// NumericDataValue
        /// </summary>
        public const uint NUMERIC_DATA_VALUE = 9002;

        /// <summary>
        /// StringDataValue
        /// </summary>
        public const uint STRING_DATA_VALUE = 9003;

        /// <summary>
        /// TimeDataValue
        /// </summary>
        public const uint TIME_DATA_VALUE = 9009;

        /// <summary>
        /// ByteSequenceDataValue
        /// </summary>
        public const uint BYTE_SEQUENCE_DATA_VALUE = 9010;

        /// <summary>
        /// IBlackboard implementation
        /// </summary>
        public const uint BLACKBOARD = 9004;

        /// <summary>
        /// Serializable struct BlackboardBinarizationItem
        /// </summary>
        public const uint BLACKBOARD_BINARIZATION_ITEM = 9005;

        /// <summary>
        /// Serializable List of BlackboardBinarizationItem
        /// </summary>
        public const uint BLACKBOARD_BINARIZATION_LIST = 9006;

        /// <summary>
        /// Serializable class DataValueBlackboardSerializer
        /// </summary>
        public const uint DATA_VALUE_BLACKBOARD_SERIALIZER = 9007;

        /// <summary>
        /// Serializable class RvdResourceDataValue
        /// </summary>
        public const uint RESOURCE_DATA_VALUE = 9008;

        /// <summary>
        /// Serializable struct NumericDataValueBinarySize
        /// </summary>
        public const uint NUMERIC_DATA_VALUE_BINARY_SIZE = 9009;

        /// <summary>
        /// Serializable enumerator of type NumericEncoding
        /// </summary>
        public const uint NUMERIC_ENCODING = 9010;

        /// <summary>
        /// Array of AbstractDataValue
        /// </summary>
        public const uint DATA_VALUE_SINGLE_ARRAY = 9100;

        /// <summary>
        /// Array of NumericDataValue
        /// </summary>
        public const uint NUMERIC_DATA_VALUE_SINGLE_ARRAY = 9102;

        /// <summary>
        /// SerializableDictionary of NumericDataValue and string
        /// </summary>
        public const uint SERDICTIONARY_NUMERICDATAVALUE_STRING = 9202;
        #endregion // Base class(es)

        #region MemoryMap
        /// <summary>
        /// Serializable class AccessCoordinates
        /// </summary>
        public const uint ACCESS_COORDINATES = 10000;

        /// <summary>
        /// Serializable class MemoryMap
        /// </summary>
        public const uint MEMORY_MAP = 10001;

        /// <summary>
        /// Serializable struct MemoryMapLocationKey [base class]
        /// </summary>
        public const uint MEMORY_MAP_LOCATION_KEY = 10010;

        /// <summary>
        /// Serializable struct RealMemoryMapLocationKey
        /// </summary>
        public const uint REAL_MEMORY_MAP_LOCATION_KEY = 10011;

        /// <summary>
        /// Serializable struct VirtualMemoryMapLocationKey
        /// </summary>
        public const uint VIRTUAL_MEMORY_MAP_LOCATION_KEY = 10012;

        /// <summary>
        /// Serializable class MemoryMapLocation
        /// </summary>
        public const uint MEMORY_MAP_LOCATION = 10020;

        /// <summary>
        /// Serializable enumerator of type EndianStrategy
        /// </summary>
        public const uint ENDIAN_STRATEGY = 10021;

        /// <summary>
        /// SerializableDictionary of MemoryMapLocationKey and MemoryMapLocation
        /// </summary>
        public const uint SERDICTIONARY_MEMORY_MAP_LOCATION_KEY_MEMORY_MAP_LOCATION = 10100;
        #endregion // MemoryMap

        #region Address
        /// <summary>
        /// MemoryAddress class [base class]
        /// </summary>
        public const uint MEMORY_ADDRESS = 11000;

        /// <summary>
        /// Serializable struct PhysicalAddress
        /// </summary>
        public const uint PHYSICAL_ADDRESS = 11001;

        /// <summary>
        /// Serializable struct LogicalAddressCore
        /// </summary>
        public const uint LOGICAL_ADDRESS_CORE = 11002;

        /// <summary>
        /// Serializable struct LogicalAddress
        /// </summary>
        public const uint LOGICAL_ADDRESS = 11003;

        /// <summary>
        /// Serializable struct DrvOsAddress
        /// </summary>
        public const uint DRVOS_ADDRESS = 11004;

        /// <summary>
        /// Serializable struct RegisterAddress
        /// </summary>
        public const uint REGISTER_ADDRESS = 11005;

        /// <summary>
        /// Serializable struct ModbusRegisterAddress[for H03, H06, H10, H16 and H17]
        /// </summary>
        public const uint MODBUS_REGISTER_ADDRESS = 11006;

        /// <summary>
        /// Serializable struct ModbusH06H03RegisterAddress
        /// </summary>
        public const uint MODBUS_H06H03_REGISTER_ADDRESS = 11007;

        /// <summary>
        /// Serializable struct ModbusRegisterAddress
        /// </summary>
        public const uint MODBUS_REGISTER_ADDRESS_H10H03 = 11008;

        /// <summary>
        /// Serializable struct VirtualMemoryAddress
        /// </summary>
        public const uint VIRTUAL_MEMORY_ADDRESS = 11009;

        /// <summary>
        /// Serializable struct ReadOnlyVirtualMemoryAddress
        /// </summary>
        public const uint READ_ONLY_VIRTUAL_MEMORY_ADDRESS= 11010;

        /// <summary>
        /// Serializable struct WriteOnlyVirtualMemoryAddress
        /// </summary>
        public const uint WRITE_ONLY_VIRTUAL_MEMORY_ADDRESS = 11011;

        /// <summary>
        /// Serializable struct RecordMemoryAddress
        /// </summary>
        public const uint RECORD_MEMORY_ADDRESS = 11012;

        /// <summary>
        /// Serializable struct ModbusRegisterAddressH04
        /// </summary>
        public const uint MODBUS_REGISTER_ADDRESS_H04 = 11013;

        /// <summary>
        /// Serializable struct ModbusOrthodoxH04RegisterAddress
        /// </summary>
        public const uint MODBUS_ORTHODOX_H04_REGISTER_ADDRESS = 11014;

        /// <summary>
        /// Serializable struct ModbusWorkaroundH16H03RegisterAddress
        /// </summary>
        public const uint MODBUS_WORKAROUND_H16H03_REGISTER_ADDRESS = 11015;

        /// <summary>
        /// Serializable struct ModbusBooleanAddress
        /// </summary>
        public const uint MODBUS_BOOLEAN_ADDRESS = 11016;

        /// <summary>
        /// Serializable struct ModbusDiscreteInputAddress
        /// </summary>
        public const uint MODBUS_DISCRETE_INPUT_ADDRESS = 11017;

        /// <summary>
        /// Serializable struct ModbusCoilAddressH05H01
        /// </summary>
        public const uint MODBUS_COIL_ADDRESS_H05H01 = 11018;

        /// <summary>
        /// Serializable struct ModbusCoilAddressH0FH01
        /// </summary>
        public const uint MODBUS_COIL_ADDRESS_H0FH01 = 11019;

        /// <summary>
        /// Serializable struct MultiLogicalAddress
        /// </summary>
        public const uint MULTI_LOGICAL_ADDRESS = 11020;
        #endregion // Address

        #region ComplexSpareParts
        /// <summary>
        /// Condition [abstract class, implementation varies according to Go target]
        /// </summary>
        public const uint CONDITION = 15000;

        /// <summary>
        /// List of Condition
        /// </summary>
        public const uint LIST_ECONDITION = 15001;

        /// <summary>
        /// EProgram
        /// </summary>
        public const uint EPROGRAM = 15010;
        #endregion // ComplexSpareParts

        #region RPN
        #region Items
        /// <summary>
        /// Serializable interface class RpnItem [Base class]
        /// </summary>
        public const uint RPN_ITEM = 15100;

        /// <summary>
        /// Serializable enumerator of type RpnOperator [base]
        /// </summary>
        public const uint RPN_OPERATOR = 15200;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_ACCESS_COORDINATES = 15201;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorAnd
        /// </summary>
        public const uint RPN_OPERATOR_AND = 15202;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorEquals
        /// </summary>
        public const uint RPN_OPERATOR_EQUALS = 15203;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorGreaterThan
        /// </summary>
        public const uint RPN_OPERATOR_GREATER_THAN = 15204;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorLessThan
        /// </summary>
        public const uint RPN_OPERATOR_LESS_THAN = 15205;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorLookup
        /// </summary>
        public const uint RPN_OPERATOR_LOOKUP = 15206;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorModel
        /// </summary>
        public const uint RPN_OPERATOR_MODEL = 15207;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorNot
        /// </summary>
        public const uint RPN_OPERATOR_NOT = 15208;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorOr
        /// </summary>
        public const uint RPN_OPERATOR_OR = 15209;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorPhysicalAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_PHYSICAL_ACCESS_COORDINATES = 15210;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorXor
        /// </summary>
        public const uint RPN_OPERATOR_XOR = 15211;
        
        /// <summary>
        /// Serializable enumerator of type RpnOperatorAccessCoordinatesModifier
        /// </summary>
        public const uint RPN_OPERATOR_ACCESS_COORDINATES_MODIFIER = 15212;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorLogicalAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_LOGICAL_ACCESS_COORDINATES = 15213;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorDrvOsAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_DRVOS_ACCESS_COORDINATES = 15214;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorRawAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_RAW_ACCESS_COORDINATES = 15215;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorLookupCore
        /// </summary>
        public const uint RPN_OPERATOR_LOOKUP_CORE = 15216;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorInterpolation
        /// </summary>
        public const uint RPN_OPERATOR_INTERPOLATION = 15217;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorForceExponent
        /// </summary>
        public const uint RPN_OPERATOR_FORCE_EXPONENT = 15218;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorRawReadAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_RAW_READ_ACCESS_COORDINATES = 15219;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorRawWriteAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_RAW_WRITE_ACCESS_COORDINATES = 15220;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorRecordAccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_RECORD_ACCESS_COORDINATES = 15221;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorFirmwareRevision
        /// </summary>
        public const uint RPN_OPERATOR_FIRMWARE_REVISION = 15222;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorFirmwareVersion
        /// </summary>
        public const uint RPN_OPERATOR_FIRMWARE_VERSION = 15223;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorFirmwarePolycarbonate
        /// </summary>
        public const uint RPN_OPERATOR_FIRMWARE_POLYCARBONATE = 15224;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorFirmwarePCH
        /// </summary>
        public const uint RPN_OPERATOR_FIRMWARE_PCH = 15225;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorDeviceWorkspaceImage
        /// </summary>
        public const uint RPN_OPERATOR_DEVICE_WORKSPACE_IMAGE = 15226;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorAddition
        /// </summary>
        public const uint RPN_OPERATOR_ADDITION = 15230;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorSubtraction
        /// </summary>
        public const uint RPN_OPERATOR_SUBTRACTION = 15231;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorMultiplication
        /// </summary>
        public const uint RPN_OPERATOR_MULTIPLICATION = 15232;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorDivision
        /// </summary>
        public const uint RPN_OPERATOR_DIVISION = 15233;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorArithmetic
        /// </summary>
        public const uint RPN_OPERATOR_ARITHMETIC = 15234;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorNegate
        /// </summary>
        public const uint RPN_OPERATOR_NEGATE = 15235;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorAccessCoordinatesCrossReference
        /// </summary>
        public const uint RPN_OPERATOR_ACCESS_COORDINATES_CROSS_REFERENCE = 15240;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorSelfReference
        /// </summary>
        public const uint RPN_OPERATOR_SELF_REFERENCE = 15241;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorClientReference
        /// </summary>
        public const uint RPN_OPERATOR_CLIENT_REFERENCE = 15242;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorParameterReference
        /// </summary>
        public const uint RPN_OPERATOR_PARAMETER_REFERENCE = 15243;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorWriteReference
        /// </summary>
        public const uint RPN_OPERATOR_WRITE_REFERENCE = 15244;

        /// <summary>
        /// Serializable enumerator of type RpnOperatorTable
        /// </summary>
        public const uint RPN_OPERATOR_EWCM_900_TABLE = 15245;

        /// <summary>
        /// Serializable enumerator of type Ewcm900TypeOfTable
        /// </summary>
        public const uint EWCM_900_TYPE_OF_TABLE = 15246;
        
        /// <summary>
        /// Serializable enumerator of type RpnOperatorModbusH03AccessCoordinates
        /// </summary>
        public const uint RPN_OPERATOR_MODBUS_H03_ACCESS_COORDINATES = 15250;
        
        /// <summary>
        /// Serializable enumerator of type RpnOperatorCreateValue
        /// </summary>
        public const uint RPN_OPERATOR_CREATE_VALUE = 15251;

        /// <summary>
        /// Serializable enumerator of type RpnValue [base]
        /// </summary>
        public const uint RPN_VALUE = 15300;

        /// <summary>
        /// Serializable enumerator of type RpnValueWriteReference
        /// </summary>
        public const uint RPN_VALUE_WRITE_REFERENCE = 15301;

        /// <summary>
        /// Serializable enumerator of type RpnVariable [base]
        /// </summary>
        public const uint RPN_VARIABLE = 15400;

        /// <summary>
        /// Serializable enumerator of type RpnVariableGet
        /// </summary>
        public const uint RPN_VARIABLE_GET = 15401;

        /// <summary>
        /// Serializable enumerator of type RpnVariableSet
        /// </summary>
        public const uint RPN_VARIABLE_SET = 15402;

        /// <summary>
        /// Serializable enumerator of type RpnVariableSingleLabel
        /// </summary>
        public const uint RPN_VARIABLE_SINGLE_LABEL = 15403;

        /// <summary>
        /// Serializable enumerator of type RpnVariableBufferGet    
        /// </summary>
        public const uint RPN_VARIABLE_BUFFER_GET = 15404;

        /// <summary>
        /// Serializable enumerator of type RpnVariableExists
        /// </summary>
        public const uint RPN_VARIABLE_EXISTS = 15405;

        /// <summary>
        /// Serializable enumerator of type RpnVariableRemove
        /// </summary>
        public const uint RPN_VARIABLE_REMOVE = 15406;

        /// <summary>
        /// Serializable enumerator of type RpnFlow
        /// </summary>
        public const uint RPN_FLOW = 15450;

        /// <summary>
        /// Serializable enumerator of type RpnJump
        /// </summary>
        public const uint RPN_JUMP = 15451;

        /// <summary>
        /// Serializable enumerator of type RpnJumpfalse
        /// </summary>
        public const uint RPN_JUMPFALSE = 15452;

        /// <summary>
        /// Serializable enumerator of type RpnGosub
        /// </summary>
        public const uint RPN_GOSUB = 15453;

        /// <summary>
        /// Serializable enumerator of type RpnReturn
        /// </summary>
        public const uint RPN_RETURN = 15454;

        /// <summary>
        /// Serializable enumerator of type RpnTerminate
        /// </summary>
        public const uint RPN_TERMINATE = 15455;

        /// <summary>
        /// Serializable class RpnItemList
        /// </summary>
        public const uint RPN_ITEM_LIST = 15500;

        /// <summary>
        /// Serializable class AccessCoordinatesList
        /// </summary>
        public const uint RPN_ACCESS_COORDINATES_LIST = 15501;
        #endregion // Items
        #endregion // RPN

        #region CustomPattern
        /// <summary>
        /// Interface CustomPattern
        /// </summary>
        public const uint CUSTOM_PATTERN = 16000;

        /// <summary>
        /// Serializable interface class CustomPatternBrick [Base class]
        /// </summary>
        public const uint CUSTOM_PATTERN_BRICK = 16100;

        /// <summary>
        /// Serializable class CpbAddress
        /// </summary>
        public const uint CPB_ADDRESS = 16101;

        /// <summary>
        /// Serializable class CpbCrcMicronet
        /// </summary>
        public const uint CPB_CRC_MICRONET = 16102;

        /// <summary>
        /// Serializable class CpbDataExtraction
        /// </summary>
        public const uint CPB_DATA_EXTRACTION = 16103;

        /// <summary>
        /// Serializable class CpbFixedByte
        /// </summary>
        public const uint CPB_FIXED_BYTE = 16104;

        /// <summary>
        /// Serializable class CpbIgnoreByte
        /// </summary>
        public const uint CPB_IGNORE_BYTE = 16105;

        /// <summary>
        /// Serializable class CpbIgnoreSize
        /// </summary>
        public const uint CPB_IGNORE_SIZE = 16106;

        /// <summary>
        /// Serializable class CpbLengthMicronet
        /// </summary>
        public const uint CPB_LENGTH_MICRONET = 16107;

        /// <summary>
        /// Serializable class CpbSourceAddress
        /// </summary>
        public const uint CPB_SOURCE_ADDRESS = 16108;

        /// <summary>
        /// Serializable class CpbTargetAddress
        /// </summary>
        public const uint CPB_TARGET_ADDRESS = 16109;

        /// <summary>
        /// Serializable class CpbMicronetSourceAddress
        /// </summary>
        public const uint CPB_MICRONET_SOURCE_ADDRESS = 16110;

        /// <summary>
        /// Serializable class CpbMicronetTargetAddress
        /// </summary>
        public const uint CPB_MICRONET_TARGET_ADDRESS = 16111;
        
        /// <summary>
        /// Serializable class CpbCrcModbus
        /// </summary>
        public const uint CPB_CRC_MODBUS = 16112;

        /// <summary>
        /// Serializable class CpbCrcCore
        /// </summary>
        public const uint CPB_CRC_CORE = 16113;

        /// <summary>
        /// Serializable class CpbModbusTargetAddress
        /// </summary>
        public const uint CPB_MODBUS_TARGET_ADDRESS = 16114;
        #endregion // CustomPattern

        #region DataAcquisitionModule
        /// <summary>
        /// Serializable class Driver
        /// </summary>
        public const uint DRIVER = 20000;

        /// <summary>
        /// Serializable class Anagraphics
        /// </summary>
        public const uint ANAGRAPHICS = 20001;

        /// <summary>
        /// Serializable class DriverBody
        /// </summary>
        public const uint DRIVER_BODY = 20002;

        /// <summary>
        /// Serializable class AutoAcquisitionBody
        /// </summary>
        public const uint AUTO_ACQUISITION_BODY = 20003;

        /// <summary>
        /// Serializable class ParametersBody
        /// </summary>
        public const uint PARAMETERS_BODY = 20004;

        /// <summary>
        /// Serializable class RvdBody
        /// </summary>
        public const uint RVD_BODY = 20005;

        /// <summary>
        /// Serializable class AuxiliaryBody
        /// </summary>
        public const uint AUXILIARY_BODY = 20006;

        /// <summary>
        /// Serializable class RvdImagesBody
        /// </summary>
        public const uint RVD_IMAGES_BODY = 20007;

        /// <summary>
        /// Serializable struct MicronetVersion
        /// </summary>
        public const uint COMPILER_VERSION = 20050;

        /// <summary>
        /// Serializable class AnagraphicRecord
        /// </summary>
        public const uint ANAGRAPHIC_RECORD = 20051;

        /// <summary>
        /// Serializable class ParameterVisibilitySummary
        /// </summary>
        public const uint PARAMETER_VISIBILITY_SUMMARY = 20052;

        /// <summary>
        /// Serializable class TriDataLimitations
        /// </summary>
        public const uint LIMITATIONS = 20053;

        /// <summary>
        /// Serializable class CompilerConfigurationCore
        /// </summary>
        public const uint COMPILER_CONFIGURATION_CORE = 20054;

        /// <summary>
        /// Serializable class DetectionSequence
        /// </summary>
        public const uint DETECTION_SEQUENCE = 20100;

        /// <summary>
        /// Serializable class DetectionRule [Base class]
        /// </summary>
        public const uint DETECTION_RULE = 20101;

        /// <summary>
        /// Serializable class StandardDetectionRule
        /// </summary>
        public const uint STANDARD_DETECTION_RULE = 20102;

        /// <summary>
        /// Serializable class MicronetFamilyRule
        /// </summary>
        public const uint MICRONET_FAMILY_RULE = 20103;

        /// <summary>
        /// Serializable class MicronetPchRule
        /// </summary>
        public const uint MICRONET_PCH_RULE = 20104;

        /// <summary>
        /// Serializable class MicronetPoliRule
        /// </summary>
        public const uint MICRONET_POLI_RULE = 20105;

        /// <summary>
        /// Serializable struct MicronetReleaseRule
        /// </summary>
        public const uint MICRONET_RELEASE_RULE = 20106;

        /// <summary>
        /// Serializable class ModbusFamilyRule
        /// </summary>
        public const uint MODBUS_FAMILY_RULE = 20107;

        /// <summary>
        /// Serializable class ModbusPchRule
        /// </summary>
        public const uint MODBUS_PCH_RULE = 20108;

        /// <summary>
        /// Serializable class ModbusPolyRule
        /// </summary>
        public const uint MODBUS_POLY_RULE = 20109;

        /// <summary>
        /// Serializable struct ModbusReleaseRule
        /// </summary>
        public const uint MODBUS_RELEASE_RULE = 20110;

        /// <summary>
        /// Serializable enumerator of type IdentityCodeClass
        /// </summary>
        public const uint IDENTITY_CODE_CLASS = 20111;

        /// <summary>
        /// Serializable class MemoryAddressDetectionRule
        /// </summary>
        public const uint MEMORY_ADDRESS_DETECTION_RULE = 20112;

        /// <summary>
        /// Serializable class EProgramDetectionRule
        /// </summary>
        public const uint EPROGRAM_DETECTION_RULE = 20113;

        /// <summary>
        /// Serializable enumerator of type DetectionSequenceType
        /// </summary>
        public const uint DETECTION_SEQUENCE_TYPE = 20150;

        /// <summary>
        /// Serializable class IdentityCode [Base class]
        /// </summary>
        public const uint IDENTITY_CODE = 20200;

        /// <summary>
        /// Serializable enumerator of type IdentityCodeFormat
        /// </summary>
        public const uint IDENTITY_CODE_FORMAT = 20201;
        
        /// <summary>
        /// Serializable class AsciiIdentityCode
        /// </summary>
        public const uint ASCII_IDENTITY_CODE = 20202;

        /// <summary>
        /// Serializable class BinaryIdentityCode
        /// </summary>
        public const uint BINARY_IDENTITY_CODE = 20203;

        /// <summary>
        /// Serializable class IdentityCodeCollection [custom collection]
        /// </summary>
        public const uint IDENTITY_CODE_COLLECTION = 20250;

        /// <summary>
        /// Serializable class IdentityCodeArray [fixed size !]
        /// </summary>
        public const uint IDENTITY_CODE_ARRAY = 20252;

        /// <summary>
        /// SerializableDictionary of IdentityCode and string
        /// </summary>
        public const uint SERDICTIONARY_IDENTITY_CODE_STRING = 20300;

        /// <summary>
        /// SerializableDictionary of IdentityCode and int
        /// </summary>
        public const uint SERDICTIONARY_IDENTITY_CODE_INT32 = 20301;

        /// <summary>
        /// SerializableDictionary of IdentityCode and DataValue
        /// </summary>
        public const uint SERDICTIONARY_IDENTITY_CODE_DATA_VALUE = 20302;
        #endregion // DataAcquisitionModule

        #region Specification
        /// <summary>
        /// Serializable class SpecificationCore [base class]
        /// </summary>
        public const uint SPECIFICATION_CORE = 20999;

        /// <summary>
        /// Serializable class ParameterSpecification
        /// </summary>
        public const uint PARAMETER_SPECIFICATION = 21000;

        /// <summary>
        /// Serializable class BooleanParameterSpecification
        /// </summary>
        public const uint BOOLEAN_PARAMETER_SPECIFICATION = 21001;

        /// <summary>
        /// Serializable class NumericParameterSpecification
        /// </summary>
        public const uint NUMERIC_PARAMETER_SPECIFICATION = 21002;

        /// <summary>
        /// Serializable class StringParameterSpecification
        /// </summary>
        public const uint STRING_PARAMETER_SPECIFICATION = 21003;

        /// <summary>
        /// SerializableDictionary of UInt32 and ParameterSpecification
        /// </summary>
        public const uint SERDICTIONARY_UINT32_PARAMETER_SPECIFICATION = 21010;

        /// <summary>
        /// Serializable struct ParameterProperties
        /// </summary>
        [ArchiveBasicType(typeof(ParameterProperties))]
        public const uint PARAMETER_PROPERTIES = 21100;

        /// <summary>
        /// Serializable class ResourceSpecification
        /// </summary>
        public const uint RESOURCE_SPECIFICATION = 22000;

        /// <summary>
        /// Serializable class BooleanResourceSpecification
        /// </summary>
        public const uint BOOLEAN_RESOURCE_SPECIFICATION = 22001;

        /// <summary>
        /// Serializable class NumericResourceSpecification
        /// </summary>
        public const uint NUMERIC_RESOURCE_SPECIFICATION = 22002;

        /// <summary>
        /// Serializable class StringResourceSpecification
        /// </summary>
        public const uint STRING_RESOURCE_SPECIFICATION = 22003;

        /// <summary>
        /// SerializableDictionary of UInt32 and ResourceSpecification
        /// </summary>
        public const uint SERDICTIONARY_UINT32_RESOURCE_SPECIFICATION = 22010;

        /// <summary>
        /// Serializable class NetCommandSpecification
        /// </summary>
        public const uint NETCOMMAND_SPECIFICATION = 23000;

        /// <summary>
        /// SerializableDictionary of UInt32 and NetCommandSpecification
        /// </summary>
        public const uint SERDICTIONARY_UINT32_NETCOMMAND_SPECIFICATION = 23001;

        /// <summary>
        /// Serializable class WriteSpecification
        /// </summary>
        public const uint WRITE_SPECIFICATION = 24000;

        /// <summary>
        /// Serializable class WriteArgumentSpecification [base]
        /// </summary>
        public const uint WRITE_ARGUMENT_SPECIFICATION = 24100;

        /// <summary>
        /// Serializable class BooleanWriteArgumentSpecification
        /// </summary>
        public const uint BOOLEAN_WRITE_ARGUMENT_SPECIFICATION = 24110;

        /// <summary>
        /// Serializable class NumericWriteArgumentSpecification
        /// </summary>
        public const uint NUMERIC_WRITE_ARGUMENT_SPECIFICATION = 24120;

        /// <summary>
        /// Serializable class StringWriteArgumentSpecification
        /// </summary>
        public const uint STRING_WRITE_ARGUMENT_SPECIFICATION = 24130;

        /// <summary>
        /// Serializable class TimeWriteArgumentSpecification
        /// </summary>
        public const uint TIME_WRITE_ARGUMENT_SPECIFICATION = 24140;

        /// <summary>
        /// Serializable enumerator TimeEncode, defines how a writable UDI (it has the raw encoding deined) must be appended.
        /// </summary>
        public const uint TIME_ENCODE = 24141;

        /// <summary>
        /// Serializable class SerializableList of TimeEncode
        /// </summary>
        public const uint LIST_TIME_ENCODE = 24142;

        /// <summary>
        /// SerializableDictionary of string and WriteSpecification
        /// </summary>
        public const uint SERDICTIONARY_STRING_WRITE_SPECIFICATION = 24500;

        /// <summary>
        /// SerializableDictionary of string and WriteArgumentSpecification
        /// </summary>
        public const uint SERDICTIONARY_STRING_WRITE_ARGUMNET_SPECIFICATION = 24501;

        /// <summary>
        /// Serializable class DictionaryEntry
        /// </summary>
        public const uint DICTIONARY_ENTRY = 25000;

        /// <summary>
        /// Serializable class List of DictionaryEntry
        /// </summary>
        public const uint DICTIONARY_ENTRY_LIST = 25100;

        /// <summary>
        /// SerializableDictionary of Int32 and DictionaryEntry
        /// </summary>
        public const uint SERDICTIONARY_DATA_VALUE_DICTIONARY_ENTRY = 25101;
        #endregion // Specification
   
        #region DataAcquisitionModuleBackups
        /// <summary>
        /// Serializable struct DataAcquisitionModuleSaves
        /// </summary>
        public const uint DATA_ACQUISITION_MODULE_SAVES = 31000;
        #endregion // DataAcquisitionModuleBackups

        #region NetworkInterface
        /// <summary>
        /// NetworkInterface class [base class]
        /// </summary>
        public const uint NETWORK_INTERFACE = 32000;

        /// <summary>
        /// Serializable struct NetworkInterfaceReconstructionArguments
        /// </summary>
        public const uint NETWORK_INTERFACE_RECONSTRUCTION_ARGUMENTS = 32001;

        /// <summary>
        /// Serializable struct NetworkInterfaceConfigurationArguments [base]
        /// </summary>
        public const uint NETWORK_INTERFACE_CONFIGURATION_ARGUMENTS = 32002; 
        
        /// <summary>
        /// Serializable class DictionaryUint32 of NetworkInterface
        /// </summary>
        public const uint DICTIONARY_UINT32_NETWORK_INTERFACE = 32100;

        /// <summary>
        /// Serializable class DictionaryUint32 of NetworkInterfaceConfigurationArguments
        /// </summary>
        public const uint DICTIONARY_UINT32_CONFIGURATION_ARGUMENTS = 32101;
        #endregion // NetworkInterface

        #region Device
        /// <summary>
        /// DriverRelatedDevice class [base]
        /// </summary>
        public const uint DEVICE = 33000;

        /// <summary>
        /// Serializable struct DeviceReconstructionArguments
        /// </summary>
        public const uint DEVICE_RECONSTRUCTION_ARGUMENTS = 33001;

        /// <summary>
        /// Serializable struct DeviceAbstract
        /// </summary>
        public const uint DEVICE_ABSTRACT = 33002;

        /// <summary>
        /// Serializable class DictionaryUint32 of DriverRelatedDevice
        /// </summary>
        public const uint DEVICE_COLLECTION = 33100;
        #endregion // Device

        #region NetworkCoordinates
        /// <summary>
        /// NetworkCoordinates [base class]
        /// </summary>
        public const uint NETWORK_COORDINATES = 34000;

        /// <summary>
        /// Serializable struct MicronetNetworkCoordinates
        /// </summary>
        public const uint MICRONET_NETWORK_COORDINATES = 34001;

        /// <summary>
        /// Serializable struct ModbusNetworkCoordinates
        /// </summary>
        public const uint MODBUS_NETWORK_COORDINATES = 34002;
        #endregion // NetworkCoordinates

        #region RvdItem
        /// <summary>
        /// RvdItemSpecification [base class]
        /// </summary>
        public const uint RVD_ITEM_SPECIFICATION = 35000;

        /// <summary>
        /// RvdPublicItem [abstract class]
        /// </summary>
        public const uint RVD_PUBLIC_ITEM = 35020;

        /// <summary>
        /// Serializable class RvdBackgroundSpecification
        /// </summary>
        public const uint RVD_BACKGROUND_SPECIFICATION = 35021;

        /// <summary>
        /// Serializable class RvdGraphicItemSpecification
        /// </summary>
        public const uint RVD_GRAPHIC_ITEM_SPECIFICATION = 35022;

        /// <summary>
        /// Serializable class RvdButtonSpecification
        /// </summary>
        public const uint RVD_BUTTON_SPECIFICATION = 35023;

        /// <summary>
        /// Serializable class RvdGeneralInfoSpecification
        /// </summary>
        public const uint RVD_GENERAL_INFO_SPECIFICATION = 35024;

        /// <summary>
        /// RvdInternalItem [abstract class]
        /// </summary>
        public const uint RVD_INTERNAL_ITEM = 35040;

        /// <summary>
        /// Serializable class RvdInitializationItemSpecification
        /// </summary>
        public const uint RVD_INITIALIZATION_ITEM_SPEC = 35041;

        /// <summary>
        /// Serializable class RvdBufferDisplayPrereadSpecification
        /// </summary>
        public const uint RVD_BUFFER_DISPLAY_PREREAD_SPECIFICATION = 35042;

        /// <summary>
        /// Serializable class RvdRefresherSpecification    
        /// </summary>
        public const uint RVD_REFRESHER_SPECIFICATION = 35043;

        /// <summary>
        /// List of RvdItemSpecification
        /// </summary>
        public const uint LIST_RVD_ITEM_SPECIFICATION = 35100;
        #endregion // RvdItem

        #region Proxy
        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.BasicSerialPortSettings
        /// </summary>
        public const uint BASIC_SERIAL_PORT_SETTINGS_PROXY = 40000; 

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.FullSerialPortSettings
        /// </summary>
        public const uint FULL_SERIAL_PORT_SETTINGS_PROXY = 40001;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.InterfaceType
        /// </summary>
        public const uint INTERFACE_TYPE_PROXY = 40002;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.LanAdapterInterface
        /// </summary>
        public const uint LAN_ADAPTER_INTERFACE_PROXY = 40003;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.NativeInterface
        /// </summary>
        public const uint NATIVE_INTERFACE_PROXY = 40004;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.PcInterface
        /// </summary>
        public const uint PC_INTERFACE_PROXY = 40005;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.SerialInterface
        /// </summary>
        public const uint SERIAL_INTERFACE_PROXY = 40006;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.SerialPortSettings
        /// </summary>
        public const uint SERIAL_PORT_SETTINGS_PROXY = 40007;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.SmartAdapterSettings
        /// </summary>
        public const uint SMART_ADAPTER_SETTINGS_PROXY = 40008;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.UdpSettings
        /// </summary>
        public const uint UDP_SETTINGS_PROXY = 40009;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.ResourceCoordinates
        /// </summary>
        public const uint RESOURCE_COORDINATES_PROXY = 40010;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.DeviceID
        /// </summary>
        public const uint DEVICE_ID_PROXY = 40011;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.ResourceID
        /// </summary>
        public const uint RESOURCE_ID_PROXY = 40012;

        /// <summary>
        /// Proxy to Dalvato.Go.DataAcquisition.Engine.DtaPort.TypeCodeIndex
        /// </summary>
        public const uint TYPE_CODE_INDEX_PROXY = 40013;

        /// <summary>
        /// Proxy to List of Dalvato.Go.DataAcquisition.Engine.DtaPort.PortSettings
        /// </summary>
        public const uint LIST_OF_PORT_SETTINGS_PROXY = 40014;

        /// <summary>
        /// Proxy to SerializableDictionary of NetworkProtocol and SerialPortSettings
        /// </summary>
        public const uint DICTIONARY_NETWORK_PROTOCOL_SERIAL_PORT_SETTINGS_PROXY = 40015;

        /// <summary>
        /// ShadowBox to Dalvato.Go.Tw.DevCom... VirtualLanAdapterInterface [for class name changes]
        /// </summary>
        public const uint VIRTUAL_LAN_ADAPTER_PROXY = 40016;

        /// <summary>
        /// ShadowBox to Dalvato.Go.Tw.DevCom... SmInterface [for class name changes]
        /// </summary>
        public const uint SM_INTERFACE_PROXY = 40017;

        /// <summary>
        /// ShadowBox to Dalvato.Go.Tw.DevCom... SerialWithPortSettingsInterface [for class name changes]
        /// </summary>
        public const uint SERIAL_WITH_PORT_SETTINGS_INTERFACE_PROXY = 40018;

        /// <summary>
        /// ShadowBox to Dalvato.Go.Tw.DevCom... ModbusTcpIpInterface [for class name changes]
        /// </summary>
        public const uint MODBUS_TCP_IP_INTERFACE_PROXY = 40019;
        #endregion

        #region RemoteCommand
        /// <summary>
        /// Serializable class RcDamRemoteCommand [base]
        /// </summary>
        public const uint RC_DAM_REMOTE_COMMAND = 50000;

        /// <summary>
        /// Serializable class RcDumpBlackboard
        /// </summary>
        public const uint RC_DUMP_BLACKBOARD = 50001;

        /// <summary>
        /// Serializable class RcFailure
        /// </summary>
        public const uint RC_FAILURE = 50002;

        /// <summary>
        /// Serializable class RcInjectFieldbusAccess
        /// </summary>
        public const uint RC_INJECT_FIELDBUS_ACCESS = 50003;

        /// <summary>
        /// Serializable class RcGetInterfaceInfo
        /// </summary>
        public const uint RC_GET_INTERFACE_INFO = 50004;
        #endregion
    }
}
