/*
 * An RVD graphic item with one image for on and one for blinking.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDGraphicItem : IRVDElement
    {
        string OnImage { get; }
        string BlinkImage { get; }
    }
}
