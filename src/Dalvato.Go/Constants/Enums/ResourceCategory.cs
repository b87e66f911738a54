/*
 * Resource category flags; All is 15, the four bits Fan through Door combined.
 */
using System;

namespace Dalvato.Go.Constants.Enums
{
    [Flags]
    public enum ResourceCategory
    {
        None = 0,
        Fan = 1,
        Defrost = 2,
        Compressor = 4,
        Door = 8,
        All = 15
    }
}
