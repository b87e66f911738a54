namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// What moving a device to other coordinates did: the device as it stands after the move.
    /// </summary>
    public class LeanMoveDeviceResult : LeanResult
    {
        public LeanDevice DeviceAfterMove { get; set; }
    }
}
