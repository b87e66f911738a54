/*
 * Plain list of memory addresses, held per type by MemoryAddressCollection.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    public class MemoryAddressList : List<MemoryAddress> {
        public MemoryAddressList() {
        }
    }
}
