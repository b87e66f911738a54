using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration for any possibile result of authentication procedure in Televis software
    /// </summary>
    [FlagsAttribute]
    public enum AuthenticationResults
    {
        /// <summary>
        /// Flags are powers of two so that results can be combined. Undefined is 0 and so is never
        /// a set bit.
        /// </summary>
        Undefined = 0,
        Succeded = 1,
        WrongUsername = 2,
        WrongPassword = 4,
        DisabledUser = 8,
        NoSessionAvailable = 16,
        Error = 32,
        AlreadyLoggedIn = 64,
        LoginTemporaryDisabled = 128,
        IpAddressMismatch = 256,

        // Names the callers use for the results above.
        Success = Succeded,
        Passed = Succeded,
        AlreadyLoggedOn = AlreadyLoggedIn,
        UserIsAlreadyLoggedIn = AlreadyLoggedIn,
        TooManyUsers = AlreadyLoggedIn,
        AccessDenied = Error,
        MiscError = Error,
        InternalError = Error,
    }
}
