using Dalvato.Go.Backend.Shared.Dto.Business.Lean;

namespace Dalvato.Go.Backend.Api
{
    /// <summary>
    /// The error codes ResponseMessageComposer puts in its answers: those of LeanErrors, and
    /// not_authenticated appended after them.
    /// </summary>
    public enum LeanErrorCode
    {
        unexpected = LeanErrors.UnexpectedError,
        invalid_data = LeanErrors.InvalidData,
        invalid_parameter = LeanErrors.InvalidParameter,
        not_authenticated = LeanErrors.PasswordExpired + 1
    }
}
