/*
 * Describes one device parameter: its label, groups, measurement unit, limits, default value,
 * value type and binary encoding details. GetEmptyDataValue yields a value of the parameter's type
 * that can be filled before writing. ValueLookup maps raw values to translatable descriptions and
 * has the same type that ValueFormatter.ToText accepts.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System.Collections.Generic;

using BusinessObjects;
using Dalvato.Go.Constants.Enums;

public interface IDaParameter : ITranslatable
{
    /// <summary>
    /// Embeds the parameter index in the whole thing
    /// </summary>
    uint Id { get; }

    string Label { get; }

    List<string> ParameterGroups { get; }

    List<string> MeasurementUnitPreview { get; }

    string MeasurementUnit { get; }

    string HigherLimitReferenceLabel { get; }

    IReadableDataValue HigherLimit { get; }

    string LowerLimitReferenceLabel { get; }

    IReadableDataValue LowerLimit { get; }

    IReadableDataValue DefaultValue { get; }

    DataValueType ValueType { get; }

    ParameterProperties Properties { get; }

    IDataValue GetEmptyDataValue();

    IDictionary<IReadableDataValue, TranslatableDescription> ValueLookup { get; }

    int BinaryRepresentationLength { get; }

    sbyte? DecimalPosition { get; }

    bool? IsSigned { get; }
}
}
