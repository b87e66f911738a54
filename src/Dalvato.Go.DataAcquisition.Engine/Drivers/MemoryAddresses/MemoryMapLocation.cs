/*
 * Holds one byte array for a memory-map location: StoredData is archived as property 2, and
 * SizeOfStoredData reports its length and is excluded from XML.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(10020)]
    public class MemoryMapLocation {
        //#region Attributes
        private byte[] _storedData;
        private const uint STORED_DATA_PID = 2;
        //#endregion

        //#region Constructors

        public MemoryMapLocation() {}

        /// <summary>
        /// The array is kept by reference, so MemoryMap.OverwriteMemory edits it in place.
        /// </summary>
        public MemoryMapLocation(byte[] data) {
            this._storedData = data;
        }
        //#endregion

        //#region Properties

        [ArchiveProperty(2)]
        public byte[] StoredData 
        {
            get { return this._storedData; }
            set { this._storedData = value; }
        }
   
        [XmlIgnore]
        public int SizeOfStoredData {
            // Throws NullReferenceException when no data has been set, as after the parameterless
            // constructor.
            get { return this._storedData.Length; }
        }
        //#endregion
    }
}
