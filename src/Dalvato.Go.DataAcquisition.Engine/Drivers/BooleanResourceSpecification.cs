#pragma warning disable 1591
namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    /// <summary>
    /// Specifies a forgable or static constant value belonging to a 
    /// Boolean domain type. This exists solely to determine on what 
    /// type of value a BooleanResourceSpecification is assigned on, usually, 
    /// via eliPlusUI.
    /// </summary>
    [Serializable]
    [ArchiveType(0x55F1)]
    public class BooleanResourceSpecification : ResourceSpecification
    {
        #region constructors

        /// <summary>
        /// Initialize an instance of Boolean Resource Specification as it isn't compiled.
        /// </summary>
        public BooleanResourceSpecification() : this(false) { }

        /// <summary>
        /// Intiializes an instance of Boolean Resource Specification as it is which its content.
        /// </summary>
        /// <param name="isForged"></param>
        public BooleanResourceSpecification(bool isForged) : base(isForged) { }

        #endregion

        #region inheritance overrides

        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            return new BooleanDataValue();
        }

        /// <summary>
        /// Converts the given value to one which best represents its type, as implied by the ValueType property.
        /// </summary>
        /// <param name="value">The data value to convert to a type matching the ValueType property.</param>
        /// <returns>Returns the converted value, matching its domain.</returns>
        protected override DataValue ValueConditionCast(DataValue value)
        {
            // A value with no boolean reading gives null and not a false value, so callers must
            // handle a null result.
            bool? stateToAssert = value.AsBoolean;

            if(stateToAssert == null)
                return null;

            BooleanDataValue returnValue = new BooleanDataValue();

            // The value is rebuilt from the true or false byte form and not copied from the
            // input's raw bytes.
            if (stateToAssert.Value)
                returnValue.SetTrueBytes();
            else
                returnValue.SetFalseBytes();

            return returnValue;
        }
        
        #endregion
    }
}
