/*
 * Stores device memory as byte arrays keyed by MemoryMapLocationKey and converts between an
 * address's span and those pieces. An address supplies its ordered location keys and, for writes,
 * the size of each piece. SetMemory slices incoming data into fresh locations. OverwriteMemory
 * merges data into existing locations under a bit mask. GetMemory concatenates the stored pieces
 * back into one buffer. The dictionary is the only state and is exposed for archiving.
 */
using Dalvato.Go.DataAcquisition.Common;
using System;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(10001)]
    [ArchiveType(10100, typeof(SerializableDictionary<MemoryMapLocationKey, MemoryMapLocation>))]
    public class MemoryMap {
        //#region Attributes
        private const uint MEMORY_LOCATIONS_PID = 1;
        private SerializableDictionary<MemoryMapLocationKey, MemoryMapLocation> _memoryLocations;
        //#endregion

        //#region Constructors
        public MemoryMap() {
            this._memoryLocations = new SerializableDictionary<MemoryMapLocationKey, MemoryMapLocation>();
        }
        //#endregion

        //#region Properties
        
        [ArchiveProperty(1)]
        public SerializableDictionary<MemoryMapLocationKey, MemoryMapLocation> MemoryLocations
        {
            get { return this._memoryLocations; }
            set { this._memoryLocations = value; }
        }

        //#endregion

        //#region Methods

        public byte[] GetMemory(MemoryAddress address) {
            // Returns null when the address yields no keys, or when any key is absent or maps to
            // null, so callers get either the whole span or nothing.
            MemoryMapLocationKey[] memoryMapLocationKeys = address.GetMemoryMapLocationKeys();
            if (memoryMapLocationKeys == null) {
                return null;
            }
            // Pieces are copied in key order, for example size 4 from two 2-byte locations gives
            // bytes 0-1 then 2-3; if the pieces hold more bytes than MemoryMapLocationSize, the
            // out-of-range write is caught and rethrown as a buffer overflow exception, and fewer
            // bytes leave trailing zeros.
            byte[] buffer = new byte[address.MemoryMapLocationSize];
            int index = 0;
            for (int i = 0; i < memoryMapLocationKeys.Length; i++) {
                if (!this._memoryLocations.ContainsKey(memoryMapLocationKeys[i])) {
                    return null;
                }
                MemoryMapLocation location = this._memoryLocations[memoryMapLocationKeys[i]];
                if (location == null) {
                    return null;
                }
                for (int j = 0; j < location.SizeOfStoredData; j++) {
                    byte[] storedData = location.StoredData;
                    try {
                        buffer[index++] = storedData[j];
                        continue;
                    }
                    catch (Exception) {
                        throw new Exception(Resources.ExceptionBufferOverflow);
                    }
                }
            }
            return buffer;
        }

        public void OverwriteMemory(MemoryAddress address, byte[] data, byte[] mask) {
            MemoryMapLocationKey[] memoryMapLocationKeys = address.GetMemoryMapLocationKeys();
            int[] memoryMapLocationSizes = address.GetMemoryMapLocationSizes();
            int index = 0;
            for (int i = 0; i < memoryMapLocationKeys.Length; i++) {
                MemoryMapLocation location = this._memoryLocations[memoryMapLocationKeys[i]];
                // A piece whose stored length differs from the address's expected size logs an
                // error and stops; pieces already merged stay changed.
                if (memoryMapLocationSizes[i] != location.SizeOfStoredData) {
                    EngineLog.AddMessage(EngineLogClass.Error, new string[] { Resources.MsgErrorHighLevelRegisterRead });
                    return;
                }
                byte[] storedData = location.StoredData;
                for (int j = 0; j < storedData.Length; j++) {
                    // Running out of data logs an error and returns midway, leaving earlier bytes
                    // merged; mask is read at the same index, so it needs at least as many bytes
                    // as data.
                    if (index >= data.Length) {
                        EngineLog.AddMessage(EngineLogClass.Error, new string[] { Resources.MsgErrorHighLevelRegisterNotEnoughDataIsSent });
                        return;
                    }
                    // Clear the masked bits, then add the masked data bits; the two bit sets are
                    // disjoint, so the addition acts as OR. Example: stored 0xF0, mask 0x0F, data
                    // 0x35 gives 0xF0 + 0x05 = 0xF5.
                    storedData[j] = (byte)(storedData[j] & ~mask[index]);
                    storedData[j] = (byte)(storedData[j] + (byte)(data[index] & mask[index]));
                    index++;
                }
            }
        }

        /// <summary>
        /// Replaces each piece with a new array of the expected size, adding keys that are not
        /// present yet.
        /// </summary>
        public void SetMemory(MemoryAddress address, byte[] data) {
            MemoryMapLocationKey[] memoryMapLocationKeys = address.GetMemoryMapLocationKeys();
            int[] memoryMapLocationSizes = address.GetMemoryMapLocationSizes();
            int index = 0;
            for (int i = 0; i < memoryMapLocationKeys.Length; i++) {
                byte[] buffer = new byte[memoryMapLocationSizes[i]];
                for (int j = 0; j < memoryMapLocationSizes[i]; j++) {
                    // Short data stops before the current piece is stored; earlier pieces are
                    // already replaced.
                    if (index >= data.Length) {
                        EngineLog.AddMessage(EngineLogClass.Error, new string[] { Resources.MsgErrorHighLevelRegisterNotEnoughDataIsSent });
                        return;
                    }
                    buffer[j]=data[index++] ;
                }
                MemoryMapLocation location = new MemoryMapLocation(buffer);
                this._memoryLocations[memoryMapLocationKeys[i]] = location;
            }
        }

        //#endregion
    }
}
