namespace Dalvato.Utils.ZipManager
{
    /// <summary>
    /// The steps of a compress or uncompress that <see cref="ZipManager"/> reports.
    /// </summary>
    public enum ZipManagerEventType
    {
        Start,
        DirectoryEntry,
        FileEntry,
        End
    }
}
