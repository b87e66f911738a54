namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using Dalvato.Go.Constants.Enums;

/// <summary>
/// Core interface for data values - It contains only the merest basic methods
/// needed for a value
/// It embeds details about the type (shortcuts on enums about the underlying types)
/// </summary>
public interface IDataValueCore
{
    /// <summary>
    /// ValueFormatter switches on this kind of value to pick the typed GetValue&lt;T&gt;.
    /// </summary>
    DataValueType DataValueType { get; }
}
}
