using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Reads the addresses a subclass provides from the device's driver, packed into as few field
    /// bus accesses as the device's buffers allow, and hands the filled memory map to the
    /// subclass once every access has ended.
    /// </summary>
    public abstract class MultiAddressRequest<T> : DeviceRequest<T> where T : Device
    {
        private readonly PriorityQueueLevel _priorityLevel;
        private List<FieldAccessToMemoryMap> _accesses = new List<FieldAccessToMemoryMap>();

        protected MultiAddressRequest(T device, PriorityQueueLevel priorityLevel)
            : base(device)
        {
            _priorityLevel = priorityLevel;
        }

        /// <summary>
        /// True when at least one access of the last reading failed.
        /// </summary>
        protected bool ReadingFailed { get; private set; }

        protected virtual string OperationDescription => GetType().Name;

        protected abstract MemoryAddressCollection ProvideAddresses(Driver driver);

        protected abstract DamReply MultiAddressRequestFinalizer(MemoryMap map);

        protected override void CustomizedStartProcessing()
        {
            var accesses = new List<FieldAccessToMemoryMap>();
            MemoryAddressCollection addresses = ProvideAddresses(ParentDevice.Driver);
            if (addresses != null)
            {
                bool readingContiguousOnly;
                try
                {
                    readingContiguousOnly = ParentDevice.Driver?.Anagraphics?.ConfigurationCore?.ReadingContiguousOnly ?? false;
                }
                catch (Exception)
                {
                    readingContiguousOnly = false;
                }

                NetworkCoordinates networkCoordinates = ParentDevice.NetworkCoordinates;
                MemoryAddressList packed = addresses.GetPackedAddresses(OperationType.Reading, ParentDevice.RxBufferSize, ParentDevice.TxBufferSize, readingContiguousOnly);
                for (int i = 0; i < packed.Count; i++)
                {
                    string description = OperationDescription + string.Format(Conversion.EmbeddedStringTable.ReadString(4878), networkCoordinates.TargetAddress, (i + 1), packed.Count);
                    CommandCodec codec = packed[i].GetReadingCommand(networkCoordinates);
                    FieldBusAccess access = ParentNetworkInterface.EnqueueFieldBusAccess(codec, null, _priorityLevel, ParentDevice, description);
                    _listOfFieldBusAccesses.Add(access);
                    accesses.Add(new FieldAccessToMemoryMap(packed[i], codec, access));
                }
            }

            _accesses = accesses;
        }

        protected override DamReply FinalizeAndGetReply()
        {
            if (ActionSequence() != DamRequestStatus.AllReplyReceived)
            {
                return null;
            }

            MemoryMap map = new MemoryMap();
            bool ok = true;
            foreach (FieldAccessToMemoryMap access in _accesses)
            {
                ok &= access.SetMemoryMap(map);
            }

            ReadingFailed = !ok;
            return MultiAddressRequestFinalizer(map);
        }
    }
}
