using System;

using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
    /// <summary>
    /// Provide the Acess to the MemoryMaps and the communication channel,
    /// It has to provide the Decoding process to the read serial port data.
    /// </summary>
    public class FieldAccessToMemoryMap
    {
        private FieldBusAccess fieldBusAccess;

        private MemoryAddress memoryAddress;

        CommandCodec commandCodec;

        #region Ctor

        public FieldAccessToMemoryMap(MemoryAddress memoryAddress, CommandCodec command, FieldBusAccess fieldBusAccess)
        {
            this.commandCodec = command;
            this.fieldBusAccess = fieldBusAccess;
            this.memoryAddress = memoryAddress;
        }

        #endregion Ctor

        /// <summary>
        /// Delegates to the bus access, so an instance built without one throws here.
        /// </summary>
        public bool IsProcessingEnded()
        {
            return this.FieldBusAccess.IsProcessingEnded();
        }

        /// <summary>
        /// Use the Encoder to decode the information from the FieldBus
        /// and sets the the memory values in the relevant MemoryMap.
        /// </summary>
        /// <param name="givenMemoryMap"></param>
        /// <returns></returns>
        public bool SetMemoryMap(MemoryMap givenMemoryMap)
        {
            // A missing address is treated as a build error and throws before the reply is looked
            // at.
            if (this.memoryAddress == null)
            {
                throw new Exception(@"NULL memAd");
            }

            var myBytes = this.ExtractDataFromFieldBusAccess();

            if (myBytes == null)
            {
                // With no reply, or a reply the codec decodes to null, the map is left untouched
                // and false is returned.
                return false;
            }

            givenMemoryMap.SetMemory(this.memoryAddress, myBytes);

            return true;
        }

        /// <summary>
        /// Extract the RawData from the FieldBus using the Encode.
        /// </summary>
        /// <returns></returns>
        public byte[] ExtractDataFromFieldBusAccess()
        {
            // Null when there is no bus access or nothing was received. Otherwise it is the
            // codec's decoding, which may itself be null.
            var isByteNull = this.FieldBusAccess?.ReceivedBytes == null;

            if (isByteNull)
            {
                return null;
            }

            return this.commandCodec.DecodeReply(this.FieldBusAccess.ReceivedBytes);
        }

        /// <summary>
        /// Property FieldBusAccess
        /// </summary>
        public FieldBusAccess FieldBusAccess => this.fieldBusAccess;

        /// <summary>
        /// Property MemoryAddress
        /// </summary>
        public MemoryAddress MemoryAddress => this.memoryAddress;

        /// <summary>
        /// Property CommandCodec
        /// </summary>
        public CommandCodec CommandCodec { get => this.commandCodec; set => this.commandCodec = value; }
    }
}
