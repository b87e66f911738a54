/*
 * An RVD background element: an image drawn at an offset.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDBackground : IRVDElement
    {
        string BackgroundImage { get; }
        int XOffset { get; }
        int YOffset { get; }
    }
}
