namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// A file a page uploads to the Web API: the file's name (the form field it is sent under) and
    /// where the page has stored it.
    /// </summary>
    public class FileUploadDto
    {
        public string FileName { get; set; }

        public string FullSourceFilePath { get; set; }
    }
}
