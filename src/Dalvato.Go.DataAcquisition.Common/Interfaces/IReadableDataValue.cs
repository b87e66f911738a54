/*
 * Read side of a data value: typed or untyped value access, a timestamp, a ValueStatus, and
 * equality with other readable values.
 */
using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IReadableDataValue : IDataValueCore, IEquatable<IReadableDataValue>
    {
        T GetValue<T>();

        object GetValue();

        DateTime TimeStamp { get; }

        ValueStatus ValueStatus { get; }
    }
}
