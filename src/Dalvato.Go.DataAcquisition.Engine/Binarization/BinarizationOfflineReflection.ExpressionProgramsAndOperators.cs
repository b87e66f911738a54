/*
 * Supplies small factory, setter and getter methods for address, expression-program, flow and RPN
 * operator objects, each working through plain object values rather than typed members. Every
 * Create method takes an int array and returns a new default-constructed instance only when that
 * array is non-null and empty, otherwise null. Setters cast the target to one specific type and
 * unbox or cast the value to the exact property type before assigning it; getters return the
 * property value boxed as object. The methods share no state, and a setter can only be applied
 * once its target has been created, since each one casts its target straight away.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    using System.Collections.Generic;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    /// <summary>
    /// Binarization offline reflection
    /// </summary>
    public static partial class BinarizationOfflineReflection
    {
        private static object CreateModbusH10H03RegisterAddress(int[] arguments)
        {
            // The check rejects both a missing array and an array holding any element, so a caller
            // that passes constructor arguments, such as a one-element array {3}, gets null
            // instead of an object; the same test opens every Create method below.
            if (arguments == null || arguments.Length != 0)
            {
                // Null here signals a wrong argument count to the caller instead of an exception
                // being thrown.
                return null;
            }

            // The address object is built with its default state; no values are taken from the
            // arguments, since the array is known to be empty at this point.
            return new ModbusRegisterAddress_H10H03();
        }

        private static object CreateModbusH06H03RegisterAddress(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new ModbusRegisterAddress_H06H03();
        }

        private static object CreatePhysicalAddress(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new PhysicalAddress();
        }

        /// <summary>
        /// RecordAddress is the only address type here with property accessors; its three byte
        /// fields are filled afterwards through the setters that follow.
        /// </summary>
        private static object CreateRecordAddress(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RecordAddress();
        }

        private static void SetRecordIndex(object target, object value)
        {
            // This is an unboxing conversion, so value must be a boxed byte exactly: a boxed int 5
            // throws InvalidCastException and a null value throws NullReferenceException, even
            // though 5 fits in a byte.
            byte typedValue = (byte)value;
            ((RecordAddress)target).RecordIndex = typedValue;
        }

        /// <summary>
        /// The byte comes back boxed as a byte, so feeding the result of this getter into
        /// SetRecordIndex round-trips without a conversion error.
        /// </summary>
        private static object GetRecordIndex(object target)
        {
            return ((RecordAddress)target).RecordIndex;
        }

        private static void SetStartingRow(object target, object value)
        {
            // Same unboxing rule as the record index: only a boxed byte is accepted, limiting the
            // starting row to 0 through 255.
            byte typedValue = (byte)value;
            ((RecordAddress)target).StartingRow = typedValue;
        }

        private static object GetStartingRow(object target)
        {
            return ((RecordAddress)target).StartingRow;
        }

        private static void SetNumberOfRecords(object target, object value)
        {
            // A boxed byte is required, so at most 255 records can be described by one
            // RecordAddress.
            byte typedValue = (byte)value;
            ((RecordAddress)target).NumberOfRecords = typedValue;
        }

        private static object GetNumberOfRecords(object target)
        {
            return ((RecordAddress)target).NumberOfRecords;
        }

        /// <summary>
        /// The program starts empty; its condition list and both safety caps are supplied later
        /// through their setters rather than through constructor arguments.
        /// </summary>
        private static object CreateExpressionProgram(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new EProgram();
        }

        private static void SetConditionList(object target, object value)
        {
            // A reference cast: a null value passes and is assigned as null, while a list with any
            // other element type throws InvalidCastException.
            List<ECondition> typedValue = (List<ECondition>)value;
            ((EProgram)target).ConditionList = typedValue;
        }

        private static object GetConditionList(object target)
        {
            return ((EProgram)target).ConditionList;
        }

        /// <summary>
        /// The member name is kept as IterationsSafetyCamp to match the EProgram property it
        /// accesses.
        /// </summary>
        private static void SetIterationsSafetyCamp(object target, object value)
        {
            // Only a boxed int unboxes here; a boxed long or short throws InvalidCastException
            // even when its value would fit.
            int typedValue = (int)value;
            ((EProgram)target).IterationsSafetyCamp = typedValue;
        }

        private static object GetIterationsSafetyCamp(object target)
        {
            return ((EProgram)target).IterationsSafetyCamp;
        }

        private static void SetCallStackSafetyCap(object target, object value)
        {
            // Same exact-int unboxing as the iterations cap above.
            int typedValue = (int)value;
            ((EProgram)target).CallStackSafetyCap = typedValue;
        }

        private static object GetCallStackSafetyCap(object target)
        {
            return ((EProgram)target).CallStackSafetyCap;
        }

        /// <summary>
        /// Produces the exact List&lt;ECondition&gt; type that SetConditionList casts to, so a list
        /// made here can be assigned to an EProgram without a cast failure.
        /// </summary>
        private static object CreateConditionList(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new List<ECondition>();
        }

        private static object CreateFlowGoSub(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new FlowGoSub();
        }

        /// <summary>
        /// The target is cast to FlowItem rather than to a concrete flow class, so the label can be
        /// set on any object that is a FlowItem or derives from it.
        /// </summary>
        private static void SetFlowItemLabel(object target, object value)
        {
            // A null value passes this reference cast and is stored as the label.
            string typedValue = (string)value;
            ((FlowItem)target).Label = typedValue;
        }

        private static object GetFlowItemLabel(object target)
        {
            return ((FlowItem)target).Label;
        }

        private static object CreateFlowJump(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new FlowJump();
        }

        private static object CreateFlowJumpFalse(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new FlowJumpFalse();
        }

        private static object CreateFlowReturn(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new FlowReturn();
        }

        private static object CreateFlowTerminate(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new FlowTerminate();
        }

        private static object CreateRpnCreateValueOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorCreateValue();
        }

        /// <summary>
        /// Expects exactly List&lt;RpnOperatorAccessCoordinates&gt;, the type
        /// CreateAccessCoordinatesList returns; a null value is assigned as null.
        /// </summary>
        private static void SetAccessCoordinatesList(object target, object value)
        {
            List<RpnOperatorAccessCoordinates> typedValue = (List<RpnOperatorAccessCoordinates>)value;
            ((RpnOperatorCreateValue)target).ListOfAccessCoordinates = typedValue;
        }

        private static object GetAccessCoordinatesList(object target)
        {
            return ((RpnOperatorCreateValue)target).ListOfAccessCoordinates;
        }

        private static object CreateAccessCoordinatesList(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new List<RpnOperatorAccessCoordinates>();
        }

        private static object CreateRpnVariableRemoveOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnVariableRemove();
        }

        /// <summary>
        /// The cast is to RpnVariable, not to the class created by CreateRpnVariableRemoveOperator,
        /// so this setter applies to any target that is an RpnVariable.
        /// </summary>
        private static void SetRpnVariableId(object target, object value)
        {
            string typedValue = (string)value;
            ((RpnVariable)target).VariableId = typedValue;
        }

        private static object GetRpnVariableId(object target)
        {
            return ((RpnVariable)target).VariableId;
        }

        private static object CreateRpnClientReferenceOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorClientReference();
        }

        /// <summary>
        /// Writes the Reference of RpnOperatorAccessCoordinatesCrossReference;
        /// RpnValueWriteReference has its own Reference pair further down because each setter casts
        /// its target to one type only.
        /// </summary>
        private static void SetCrossReferenceTarget(object target, object value)
        {
            string typedValue = (string)value;
            ((RpnOperatorAccessCoordinatesCrossReference)target).Reference = typedValue;
        }

        private static object GetCrossReferenceTarget(object target)
        {
            return ((RpnOperatorAccessCoordinatesCrossReference)target).Reference;
        }

        /// <summary>
        /// Casts the target to RpnOperatorAccessCoordinates, so the same setter and getter serve
        /// any target that is that class or derives from it.
        /// </summary>
        private static void SetAccessCoordinates(object target, object value)
        {
            AccessCoordinates typedValue = (AccessCoordinates)value;
            ((RpnOperatorAccessCoordinates)target).AccessCoordinates = typedValue;
        }

        private static object GetAccessCoordinates(object target)
        {
            return ((RpnOperatorAccessCoordinates)target).AccessCoordinates;
        }

        private static void SetIsWriteOperation(object target, object value)
        {
            // Requires a boxed bool; a boxed int such as 1 throws InvalidCastException rather than
            // being read as true.
            bool typedValue = (bool)value;
            ((RpnOperatorAccessCoordinates)target).IsWriteOperation = typedValue;
        }

        private static object GetIsWriteOperation(object target)
        {
            return ((RpnOperatorAccessCoordinates)target).IsWriteOperation;
        }

        private static object CreateRpnDivisionOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorDivision();
        }

        private static object CreateRpnFirmwarePolicarbonateOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorFirmwarePolicarbonate();
        }

        private static object CreateRpnFirmwareRevisionOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorFirmwareRevision();
        }

        private static object CreateRpnFirmwareVersionOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorFirmwareVersion();
        }

        private static object CreateRpnFormatOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorFormat();
        }

        private static void SetFormat(object target, object value)
        {
            // Only a boxed sbyte unboxes here, so the format value lies in -128 through 127 and a
            // boxed byte or int throws InvalidCastException.
            sbyte typedValue = (sbyte)value;
            ((RpnOperatorFormat)target).Format = typedValue;
        }

        private static object GetFormat(object target)
        {
            return ((RpnOperatorFormat)target).Format;
        }

        private static object CreateRpnEwcm900TableOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorEWCM900Table();
        }

        private static void SetTableInfo(object target, object value)
        {
            // The value must be of type EWCM9000Tables; any other type fails the cast before the
            // target is touched.
            EWCM9000Tables typedValue = (EWCM9000Tables)value;
            ((RpnOperatorEWCM900Table)target).TableInfo = typedValue;
        }

        private static object GetTableInfo(object target)
        {
            return ((RpnOperatorEWCM900Table)target).TableInfo;
        }

        private static object CreateRpnInterpolationOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorInterpolation();
        }

        private static void SetInterpolationDefaultValue(object target, object value)
        {
            // A reference of type NumericDataValue, or a type derived from it, is required for the
            // default value.
            NumericDataValue typedValue = (NumericDataValue)value;
            ((RpnOperatorInterpolation)target).DefaultValue = typedValue;
        }

        private static object GetInterpolationDefaultValue(object target)
        {
            return ((RpnOperatorInterpolation)target).DefaultValue;
        }

        private static void SetInterpolationXTable(object target, object value)
        {
            // The X and Y tables are assigned by separate calls, so nothing in these setters
            // relates the length of one array to the other.
            NumericDataValue[] typedValue = (NumericDataValue[])value;
            ((RpnOperatorInterpolation)target).XTable = typedValue;
        }

        private static object GetInterpolationXTable(object target)
        {
            return ((RpnOperatorInterpolation)target).XTable;
        }

        private static void SetInterpolationYTable(object target, object value)
        {
            // As with the X table, the whole array is assigned in one step and a null value is
            // stored as null.
            NumericDataValue[] typedValue = (NumericDataValue[])value;
            ((RpnOperatorInterpolation)target).YTable = typedValue;
        }

        private static object GetInterpolationYTable(object target)
        {
            return ((RpnOperatorInterpolation)target).YTable;
        }

        private static object CreateModbusH03AccessCoordinatesOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorModbusH03AccessCoordinates();
        }

        private static object CreateRpnNegateOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorNegate();
        }

        private static object CreateRpnParameterReferenceOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorParameterReference();
        }

        private static object CreateRpnRecordAccessCoordinatesOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorRecordAccessCoordinates();
        }

        private static object CreateRpnSelfReferenceOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorSelfReference();
        }

        private static object CreateRpnSubtractionOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorSubtraction();
        }

        private static object CreateRpnMultiplicationOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorMultiplication();
        }

        private static object CreateRpnAdditionOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorAddition();
        }

        private static object CreateRpnRawReadAccessCoordinatesOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorRawReadAccessCoordinates();
        }

        private static object CreateRpnRawWriteAccessCoordinatesOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorRawWriteAccessCoordinates();
        }

        private static object CreateRpnWriteReferenceOperator(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnOperatorWriteReference();
        }

        /// <summary>
        /// RpnValueWriteReference is built here; its Reference is set by
        /// SetValueWriteReferenceTarget, and its DataValue can be set through SetRpnValueDataValue
        /// on any target that is an RpnValue.
        /// </summary>
        private static object CreateRpnValueWriteReference(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnValueWriteReference();
        }

        private static void SetValueWriteReferenceTarget(object target, object value)
        {
            // A null value passes this reference cast and is stored as the reference.
            string typedValue = (string)value;
            ((RpnValueWriteReference)target).Reference = typedValue;
        }

        private static object GetValueWriteReferenceTarget(object target)
        {
            return ((RpnValueWriteReference)target).Reference;
        }

        private static void SetRpnValueDataValue(object target, object value)
        {
            // The target is cast to RpnValue, so this setter serves any target that is an RpnValue
            // or derives from it.
            DataValue typedValue = (DataValue)value;
            ((RpnValue)target).DataValue = typedValue;
        }

        private static object GetRpnValueDataValue(object target)
        {
            return ((RpnValue)target).DataValue;
        }

        private static object CreateRpnVariableBufferGet(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }

            return new RpnVariableBufferGet();
        }

        private static void SetBufferGetStartBit(object target, object value)
        {
            // Requires a boxed ushort, so the start bit ranges from 0 to 65535 and a boxed int
            // throws InvalidCastException.
            ushort typedValue = (ushort)value;
            ((RpnVariableBufferGet)target).StartBit = typedValue;
        }
    }
}
