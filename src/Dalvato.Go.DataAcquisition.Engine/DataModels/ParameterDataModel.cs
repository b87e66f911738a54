/*
 * Models one device parameter built from a ParameterSpecification. The constructor keeps the
 * specification, which serves both the base class through SpecificationCore and the ValueType
 * shortcut, and copies a numeric template's power of ten into DecimalPosition. Alarm limits,
 * default value, properties and GUI lists are plain properties that only code within the assembly
 * can set.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class ParameterDataModel : BasicDataModel, IDaParameter, ITranslatable
    {
        #region Supplementary properties definitions

        // Alarm related properties
        public String HigherLimitReferenceLabel { get; internal set; }
        public IReadableDataValue HigherLimit { get; internal set; }
        public String LowerLimitReferenceLabel { get; internal set; }
        public IReadableDataValue LowerLimit { get; internal set; }

        // Value properties
        public IReadableDataValue DefaultValue { get; internal set; }

        // GUI related properties

        public List<string> MeasurementUnitPreview { get; internal set; }
        public List<string> ParameterGroups { get; internal set; }

        #endregion Supplementary properties definitions

        #region Convenience shortcuts definitions

        internal ParameterSpecification Specification
        {
            get { return _parentParameterSpecification; }
            private set { _parentParameterSpecification = value; }
        }

        #endregion Convenience shortcuts definitions

        #region IDaParameter implementation

        /// <summary>
        /// Explicit interface member, so it is reachable only through IDaParameter; it returns a
        /// new empty value from the base CreateDataValue.
        /// </summary>
        IDataValue IDaParameter.GetEmptyDataValue()
        {
            return CreateDataValue();
        }

        public DataValueType ValueType
        {
            // Needs a specification: if the constructor was given null, this throws
            // NullReferenceException.
            get { return Specification.ValueType; }
        }

        public ParameterProperties Properties { get; internal set; }

        #endregion IDaParameter implementation

        protected override SpecificationCore SpecificationCore
        {
            get { return Specification; }
        }

        private ParameterSpecification _parentParameterSpecification;

        public ParameterDataModel(Device parentDevice, ParameterSpecification parentParameterSpecification)
            :
            base(parentDevice, parentParameterSpecification)
        {
            // The base constructor has already run by this point, so this field was still null
            // while it ran.
            this.Specification = parentParameterSpecification;

            MeasurementUnit = null;

            // Only numeric specifications set DecimalPosition. For any other empty value the as
            // cast yields null and the base class's value stays; for example, a template with
            // PowerOfTen -2 gives DecimalPosition -2.
            NumericDataValue templateDataValue = parentParameterSpecification.GetEmptyDataValue() as NumericDataValue;
            if (templateDataValue != null)
            {
                DecimalPosition = templateDataValue.PowerOfTen;
            }
        }
    }
}
