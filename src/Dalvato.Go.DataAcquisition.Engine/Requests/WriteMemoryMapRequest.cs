#region Using Directives

using System.Collections.Generic;

using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

#endregion

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// This request implements the necessary steps to write a sequence of data to a memory zone or zone of the device
    /// </summary>
    public class WriteMemoryMapRequest : MemoryMapActionRequest<Device>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteMemoryMapRequest"/> class.
        /// </summary>
        /// <param name="parentdevice">
        ///   The device that owns this request.
        /// </param>
        /// <param name="addresses">
        /// The set of address that will be written on the device.
        /// </param>
        /// <param name="map">
        /// The memory map that describes the memory to write.
        /// </param>
        /// <param name="priorityLevel">
        ///   The priority level of this request.
        /// </param>
        public WriteMemoryMapRequest(Device parentdevice, MemoryAddressCollection addresses, MemoryMap map, PriorityQueueLevel priorityLevel)
            : base(parentdevice, addresses, map, priorityLevel)
        {
        }

        #endregion



        #region Properties

        /// <summary>
        /// If no communication errors have happened, a memory map that holds the memory data that has been sent.
        /// </summary>
        public MemoryMap SuccessfulMemoryMap
        {
            get { return this.successfulMemoryMap; }
            private set { this.successfulMemoryMap = value; }
        }

        #endregion

        /// <summary>
        /// Event-handler that is invoked when the writing process has finished.
        /// </summary>
        public event System.EventHandler<MemoryMapEventArgs> WritingComplete;

        #region Request derivation

        /// <summary>
        /// This method implements the necessary steps to write the set of memory addresses into a device.
        /// </summary>
        protected override void CustomizedStartProcessing()
        {
            // Only submits the transactions; results are gathered later in
            // MemoryMapActionFinalizer.
            AccessMemoryFromDevice();
        }

        /// <summary>
        /// Extracts the necessary information to be returned to the parent request.
        /// </summary>
        /// <returns>
        /// An EmptyDamReply object as a result of the execution of a writing operation.
        /// </returns>
        protected override DamReply MemoryMapActionFinalizer()
        {
            // Must run before the event is raised, because the event args carry
            // SuccessfulMemoryMap and the hasErrors flag set here.
            this.SuccessfulMemoryMap = GetSuccessfulMemoryMapWritten();
            RaiseWritingCompleteEvent();
            return new EmptyDamReply(ParentNetworkInterface);
        }

        /// <summary>
        /// Customized kill handler, nothing to release.
        /// </summary>
        protected override void CustomizedKill()
        {
        }

        /// <summary>
        /// Operation description used to populate the message log outcome items.
        /// </summary>
        protected override string OperationDescription
        {
            get { return Conversion.EmbeddedStringTable.ReadString(5116); }
        }

        #endregion

        #region Private interface

        /// <summary>
        /// This method implements the sequence of steps needed to write each memory address object into the device
        /// </summary>
        private void AccessMemoryFromDevice()
        {
            // Build the sequence of field accesses we must do to write the memory zone we are interested in.
            var accesses = new List<FieldAccessToMemoryMap>();

            // Generate the commands from the memory map (To write the Memory map we are interested in!)
            NetworkCoordinates coordinates = ParentDevice.NetworkCoordinates;

            // Try to code packed memory blocks whenever allowed
            MemoryAddressList packedAddresses = MemoryAddresses.GetPackedAddresses(OperationType.Writing, ParentDevice.RxBufferSize, ParentDevice.TxBufferSize, true);
            // Packing follows the device's receive and transmit buffer sizes, so one command may
            // cover several requested addresses; i + 1 and Count give the "block n of total"
            // position shown in the log message.
            for (int i = 0; i < packedAddresses.Count; i++)
            {
                string message = OperationDescription;
                message += string.Format(Conversion.EmbeddedStringTable.ReadString(4878), coordinates.TargetAddress, i + 1, packedAddresses.Count);

                // Get the data to be written
                byte[] data = MemoryMap.GetMemory(packedAddresses[i]);

                // Check if data is not null
                if (data == null)
                {
                    // A block with no data in the map is logged and skipped without adding an
                    // access, so it is never sent and never appears in the result map.
                    EngineLog.AddMessage(EngineLogClass.Error, new[] { Conversion.EmbeddedStringTable.ReadString(5173) });
                    continue;
                }

                var command = packedAddresses[i].GetWritingCommand(coordinates);

                // Create the field access to execute the transaction, note that things will go on in the NetInterface.
                var fb = ParentNetworkInterface.SubmitTransaction(command, data, PriorityLevel, ParentDevice, message);

                // And create the field access container that has to be supplied to this request. We also hold
                // the access here too for latter facilities.
                var mmAccess = new FieldAccessToMemoryMap(packedAddresses[i], command, fb);
                // Kept in the same order as the accesses list, one entry per submitted
                // transaction.
                _listOfFieldBusAccesses.Add(fb);
                accesses.Add(mmAccess);
            }

            // Store the packed accesses collection for future use
            FieldAccessToMemoryMapCollection = accesses;
        }

        private MemoryMap GetSuccessfulMemoryMapWritten()
        {
            var wellWritenMap = new MemoryMap();

            // We assume that all memory write operations were done successfully, if not, this flag will be invalidated.
            bool success = true;

            // Now, loop on the memory pool that holds the operation to see which addresses have been written successfully and which have not.
            foreach (var access in FieldAccessToMemoryMapCollection)
            {
                // Evaluate if the memory could not be written correctly
                if (!EvaluateSuccessfulMemoryWrite(access))
                {
                    // The loop goes on instead of stopping, so every accepted block is still
                    // copied into the result map and callers can see which values got through.
                    success = false;
                    continue;
                }

                // Extract the memory of the access
                var memory = MemoryMap.GetMemory(access.MemoryAddress);

                // Set the data in a new memory map
                wellWritenMap.SetMemory(access.MemoryAddress, memory);
            }

            // Set the error flag for the memory map.
            this.successfulMemoryMap = wellWritenMap;
            // A single rejected or unanswered block marks the whole write as failed, even when
            // other blocks were accepted.
            this.hasErrors = !success;
            return wellWritenMap;
        }

        private void RaiseWritingCompleteEvent()
        {
            if (WritingComplete != null)
                WritingComplete(this, new MemoryMapEventArgs(SuccessfulMemoryMap, this.hasErrors));
        }

        private static bool EvaluateSuccessfulMemoryWrite(FieldAccessToMemoryMap mp)
        {
            // If not received any answer, the operation is considered unsuccessful.
            var status = mp.FieldBusAccess.Status;
            // A block with no reply at all counts as not written.
            if (!status.DidReceiveSomething())
                return false;

            // Extract the data from the field access
            var data = mp.ExtractDataFromFieldBusAccess();

            // Something wrong in communication
            if (data == null)
                return false;

            // If not 1 byte must have been received, it is not valid
            if (data.Length != 1)
                return false;

            // If the caller writes a 0 to its memory, means that the communication was successfull, but the device just rejected the data.
            return data[0] != 0;
        }

        #endregion

        private MemoryMap successfulMemoryMap;
        private bool hasErrors;
    }
}
