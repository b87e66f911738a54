/*
 * Lists fifteen upload progress and outcome states numbered implicitly from 0, so None is 0 and
 * SuccessRebootToFinish is 14; inserting a member shifts every later value.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Enums
{
    public enum PackageUploadStatus
    {
        None,
        VerifyingPackageSignature,
        InvalidPackageSignature,
        ExtractingPackage,
        ExtractionFailedProcessDidNotStart,
        ExtractionTimeoutExpired,
        ExtractionTerminatedWithError,
        ValidatingContent,
        ContentValidationFailed,
        VerifyingContentSignatures,
        InvalidContentSignature,
        UnknownError,
        Aborted,
        Success,
        SuccessRebootToFinish
    }
}
