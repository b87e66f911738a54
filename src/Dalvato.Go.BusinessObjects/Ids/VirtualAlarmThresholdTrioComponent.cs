/*
 * Names the three parts of a threshold trio: base, low and high.
 */
namespace Dalvato.Go.BusinessObjects.Ids
{
    public enum VirtualAlarmThresholdTrioComponent
    {
        Base,
        Low,
        High
    }
}
