using System;

namespace Dalvato.Go.Constants.Enums
{
    public enum TypeCodeIndexType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        None = 0,
        String = 1,
        Number = 2,
        StringCode = 3,
        StringResource = 4
    }
}
