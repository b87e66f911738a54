/*
 * Describes one temporarily stored upload: UploadHandler fills it and UploadHelpers keeps it in
 * session, keyed by its correlation id.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public class FrontendTempFileStoreResult
    {
        #region Properties

        public string FullTempStoredFilePath { get; set; }

        public UploadFileType Type { get; set; }

        public string UploadControlId { get; set; }

        public string UniqueCorrelationId { get; set; }

        #endregion
    }
}
