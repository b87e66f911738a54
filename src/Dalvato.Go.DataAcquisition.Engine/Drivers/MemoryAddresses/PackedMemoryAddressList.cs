using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// The addresses of a collection packed for one kind of operation: addresses of one kind, in
    /// order, are merged as far as one request (bounded by the device's buffers) carries them;
    /// with contiguousOnly, only touching or overlapping addresses are merged. Each entry is one
    /// field bus access.
    /// </summary>
    public class PackedMemoryAddressList : MemoryAddressList
    {
        private readonly OperationType _opType;
        private readonly uint _rxBufferSize;
        private readonly uint _txBufferSize;
        private readonly bool _contiguousOnly;

        public PackedMemoryAddressList(MemoryAddressCollection collection, OperationType opType, uint rxBufferSize, uint txBufferSize, bool contiguousOnly)
        {
            _opType = opType;
            _rxBufferSize = rxBufferSize;
            _txBufferSize = txBufferSize;
            _contiguousOnly = contiguousOnly;

            foreach (Pair<Type, MemoryAddressList> pair in collection)
            {
                List<MemoryAddress> sorted = pair.SecondItem.OrderBy(a => a).ToList();
                MemoryAddress current = null;
                foreach (MemoryAddress address in sorted)
                {
                    if (current == null)
                    {
                        current = address.Clone();
                        continue;
                    }

                    if (_contiguousOnly && !current.Contains(address) && !current.IsContigous(address))
                    {
                        Add(current);
                        current = address.Clone();
                        continue;
                    }

                    MemoryAddress rest = current.Merge(address.Clone(), opType, rxBufferSize, txBufferSize);
                    if (rest != null)
                    {
                        Add(current);
                        current = rest;
                    }
                }

                if (current != null)
                {
                    Add(current);
                }
            }
        }

        /// <summary>
        /// Whether this packing was made for the same operation and buffers.
        /// </summary>
        public bool IsValid(OperationType opType, uint rxBufferSize, uint txBufferSize, bool contiguousOnly)
        {
            return opType == _opType && rxBufferSize == _rxBufferSize && txBufferSize == _txBufferSize && contiguousOnly == _contiguousOnly;
        }
    }
}
