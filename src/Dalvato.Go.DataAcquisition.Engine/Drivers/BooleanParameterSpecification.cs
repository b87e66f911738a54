#pragma warning disable 1591
namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using System.Xml.Serialization;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    /// <summary>
    /// Specifies any parameter who's value is pretty much a «true» or «false» equivalent. This parameter type is usually
    /// seen in detect.ecs as (DIGIN|DIGOUT|LOGIC) annotations.
    /// </summary>
    [Serializable]
    [ArchiveType(0x5209)]
    public class BooleanParameterSpecification : ParameterSpecification
    {
        #region constructors

        public BooleanParameterSpecification() { }
        #endregion

        #region Public methods

        /// <summary>
        /// formatFixer is ignored because a boolean value has no format to adjust.
        /// </summary>
        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            return new BooleanDataValue();
        }

        #endregion

        #region Base class override

        [XmlIgnore]
        public override DataValueType ValueType
        {
            // Excluded from XML because the value is fixed by the type and not stored.
            get { return DataValueType.Boolean; }
        }
        
        #endregion
    }
}
