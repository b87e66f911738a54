namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// The error codes of a Web API "forbidden" answer (ResponseMessageComposer.ForbiddenMessage):
    /// the LeanErrors codes PermissionDenied and PasswordExpired.
    /// </summary>
    public static class ApiNotAllowedReasonType
    {
        public const int FeaturePermission = 16;
        public const int PasswordExpired = 17;
    }
}
