/*
 * Outcomes of writing a parameter; codes 0 to 8 are explicit, and Orange onward implicitly take 9
 * to 15.
 */
namespace Dalvato.Go.Business.Parameters
{
    public enum ParameterWritingResult
    {
        None = 0,
        Successful = 1,
        Error = 2,
        IsReadOnly = 3,
        OutOfLimits = 4,
        SyntaxError = 5,
        DuplicateLabel = 6,
        NotSupported = 7,
        VerificationError = 8,
        /// <summary>
        /// Implicitly 9, so adding a member above this shifts every later value.
        /// </summary>
        Orange,
        Red,
        Rejected,
        OKBeforeWrite,
        TimeoutResult,
        ThresholdMessage,
        OKReadOnlyParameter
    }
}
