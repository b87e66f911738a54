/*
 * Login outcomes as bit flags, each a distinct power of two, so results can combine; Undefined is
 * zero.
 */
using System;

namespace Dalvato.Go.Constants.Enums
{
    [Flags]
    public enum AuthenticationResults
    {
        Undefined = 0,
        Succeded = 1,
        WrongUsername = 2,
        WrongPassword = 4,
        DisabledUser = 8,
        NoSessionAvailable = 16,
        Error = 32,
        AlreadyLoggedIn = 64,
        LoginTemporaryDisabled = 128
    }
}
