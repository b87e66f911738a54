/*
 * The runtime on and blinking state of one graphic item, matched to it by Id.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDGraphicItemStatus
    {
        int Id { get; }
        bool IsOn { get; }
        bool IsBlinking { get; }
    }
}
