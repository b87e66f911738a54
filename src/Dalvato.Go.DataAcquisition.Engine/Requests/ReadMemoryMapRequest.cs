/*
 * Reads a set of memory addresses from one device into a memory map and raises ReadingComplete
 * when the read is finished. When processing starts, the addresses are packed into bus-sized read
 * commands, honouring the driver's contiguous-only setting when one is available. Each packed
 * command is queued on the network interface and paired with the part of the address list it
 * covers. The finalizer then writes every pairing's result into the map, records whether any of
 * them failed, and raises the event with the map and that failure flag. It returns an empty reply.
 */
using System;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using System.Collections.Generic;
namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public class ReadMemoryMapRequest : MemoryMapActionRequest<Device> {
    /// <summary>
    /// Backing delegate for ReadingComplete. The custom add and remove accessors update it with a
    /// compare-and-swap loop, so concurrent subscribers are not lost.
    /// </summary>
    private System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> _readingComplete;
    private bool _readingFailed;
    private Device _device;
    public ReadMemoryMapRequest(Device device, Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressCollection addresses, Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMap map, Dalvato.Go.DataAcquisition.Common.PriorityQueueLevel priorityLevel)
      : base(device, addresses, map, priorityLevel) {
      _device = device;
    }

    public event System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> ReadingComplete {
      add {
        System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> observed = _readingComplete;
        System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> old;
        do {
          old = observed;
          System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> updated = (System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs>) System.Delegate.Combine(old, value);
          // The swap succeeds only if the field still holds the value read before. If another
          // thread changed it in the meantime, the loop retries using the newer value.
          observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs>>(ref this._readingComplete, updated, old);
        }
        while ((object) observed != (object) old);
      }
      remove {
        System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> observed = _readingComplete;
        System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> old;
        do {
          old = observed;
          System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs> updated = (System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs>) System.Delegate.Remove(old, value);
          observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.MemoryMapEventArgs>>(ref this._readingComplete, updated, old);
        }
        while ((object) observed != (object) old);
      }
    }
    /// <summary>
    /// Customized start processing.
    /// </summary>
    protected override void CustomizedStartProcessing() {
      try {
        Device device = ((_device));
        bool readingContiguousOnly;
        // Any null along the driver, anagraphics or configuration chain gives null, and
        // GetValueOrDefault then turns that into false, meaning non-contiguous packing.
        bool? fa = ((device == null) ? ((bool?) null) : device.Driver?.Anagraphics?.ConfigurationCore?.ReadingContiguousOnly);
        readingContiguousOnly = fa.GetValueOrDefault();
        PrepareReadingAccesses(readingContiguousOnly);
      }
      catch (Exception) {
        // If reading the setting throws, packing falls back to non-contiguous.
        PrepareReadingAccesses(false);
      }
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply MemoryMapActionFinalizer() {
      UpdateMemoryMap();
      RaiseReadingComplete();
      return (new Dalvato.Go.DataAcquisition.Engine.Requests.Replies.EmptyDamReply(this.ParentNetworkInterface));
    }

    protected override string OperationDescription {
      get {
        return (Conversion.EmbeddedStringTable.ReadString(4841));
      }
    }
    protected override void CustomizedKill() {
    }
    private void PrepareReadingAccesses(bool readingContiguousOnly) {
      List<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.FieldAccessToMemoryMap> list = new List<Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.FieldAccessToMemoryMap>();

      // Process the memory address collections
      Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.NetworkCoordinates networkCoordinates = ParentDevice.NetworkCoordinates;
      // Addresses are packed into lists sized by the device's receive and transmit buffer sizes.
      // The count of lists is the number of bus accesses this request will make.
      Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressList memoryAddressLists = MemoryAddresses.GetPackedAddresses(Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.OperationType.Reading, ParentDevice.RxBufferSize, ParentDevice.TxBufferSize, readingContiguousOnly);

      for (int i = 0; i < memoryAddressLists.Count; i++) {
        string description = OperationDescription;
        // The format receives the target address, a 1-based index and the total count. For
        // example, the second of three packets passes 2 and 3.
        description += string.Format(Conversion.EmbeddedStringTable.ReadString(4878), networkCoordinates.TargetAddress, (i + 1), memoryAddressLists.Count);
        Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CommandCodec commandCodec = memoryAddressLists[i].GetReadingCommand(networkCoordinates);
        Dalvato.Go.DataAcquisition.Engine.FieldBusManagement.FieldBusAccess packedReadingFieldBusAccess = ParentNetworkInterface.EnqueueFieldBusAccess(commandCodec, null, PriorityLevel, ParentDevice, description);
        Dalvato.Go.DataAcquisition.Engine.Requests.Helpers.FieldAccessToMemoryMap FieldAccessToMemoryMap = new FieldAccessToMemoryMap(memoryAddressLists[i], commandCodec, packedReadingFieldBusAccess);
        // The access is added to the inherited access list as well as paired with its address
        // list. The pairing is what the finalizer later uses to fill the map.
        _listOfFieldBusAccesses.Add(packedReadingFieldBusAccess);
        list.Add(FieldAccessToMemoryMap);
      }
      // The collection is replaced as a whole rather than appended to.
      FieldAccessToMemoryMapCollection = list;
    }
    private void UpdateMemoryMap() {
      if (MemoryMap == null) {
        // A map is created only when none was supplied, so a caller-provided map is filled in
        // place.
        MemoryMap = new MemoryMap();
      }
      MemoryMap map = MemoryMap;
      bool ok = true;

      // An empty memory map is a valid memory map
      foreach (FieldAccessToMemoryMap fieldAccessToMemoryMap in FieldAccessToMemoryMapCollection) {
        // The &= operator does not short-circuit, so every access still writes into the map after
        // a failure. An empty collection leaves ok true. Example: with three accesses where the
        // second fails, all three are applied and _readingFailed becomes true.
        ok &= fieldAccessToMemoryMap.SetMemoryMap(map);
      }
      _readingFailed = !ok;
    }

    private void RaiseReadingComplete() {
      if (_readingComplete != null) {
        // This runs after UpdateMemoryMap, so subscribers receive the filled map and the failure
        // flag for this read.
        _readingComplete(this, new MemoryMapEventArgs(MemoryMap, _readingFailed));
      }
    }
  }
}
