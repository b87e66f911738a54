using System;
using Dalvato.Go.Business.Data;

namespace Dalvato.Go.Business.Data.Historical;

/// <summary>
/// A historical resource value with a timestamp.
/// </summary>
public class HistoricalResourceValueTimed : HistoricalResourceValue
{
    /// <summary>
    /// The timestamp of the value.
    /// </summary>
    public DateTime Timestamp { get; set; }
}
