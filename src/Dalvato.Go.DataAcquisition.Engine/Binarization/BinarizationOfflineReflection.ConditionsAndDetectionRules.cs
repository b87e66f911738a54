/*
 * Builds and fills expression, condition, look-up, detection-rule, identity-code and
 * blackboard-serializer objects through untyped static methods, so a caller can make and populate
 * instances while holding every value as plain object. Each factory takes a lengths array that
 * describes the requested shape: an empty array yields a new instance, one entry yields a
 * one-dimensional array of that size, and any other shape, including null, yields null. Each
 * setter casts the target and the value to their declared types and assigns the property, and each
 * getter reads the property back as object, boxing value types. An object is made by its factory
 * first, and its setters are then applied to that instance.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Returns StartBit boxed as object; the cast throws InvalidCastException when target is
        /// not an RpnVariableBufferGet or a derived type, and throws NullReferenceException when
        /// target is null.
        /// </summary>
        static object GetRpnVariableBufferStartBit(object target) { return ((Drivers.Expressions.RpnVariableBufferGet)target).StartBit; }
        /// <summary>
        /// The (ushort) unboxing only accepts a boxed ushort: a boxed int such as 8 throws
        /// InvalidCastException even though 8 fits in a ushort, so callers must box the exact type.
        /// </summary>
        static void SetRpnVariableBufferBitCount(object target, object value) { var bitCount = (ushort)value; ((Drivers.Expressions.RpnVariableBufferGet)target).BitCount = bitCount; }
        /// <summary>
        /// BitCount comes back as a boxed ushort, so a round trip through this getter and
        /// SetRpnVariableBufferBitCount satisfies the exact-type unboxing.
        /// </summary>
        static object GetRpnVariableBufferBitCount(object target) { return ((Drivers.Expressions.RpnVariableBufferGet)target).BitCount; }
        /// <summary>
        /// Factory rule shared by every scalar factory here: lengths of new int[0] gives a fresh
        /// RpnVariableGet, while null or new int[] { 3 } gives null, which tells the caller that
        /// the requested shape does not apply to this type.
        /// </summary>
        static object CreateRpnVariableGet(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnVariableGet() : null; }
        static object CreateRpnVariableSet(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnVariableSet() : null; }
        static object CreateRpnVariableExists(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnVariableExists() : null; }
        /// <summary>
        /// Creates an ECondition whose Expression and Labels are filled afterwards by the setters
        /// below.
        /// </summary>
        static object CreateECondition(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.ECondition() : null; }
        /// <summary>
        /// The reference cast lets a null value through, so this assigns null to Expression rather
        /// than throwing; a value of any other type throws InvalidCastException.
        /// </summary>
        static void SetConditionExpression(object target, object value) { var expression = (Drivers.Expressions.RpnItemList)value; ((Drivers.Expressions.ECondition)target).Expression = expression; }
        static object GetConditionExpression(object target) { return ((Drivers.Expressions.ECondition)target).Expression; }
        /// <summary>
        /// Labels takes the string array itself, so the condition and the caller hold the same
        /// array instance.
        /// </summary>
        static void SetConditionLabels(object target, object value) { var labels = (string[])value; ((Drivers.Expressions.ECondition)target).Labels = labels; }
        static object GetConditionLabels(object target) { return ((Drivers.Expressions.ECondition)target).Labels; }
        /// <summary>
        /// An RpnItemList made here is the kind of value SetConditionExpression accepts.
        /// </summary>
        static object CreateRpnItemList(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnItemList() : null; }
        static object CreateRpnOperatorAccessCoordinatesModifier(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorAccessCoordinatesModifier() : null; }
        static object CreateRpnOperatorAnd(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorAnd() : null; }
        static object CreateRpnOperatorDRVOSAccessCoordinates(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorDRVOSAccessCoordinates() : null; }
        static object CreateRpnOperatorEquals(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorEquals() : null; }
        static object CreateRpnOperatorGreaterThan(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorGreaterThan() : null; }
        static object CreateRpnOperatorLessThan(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorLessThan() : null; }
        static object CreateRpnOperatorLogicalAccessCoordinates(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorLogicalAccessCoordinates() : null; }
        /// <summary>
        /// Makes an RpnOperatorLookUp whose DefaultValue, LookUpKeys and LookUpValues are set
        /// through the accessors that follow.
        /// </summary>
        static object CreateRpnOperatorLookUp(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorLookUp() : null; }
        static void SetLookUpDefaultValue(object target, object value) { var defaultValue = (DataModels.DataValue)value; ((Drivers.Expressions.RpnOperatorLookUp)target).DefaultValue = defaultValue; }
        static object GetLookUpDefaultValue(object target) { return ((Drivers.Expressions.RpnOperatorLookUp)target).DefaultValue; }
        /// <summary>
        /// Array casts check the runtime array type: a NumericDataValue[] from
        /// CreateNumericDataValueArray passes, but a DataValue[] from CreateDataValueArray throws
        /// InvalidCastException even if every element is numeric.
        /// </summary>
        static void SetLookUpKeys(object target, object value) { var lookUpKeys = (DataModels.NumericDataValue[])value; ((Drivers.Expressions.RpnOperatorLookUp)target).LookUpKeys = lookUpKeys; }
        static object GetLookUpKeys(object target) { return ((Drivers.Expressions.RpnOperatorLookUp)target).LookUpKeys; }
        /// <summary>
        /// Assigns the values array itself, so the operator and the caller hold the same array
        /// instance.
        /// </summary>
        static void SetLookUpValues(object target, object value) { var lookUpValues = (DataModels.DataValue[])value; ((Drivers.Expressions.RpnOperatorLookUp)target).LookUpValues = lookUpValues; }
        static object GetLookUpValues(object target) { return ((Drivers.Expressions.RpnOperatorLookUp)target).LookUpValues; }
        /// <summary>
        /// Array factory: lengths must hold exactly one entry, used as the element count, so new
        /// int[] { 4 } gives a DataValue[4] whose elements start null; a negative count makes the
        /// array creation throw OverflowException, and zero or two entries give null.
        /// </summary>
        static object CreateDataValueArray(int[] lengths) { return lengths != null && lengths.Length == 1 ? new DataModels.DataValue[lengths[0]] : null; }
        /// <summary>
        /// Produces the exact array type that SetLookUpKeys requires, with null elements to be
        /// filled by the caller.
        /// </summary>
        static object CreateNumericDataValueArray(int[] lengths) { return lengths != null && lengths.Length == 1 ? new DataModels.NumericDataValue[lengths[0]] : null; }
        static object CreateRpnOperatorModel(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorModel() : null; }
        static object CreateRpnOperatorNot(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorNot() : null; }
        static object CreateRpnOperatorOr(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorOr() : null; }
        static object CreateRpnOperatorPhysicalAccessCoordinates(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorPhysicalAccessCoordinates() : null; }
        static object CreateRpnOperatorXor(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnOperatorXor() : null; }
        static object CreateRpnValue(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Expressions.RpnValue() : null; }
        static object CreateEProgramDetectionRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.EProgramDetectionRule() : null; }
        /// <summary>
        /// Casts target to EProgramDetectionRule, so this setter cannot be used on a
        /// MemoryAddressDetectionRule even though both expose a MemoryAddress; that type has its
        /// own pair below.
        /// </summary>
        static void SetEProgramDetectionRuleMemoryAddress(object target, object value) { var memoryAddress = (Drivers.MemoryAddresses.MemoryAddress)value; ((Drivers.Detection.EProgramDetectionRule)target).MemoryAddress = memoryAddress; }
        static object GetEProgramDetectionRuleMemoryAddress(object target) { return ((Drivers.Detection.EProgramDetectionRule)target).MemoryAddress; }
        /// <summary>
        /// A value that is not an EProgram throws InvalidCastException; null is assigned as is.
        /// </summary>
        static void SetEProgramDetectionRuleProgram(object target, object value) { var program = (Drivers.Expressions.EProgram)value; ((Drivers.Detection.EProgramDetectionRule)target).Program = program; }
        static object GetEProgramDetectionRuleProgram(object target) { return ((Drivers.Detection.EProgramDetectionRule)target).Program; }
        /// <summary>
        /// The target is cast to DetectionRule, so this pair works on any instance whose runtime
        /// type is DetectionRule or derives from it.
        /// </summary>
        static void SetDetectionRuleIdentityCodeClass(object target, object value) { var identityCodeClass = (Drivers.Detection.IdentityCodeClass)value; ((Drivers.Detection.DetectionRule)target).IdentityCodeClass = identityCodeClass; }
        static object GetDetectionRuleIdentityCodeClass(object target) { return ((Drivers.Detection.DetectionRule)target).IdentityCodeClass; }
        /// <summary>
        /// IdentityCodeType holds a System.Type, which is why this file imports System.
        /// </summary>
        static void SetDetectionRuleIdentityCodeType(object target, object value) { var identityCodeType = (Type)value; ((Drivers.Detection.DetectionRule)target).IdentityCodeType = identityCodeType; }
        static object GetDetectionRuleIdentityCodeType(object target) { return ((Drivers.Detection.DetectionRule)target).IdentityCodeType; }
        static object CreateMemoryAddressDetectionRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.MemoryAddressDetectionRule() : null; }
        static void SetMemoryAddressDetectionRuleMemoryAddress(object target, object value) { var memoryAddress = (Drivers.MemoryAddresses.MemoryAddress)value; ((Drivers.Detection.MemoryAddressDetectionRule)target).MemoryAddress = memoryAddress; }
        static object GetMemoryAddressDetectionRuleMemoryAddress(object target) { return ((Drivers.Detection.MemoryAddressDetectionRule)target).MemoryAddress; }
        /// <summary>
        /// ValuesToMatch must be a uint[] at runtime; an int[] with the same numbers throws
        /// InvalidCastException.
        /// </summary>
        static void SetStandardDetectionRuleValuesToMatch(object target, object value) { var valuesToMatch = (uint[])value; ((Drivers.Detection.StandardDetectionRule)target).ValuesToMatch = valuesToMatch; }
        static object GetStandardDetectionRuleValuesToMatch(object target) { return ((Drivers.Detection.StandardDetectionRule)target).ValuesToMatch; }
        static object CreateASCIIIdentityCode(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.ASCIIIdentityCode() : null; }
        /// <summary>
        /// The target is cast to IdentityCode, so this pair works on any instance whose runtime
        /// type is IdentityCode or derives from it; the byte array is assigned itself.
        /// </summary>
        static void SetIdentityCodeAsBytes(object target, object value) { var bytes = (byte[])value; ((Drivers.Detection.IdentityCode)target).AsBytes = bytes; }
        static object GetIdentityCodeAsBytes(object target) { return ((Drivers.Detection.IdentityCode)target).AsBytes; }
        /// <summary>
        /// Sets the class on an identity code; DetectionRule has its own IdentityCodeClass pair
        /// above, and each pair applies only to its own cast type.
        /// </summary>
        static void SetIdentityCodeIdentityCodeClass(object target, object value) { var identityCodeClass = (Drivers.Detection.IdentityCodeClass)value; ((Drivers.Detection.IdentityCode)target).IdentityCodeClass = identityCodeClass; }
        static object GetIdentityCodeIdentityCodeClass(object target) { return ((Drivers.Detection.IdentityCode)target).IdentityCodeClass; }
        static object CreateBinaryIdentityCode(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.BinaryIdentityCode() : null; }
        static object CreateDetectionSequence(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.DetectionSequence() : null; }
        /// <summary>
        /// Unboxing to the enum accepts a boxed DetectionSequenceType or a boxed value of the
        /// enum's own underlying integral type; a boxed value of any other integral type throws
        /// InvalidCastException.
        /// </summary>
        static void SetDetectionSequenceType(object target, object value) { var sequenceType = (Drivers.Detection.DetectionSequenceType)value; ((Drivers.Detection.DetectionSequence)target).SequenceType = sequenceType; }
        static object GetDetectionSequenceType(object target) { return ((Drivers.Detection.DetectionSequence)target).SequenceType; }
        static object CreateDalvatoModbusFamilyRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.DalvatoModbusFamilyRule() : null; }
        static object CreateDalvatoModbusPCHRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.DalvatoModbusPCHRule() : null; }
        static object CreateDalvatoModbusPolyRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.DalvatoModbusPolyRule() : null; }
        static object CreateDalvatoModbusReleaseRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.DalvatoModbusReleaseRule() : null; }
        /// <summary>
        /// Same shape rule as CreateDataValueArray: exactly one length, so new int[] { 2 } gives an
        /// IdentityCode[2] of nulls.
        /// </summary>
        static object CreateIdentityCodeArray(int[] lengths) { return lengths != null && lengths.Length == 1 ? new Drivers.Detection.IdentityCode[lengths[0]] : null; }
        /// <summary>
        /// A scalar factory, so it takes an empty lengths array and does not take an element count.
        /// </summary>
        static object CreateIdentityCodeCollection(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.IdentityCodeCollection() : null; }
        static object CreateMicronetFamilyRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.MicronetFamilyRule() : null; }
        static object CreateMicronetPCHRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.MicronetPCHRule() : null; }
        static object CreateMicronetPolyRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.MicronetPolyRule() : null; }
        static object CreateMicronetReleaseRule(int[] lengths) { return lengths != null && lengths.Length == 0 ? new Drivers.Detection.MicronetReleaseRule() : null; }
        static object CreateDataValueBlackboardSerializer(int[] lengths) { return lengths != null && lengths.Length == 0 ? new DataModels.DataValueBlackboardSerializer() : null; }
        /// <summary>
        /// Stores the DataValue that the serializer carries; null is accepted by the reference
        /// cast.
        /// </summary>
        static void SetBlackboardSerializerOriginalDataValue(object target, object value) { var originalDataValue = (DataModels.DataValue)value; ((DataModels.DataValueBlackboardSerializer)target).OriginalDataValue = originalDataValue; }
        static object GetBlackboardSerializerOriginalDataValue(object target) { return ((DataModels.DataValueBlackboardSerializer)target).OriginalDataValue; }
        /// <summary>
        /// The (long) unboxing needs a boxed long, so a boxed int tick count such as 0 throws
        /// InvalidCastException; the getter below returns a boxed long that satisfies it.
        /// </summary>
        static void SetBlackboardSerializerTimeStampTicks(object target, object value) { var ticks = (long)value; ((DataModels.DataValueBlackboardSerializer)target).TimeStampTicks = ticks; }
        static object GetBlackboardSerializerTimeStampTicks(object target) { return ((DataModels.DataValueBlackboardSerializer)target).TimeStampTicks; }
        /// <summary>
        /// ValueStatus follows the same enum unboxing rule as SetDetectionSequenceType, and its
        /// getter returns the enum boxed as object.
        /// </summary>
        static void SetBlackboardSerializerValueStatus(object target, object value) { var valueStatus = (Go.Constants.Enums.ValueStatus)value; ((DataModels.DataValueBlackboardSerializer)target).ValueStatus = valueStatus; }
        static object GetBlackboardSerializerValueStatus(object target) { return ((DataModels.DataValueBlackboardSerializer)target).ValueStatus; }
    }
}
