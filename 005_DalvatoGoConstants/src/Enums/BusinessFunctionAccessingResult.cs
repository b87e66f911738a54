using System;

namespace Dalvato.Go.Constants.Enums
{
    [FlagsAttribute]
    public enum BusinessFunctionAccessingResult
    {
        /// <summary>
        /// Success is 0, so a test with HasFlag(Succeded) is always true. Success is the absence of
        /// every failure bit.
        /// </summary>
        Succeded = 0,
        FailedByConcurrency = 1,
        FailedByPermissions = 2,
        FailedByBusinessFunctionDisabled = 4,
    }
}
