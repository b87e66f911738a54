using Newtonsoft.Json.Converters;

namespace Dalvato.Go.Backend.Shared.Serialization
{
    /// <summary>
    /// Writes and reads a date as whole seconds since 1970-01-01 UTC (null stays null): the Unix
    /// time converter Json.NET serves.
    /// </summary>
    public class SecondsEpochConverter : UnixDateTimeConverter
    {
    }
}
