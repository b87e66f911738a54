namespace Dalvato.Go.DataAcquisition.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Requests;

    /// <summary>
    /// Reads addresses of a device at once, for a caller that waits for them (a program run
    /// with field access): the read goes to the device's interface as a single request and the
    /// caller waits for its end.
    /// </summary>
    internal class MemoryMapBuilder
    {
        private readonly int _operationId;
        private readonly Device _device;

        public MemoryMapBuilder(int operationId, Device device)
        {
            _operationId = operationId;
            _device = device;
        }

        /// <summary>
        /// The memory map of the addresses; false when the reading failed or didn't end in time.
        /// </summary>
        public bool GetMemoryMap(MemoryAddressCollection addresses, out MemoryMap memoryMap)
        {
            var done = new ManualResetEvent(false);
            MemoryMap result = null;
            bool failed = true;
            var request = new ReadMemoryMapRequest(_device, addresses, new MemoryMap(), PriorityQueueLevel.InstantAction);
            request.ReadingComplete += (sender, e) =>
            {
                result = e.MemoryMap;
                failed = e.HasErrors;
                done.Set();
            };

            _device.AddInstantRequest(request);
            if (!done.WaitOne(SynchronousWait.For(_device, addresses.Count)))
            {
                request.Kill();
                memoryMap = null;
                return false;
            }

            memoryMap = result;
            return !failed;
        }
    }

    /// <summary>
    /// Writes one value of a device at once, for a caller that waits for it (a program's write
    /// condition).
    /// </summary>
    internal class WriteAccessValidator
    {
        private readonly int _operationId;
        private readonly Device _device;

        public WriteAccessValidator(int operationId, Device device)
        {
            _operationId = operationId;
            _device = device;
        }

        /// <summary>
        /// True when the value was written.
        /// </summary>
        public bool Write(AccessCoordinates accessCoordinates, DataValue value)
        {
            var done = new ManualResetEvent(false);
            bool[] failures = null;
            var request = new WriteDataValuesRequest(_device, new List<Pair<AccessCoordinates, DataValue>> { new Pair<AccessCoordinates, DataValue>(accessCoordinates, value) }, PriorityQueueLevel.InstantAction);
            request.WriteComplete += (sender, e) =>
            {
                failures = e.Value;
                done.Set();
            };

            _device.AddInstantRequest(request);
            if (!done.WaitOne(SynchronousWait.For(_device, 2)))
            {
                request.Kill();
                return false;
            }

            return failures != null && failures.Length == 1 && !failures[0];
        }
    }

    /// <summary>
    /// How long a caller waits for accesses of a device: each may take the device's timeout once
    /// per try, plus a second for the engine's turns.
    /// </summary>
    internal static class SynchronousWait
    {
        public static TimeSpan For(Device device, int accesses)
        {
            FieldBusAccessTimings timings = device.FieldBusAccessTimings;
            long perAccess = (long)timings.TimeOut.Duration * (timings.RetryCount + 1) + 100;
            return TimeSpan.FromMilliseconds(Math.Max(1, accesses) * perAccess + 1000);
        }
    }
}
