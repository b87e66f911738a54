using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Describes one command argument: its type, its limits and an empty value to start from.
    /// </summary>
    public interface ISingleCommandArgument : ITranslatable
    {
        /// <summary>
        /// Returns the internally stored empty data value.
        /// </summary>
        IWritableDataValue EmptyValue { get; }

        /// <summary>
        /// Returns the internally stored high limit data value.
        /// </summary>
        IReadableDataValue HighLimit { get; }

        /// <summary>
        /// Returns the defining string for this argument.
        /// </summary>
        String Id { get; }

        /// <summary>
        /// Returns the internally stored low limit data value.
        /// </summary>
        IReadableDataValue LowLimit { get; }

        /// <summary>
        /// Returns the defined data value type for this argument.
        /// </summary>
        DataValueType ValueType { get; }
    }
}
