/*
 * Defines RPN operators that pop operands from the RPN stack and push numeric results. The
 * arithmetic base pops two numeric values, converts both to decimal and lets a subclass compute
 * the result, where null means failure, as for division by zero. Device-image operators push an
 * unsigned value read from workspace.Device. The format operator sets a decimal exponent on the
 * value on top of the stack, and the cross-reference operators only store their configured
 * reference text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    [XmlInclude(typeof(RpnOperatorAddition))]
    [XmlInclude(typeof(RpnOperatorDivision))]
    [XmlInclude(typeof(RpnOperatorSubtraction))]
    [XmlInclude(typeof(RpnOperatorMultiplication))]
    [Serializable]
    [ArchiveType(15234U)]
    public abstract class RpnOperatorArithmetic : RpnOperator
    {
        #region -- Rpn Item --

        /// <summary>
        /// The first pop is the top of the stack, so it becomes the right-hand operand. For
        /// example, pushing 10 then 2 makes division compute 10 / 2 = 5. Both items are popped
        /// before the type check, so a non-numeric operand fails with both consumed.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            var popedValue = stack.PopValue() as NumericDataValue;
            var lastValue = stack.PopValue() as NumericDataValue;
            if (lastValue == null || popedValue == null)
                return false;

            //both operand must be numeric and are get directly.
            //else it is not possible to divide, substract etc..
            var firstOperand = lastValue.GetValue<decimal>();
            var secondOperand = popedValue.GetValue<decimal>();

            // A null result from the subclass fails the operator without pushing anything.
            var resultOperation = ArithmeticOperation(firstOperand, secondOperand);
            if (resultOperation == null)
                return false;

            //return the result of the operation
            var value = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
            value.SetValue(resultOperation.Value);

            var rpnValue = new RpnValue(value);
            stack.Push(rpnValue);

            return true;
        }

        #endregion

        #region -- RpnItem --

        /// <summary>
        /// Arithmetic operators cannot be configured from text; this throws instead of returning
        /// false.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            throw new Exception("Not Allowed");
        }

        #endregion

        #region -- Abstract / Virtual --

        protected abstract decimal? ArithmeticOperation(decimal firstOperand, decimal secondOperand);

        #endregion
    }

    
    [Serializable]
    [ArchiveType(15242U)]
    public class RpnOperatorClientReference : RpnOperatorAccessCoordinatesCrossReference
    {
    }

    [XmlInclude(typeof(RpnOperatorParameterReference))]
    [XmlInclude(typeof(RpnOperatorWriteReference))]
    [XmlInclude(typeof(RpnOperatorSelfReference))]
    [XmlInclude(typeof(RpnOperatorClientReference))]
    [Serializable]
    [ArchiveType(15240U)]
    public abstract class RpnOperatorAccessCoordinatesCrossReference : RpnOperatorAccessCoordinates
    {
        /// <summary>
        /// Archive property id for Reference.
        /// </summary>
        private const uint REFERENCE_PID = 100U;
        #region -- Rpn Item --

        /// <summary>
        /// Stores the whole text as the reference and always succeeds.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            Reference = test;
            return true;
        }

        #endregion

        #region -- Getter / Setter --

        private string _reference = null;
        [ArchiveProperty(REFERENCE_PID)]
        public string Reference
        {
            get { return this._reference; }
            set { this._reference = value; }
        }

        #endregion
    }

    [XmlInclude(typeof(RpnOperatorFirmwarePolicarbonate))]
    [XmlInclude(typeof(RpnOperatorFirmwareRevision))]
    [XmlInclude(typeof(RpnOperatorFirmwareVersion))]
    [XmlInclude(typeof(RpnOperatorModel))]
    [Serializable]
    [ArchiveType(15226U)]
    public abstract class RpnOperatorDeviceWorkspaceImage : RpnOperator
    {
        #region -- RpnItem --

        /// <summary>
        /// A null value from the subclass fails the operator; otherwise the unsigned value is
        /// pushed as a decimal.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            var val = GetUInt32Value(workspace);
            if (val == null)
                return false;

            var item = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
            item.SetValue(Convert.ToDecimal(val));

            var rpnValue = new RpnValue(item);
            stack.Push(rpnValue);
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("Not Allowed");
        }

        #endregion

        #region -- Abstract / Virtual --

        protected abstract uint? GetUInt32Value(EWorkspace workspace);

        #endregion
    }

    [Serializable]
    [ArchiveType(15224U)]
    public class RpnOperatorFirmwarePolicarbonate : RpnOperatorDeviceWorkspaceImage
    {
        #region -- RpnItem --

        protected override uint? GetUInt32Value(EWorkspace workspace)
        {
            return workspace.Device.PolycarbonateNumber;
        }

        #endregion
    }

    [Serializable]
    [ArchiveType(15222U)]
    public class RpnOperatorFirmwareRevision : RpnOperatorDeviceWorkspaceImage
    {
        #region -- Rpn Item --

        protected override uint? GetUInt32Value(EWorkspace workspace)
        {
            return workspace.Device.RevisionNumber;
        }

        #endregion
    }

    [Serializable]
    [ArchiveType(15223U)]
    public class RpnOperatorFirmwareVersion : RpnOperatorDeviceWorkspaceImage
    {
        #region -- Rpn Item --

        protected override uint? GetUInt32Value(EWorkspace workspace)
        {
            return workspace.Device.MaskNumber;
        }

        #endregion
    }

    [Serializable]
    [ArchiveType(15233U)]
    public class RpnOperatorDivision : RpnOperatorArithmetic
    {
        #region -- Rpn Operator Arithmetic --

        /// <summary>
        /// A zero divisor is rejected up front. The catch blocks turn an overflowing quotient into
        /// a failure as well; for example, decimal.MaxValue divided by 0.5 overflows and yields
        /// null.
        /// </summary>
        protected override decimal? ArithmeticOperation(decimal firstOperand, decimal secondOperand)
        {
            //Do not allow division by zero
            if (secondOperand == decimal.Zero)
                return null;

            try
            {
                return decimal.Divide(firstOperand, secondOperand);
            }
            catch (DivideByZeroException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        #endregion
    }

    // RpnOperator in charge of formatting a NumericDataValue
    [Serializable]
    [ArchiveType(15218U)]
    public class RpnOperatorFormat : RpnOperator
    {
        private const uint FORMAT_PID = 100U;
        #region -- RpnItem --
        /// <summary>
        /// Changes the popped value in place and pushes the same object back. A non-numeric top
        /// item fails the operator, and the popped item is not restored.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            if ((stack.PopValue() is NumericDataValue value))
            {
                value.PowerOfTen = Format;
                stack.Push(new RpnValue(value));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Worked example: "FIX(2)" loses the four-character prefix to become "2)", then loses its
        /// last character to become "2", so Format becomes 2. Text that is unparsable or outside
        /// -32..31 returns false and leaves Format unchanged.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            if (!test.StartsWith(RpnConsts.FIX_OPE) || !test.EndsWith(RpnConsts.FIX_CLO))
                return false;

            test = test.Remove(0, RpnConsts.FIX_OPE.Length); //starting index = 0
            test = test.Remove(test.Length - RpnConsts.FIX_CLO.Length, RpnConsts.FIX_CLO.Length);

            var formatVal = Dalvato.Go.Common.Helpers.StringConversions.ToInt32(test);

            if (formatVal == null)
                return false;

            var val = formatVal.Value;
            if (val < -32 || val > 31)
                return false;

            Format = (sbyte)val;
            return true;
        }

        #endregion

        #region -- Getter / Setter --

        /// <summary>
        /// Defaults to 0 until configured or restored from the archive.
        /// </summary>
        private sbyte _format;
        [ArchiveProperty(FORMAT_PID)]
        public sbyte Format
        {
            get { return this._format; }
            set { this._format = value; }
        }

        #endregion
    }
}
