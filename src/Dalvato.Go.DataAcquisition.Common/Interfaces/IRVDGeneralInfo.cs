/*
 * Timing values for the whole RVD: the blink time and the key-pressed time.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDGeneralInfo
    {
        int BlinkTime { get; }
        int KeyPressedTime { get; }
    }
}
