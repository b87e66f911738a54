namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;

/// <summary>
/// A device component that represents an sensor on the device.
/// </summary>
/// <remarks>
/// The name "resource" originates from standard Miconet devices which used the concept of resources to communicate with the device.
/// </remarks>
public interface IDaResource : ITranslatable
{
    /// <summary>
    /// The length of the value of this resource as transmitted (and received) by the instrument in native modbus modus.
    /// </summary>
    int BinaryRepresentationLength { get; }

    ResourceCategory Category { get; }

    /// <summary>
    /// The position of the decimal point of the value of this resource as represented on the instrument.
    /// </summary>
    sbyte? DecimalPosition { get; }

    uint Index { get; }

    /// <summary>
    /// IsEnabled is the only writable member, as on IDaDevice.
    /// </summary>
    bool IsEnabled { get; set; }

    /// <summary>
    /// If this resource represents an unsigned integer, this can be false. Otherwise this will be always true.
    /// Resources of other value types always have this property to true. 
    /// </summary>
    bool? IsSigned { get; }

    string Label { get; }

    string MeasurementUnit { get; }

    ResourceCoordinates ResourceCoordinates { get; }

    Dalvato.Go.Constants.Enums.Legacy.ResourceType ResourceType { get; }

    IDictionary<IReadableDataValue, TranslatableDescription> ValueLookup { get; }

    /// <summary>
    /// Selects the accessor ValueFormatter uses: BOOLEAN as bool, INTEGER as decimal, STRING as
    /// string, DATETIME as DateTime. Any other type formats as "ERROR!".
    /// </summary>
    DataValueType ValueType { get; }
}
}
