#region Using Directives

using System.Collections.Generic;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

using EventArgs = Dalvato.Go.Common.DataTypes.EventArgs<bool[]>;

#endregion

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    ///   This request implements the necessary steps to write a list of DataValue.
    /// </summary>
    /// <seealso cref="ReadDataValuesRequest"/>
    public class WriteDataValuesRequest : DeviceRequest<Device>
    {
        #region Interface public methods

        /// <summary>
        ///   Event that is raised when the request has finished writing all values, the method in charge of handling this event
        ///   has to access the <see cref="WriteDataValuesRequest.WriteResults"/> property to get the results.
        /// </summary>
        ///
        /// <seealso cref="WriteDataValuesRequest.WriteResults"/>
        public event System.EventHandler<EventArgs> WriteComplete;

        /// <summary>
        ///   Initializes a new instance of the <see cref="WriteDataValuesRequest"/> class.
        /// </summary>
        ///
        /// <param name="parentDevice">
        ///   The device that owns this request.
        /// </param>
        /// <param name="dataPairs">
        ///   The list of pairs (address, data) to be written.
        ///</param>
        /// <param name="priorityLevel">
        ///   The priority level of this request.
        /// </param>
        public WriteDataValuesRequest(Device parentDevice, List<Pair<AccessCoordinates, DataValue>> dataPairs, PriorityQueueLevel priorityLevel)
            : base(parentDevice)
        {
            this.dataPairs = dataPairs;
            this.priorityLevel = priorityLevel;
            this.readFinished = false;
            this.writefinished = false;
        }

        #endregion

        #region Request derivation

        /// <summary>
        ///   Customized initializer, called at <see cref="DamRequest.StartProcessing()"/> time.
        /// </summary>
        protected override void CustomizedStartProcessing()
        {
            PerformReadPhase();
        }

        /// <summary>
        ///   This method verifies whether both the read and the write phases have finished.
        /// </summary>
        /// <returns>
        ///   An EmptyDamReply object if no response about the execution of the operation has been returned from the device. Null
        ///   instead.
        /// </returns>
        protected override DamReply FinalizeAndGetReply()
        {
            // Both phases must finish before a reply exists; returning null keeps the request
            // pending, so a read failure must still set writefinished or the request never
            // completes.
            if (!this.readFinished || !this.writefinished)
                return null;

            // Subscribers read writeResults from the event args, so it must be filled before this
            // point, either by PropagateWriteFailures or by HandleWritingResults.
            RaiseWriteComplete();
            return new EmptyDamReply(ParentNetworkInterface);
        }

        #endregion

        /// <summary>
        /// With true, values whose coordinates allow skipping readback are left out, so only areas
        /// that need merging are read; with false, every value's addresses are included for the
        /// write.
        /// </summary>
        private MemoryAddressCollection GetAddressesToReadOrVerify(bool useVerifiabilityCondition)
        {
            var addresses = new MemoryAddressCollection();
            foreach (var pair in this.dataPairs)
            {
                if (useVerifiabilityCondition)
                {
                    // Check if we can skip readback for this value
                    if (pair.FirstItem.CanISkipReadback)
                        continue;
                }

                pair.FirstItem.AddAddresses(addresses);
            }
            return addresses;
        }

        private void PerformReadPhase()
        {
            var map = new MemoryMap();
            var addressesToRead = GetAddressesToReadOrVerify(true);

            // When nothing needs reading, the write phase starts right away on an empty map, and
            // BurnValue fills it with the new bytes.
            if (addressesToRead.Count > 0)
            {
                this.readRequest = new ReadMemoryMapRequest(ParentDevice, addressesToRead, map, this.priorityLevel);
                this.readRequest.ReadingComplete += OnReadRequestReadingComplete;
                ParentNetworkInterface.SendDamRequest(this.readRequest);
            }
            else
            {
                this.readFinished = true;
                PerformWritePhase(map);
            }
        }

        private void OnReadRequestReadingComplete(object sender, MemoryMapEventArgs e)
        {
            // Set before the error check so that, on a read failure, both flags end up true and
            // FinalizeAndGetReply can complete.
            this.readFinished = true;
            if (e.HasErrors)
            {
                PropagateWriteFailures();
                return;
            }

            PerformWritePhase(e.MemoryMap);
        }

        private void PropagateWriteFailures()
        {
            // The array is sized to dataPairs, so index i reports on dataPairs[i]; true means
            // failed, so every value is marked failed.
            this.writeResults = new bool[this.dataPairs.Count];

            // If something has happened during read step, the failure must be propagated too for each data
            for (int i = 0; i < this.writeResults.Length; i++)
            {
                this.writeResults[i] = true;
            }

            this.writefinished = true;
        }

        private void PerformWritePhase(MemoryMap readMap)
        {
            // First, evaluation phase
            if (!EvaluateWriteability(readMap))
            {
                // There has been operations errors or at least one component has written its value 0
                // so the write phase is not convenient.
                PropagateWriteFailures();
                return;
            }

            // Next, write phase
            var addressesToWrite = GetAddressesToReadOrVerify(false);
            // The same map that BurnValue merged the new bytes into is sent, so the written blocks
            // keep the neighbouring bytes that were read back.
            this.writeRequest = new WriteMemoryMapRequest(ParentDevice, addressesToWrite, readMap, priorityLevel);
            this.writeRequest.WritingComplete += OnWriteRequestWritingComplete;
            ParentNetworkInterface.SendDamRequest(this.writeRequest);
        }

        private void OnWriteRequestWritingComplete(object sender, MemoryMapEventArgs e)
        {
            this.writeResults = HandleWritingResults(e);
            this.writefinished = true;
        }

        /// <summary>
        /// A value counts as failed only when ExtractValue finds none of its bytes in the map of
        /// accepted blocks; with no errors, all entries stay false.
        /// </summary>
        private bool[] HandleWritingResults(MemoryMapEventArgs e)
        {
            // Check for errors, including those related with the operation (as type incompatibility)
            var results = new bool[this.dataPairs.Count];
            if (e.HasErrors)
            {
                for (int i = 0; i < this.dataPairs.Count; i++)
                {
                    var extractedValue = this.dataPairs[i].FirstItem.ExtractValue(e.MemoryMap);
                    if (extractedValue == null)
                        results[i] = true;
                }
            }

            return results;
        }

        /// <summary>
        /// Every value is burned into readMap before anything is sent; the first value that cannot
        /// be placed stops the loop, leaving later values unburned, and the whole write is
        /// abandoned.
        /// </summary>
        private bool EvaluateWriteability(MemoryMap readMap)
        {
            // Check for zeroes in the new values to be written
            foreach (var pair in this.dataPairs)
            {
                var accessCoordinates = pair.FirstItem;
                var data = pair.SecondItem.RawBytes;
                bool valueCanBeWritten = accessCoordinates.BurnValue(readMap, data);

                // Only one zero can make all write phase fail
                if (!valueCanBeWritten)
                    return false;
            }

            return true;
        }

        private void RaiseWriteComplete()
        {
            if (WriteComplete != null)
                WriteComplete(this, new EventArgs(this.writeResults));
        }

        private ReadMemoryMapRequest readRequest;
        private bool readFinished;
        private WriteMemoryMapRequest writeRequest;
        private bool writefinished;
        private PriorityQueueLevel priorityLevel;
        /// <summary>
        /// These are the pairs (AccessCoordinates, DataValue) to write
        /// </summary>
        private List<Pair<AccessCoordinates, DataValue>> dataPairs;
        /// <summary>
        /// If true, writing the corresponding position in dataPairs list has failed
        /// </summary>
        private bool[] writeResults;
    }
}
