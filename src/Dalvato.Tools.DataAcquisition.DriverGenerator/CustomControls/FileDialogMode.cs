/*
 * Three modes: load a file, save a file, browse for a folder.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CustomControls
{
    public enum FileDialogMode
    {
        FileLoad,
        FileSave,
        FolderBrowser
    };
}
