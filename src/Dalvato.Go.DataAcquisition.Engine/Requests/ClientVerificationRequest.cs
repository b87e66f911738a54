/*
 * Checks a device's read memory map for instrument mismatch and records the result on the owning
 * VerifyIntegrityRequest. The reply is empty, so the verification result reaches callers only
 * through the owner.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public class ClientVerificationRequest : ClientVerificationRequestCore<DeviceOldWay> {
    public ClientVerificationRequest(DeviceOldWay device, VerifyIntegrityRequest owner)
      : base(device, owner) {
    }
    protected override string OperationDescription {
      get {
        return (Conversion.EmbeddedStringTable.ReadString(5015));
      }
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply ManageMemoryMap(MemoryMap memoryMap) {
      // Each call overwrites the owner's flag, so the result of the last verification to finish is
      // the one that remains.
      Owner.ResourceVerificationFailed = ParentDevice.CheckInstrumentMismatch(memoryMap);
      return (new Dalvato.Go.DataAcquisition.Engine.Requests.Replies.EmptyDamReply(this.ParentNetworkInterface));
    }
  }
}
