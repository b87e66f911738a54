/*
 * Groups memory addresses into one list per concrete runtime type and keeps one cached packed view
 * of them. AddMemoryAddress finds or creates the list for the address's type, appends to it and
 * drops the cache. GetPackedAddresses reuses the cached PackedMemoryAddressList while it reports
 * itself valid for the same operation, buffer sizes and contiguity flag; otherwise it rebuilds one
 * from this collection.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    public class MemoryAddressCollection : List<Pair<Type, MemoryAddressList>> {

        //#region Attributes

        private PackedMemoryAddressList caching;
        //#endregion

        //#region Constructors
        public MemoryAddressCollection() { }
        //#endregion

        //#region Methods
        
        public MemoryAddressList GetPackedAddresses(OperationType opType, UInt32 rxBufferSize, UInt32 txBufferSize, Boolean contigousOnly) {
            if (this.caching != null)
            {
                if (this.caching.IsValid(opType, rxBufferSize, txBufferSize, contigousOnly))
                {
                    return this.caching;
                }
            }

            caching = new PackedMemoryAddressList(this, opType, rxBufferSize, txBufferSize, contigousOnly);
            return caching;
        }

        public void AddMemoryAddress(MemoryAddress address) {
            this.GetMemoryAddressListByType(address.GetType()).Add(address);
            // Clearing the cache makes the next GetPackedAddresses call rebuild from the updated
            // lists.
            this.caching = null;
        }

        /// <summary>
        /// Linear search by exact Type equality, so a subclass gets its own list; an unseen type
        /// gets a new empty list appended.
        /// </summary>
        private MemoryAddressList GetMemoryAddressListByType(Type type) {
            foreach (Pair<Type, MemoryAddressList> pair in this) {
                if (pair.FirstItem == type) {
                    return pair.SecondItem;
                }
            }
            MemoryAddressList addressList = new MemoryAddressList();
            Pair<Type, MemoryAddressList> typeToList = new Pair<Type, MemoryAddressList>(type, addressList);
            this.Add(typeToList);

            return addressList;
        }

        //#endregion
    }
}
