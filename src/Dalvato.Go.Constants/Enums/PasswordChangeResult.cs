namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration specifying any result after a password chanege attempt
    /// </summary>
    public enum PasswordChangeResult
    {
        /// <summary>
        /// Only 0 is success.
        /// </summary>
        Succeeded = 0,
        WrongPreviousPassword = 1,
        NewPasswordMistyping = 2,
        NewPasswordOldPasswordAreEquals = 3
    }
}
