using System;
using System.Globalization;
using System.Linq;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// The text forms FromString reads back.
    /// </summary>
    public static class ToString
    {
        /// <summary>
        /// The values separated by '|', as FromString.Int32Array reads them.
        /// </summary>
        public static readonly Converter<int[], string> Int32Array =
            input => string.Join("|", input.Select(i => i.ToString(CultureInfo.InvariantCulture)));
    }
}
