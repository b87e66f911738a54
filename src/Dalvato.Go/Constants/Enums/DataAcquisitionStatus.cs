/*
 * Data acquisition states; None, zero, means no state is set.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum DataAcquisitionStatus
    {
        None = 0,
        Running = 1,
        NotRunning = 2,
        Errors = 3,
        NotComputable = 4
    }
}
