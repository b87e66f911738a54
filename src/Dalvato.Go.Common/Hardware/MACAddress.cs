using System;
using System.Linq;

namespace Dalvato.Go.Common.Hardware
{
    /// <summary>
    /// A hardware address: the first bytes of a buffer, as many as its length says. Two addresses
    /// are equal when their bytes are.
    /// </summary>
    public class MACAddress : IEquatable<MACAddress>
    {
        private readonly byte[] _bytes;

        public MACAddress(byte[] bytes, int addressLength)
        {
            _bytes = new byte[Math.Max(0, Math.Min(addressLength, bytes?.Length ?? 0))];
            if (bytes != null)
                Array.Copy(bytes, _bytes, _bytes.Length);
        }

        public byte[] GetBytes() => (byte[])_bytes.Clone();

        public bool Equals(MACAddress other) => other != null && _bytes.SequenceEqual(other._bytes);

        public override bool Equals(object obj) => Equals(obj as MACAddress);

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (byte b in _bytes)
                hash = hash * 31 + b;
            return hash;
        }

        /// <summary>
        /// The bytes in hex, separated by dashes, e.g. "00-1A-2B-3C-4D-5E".
        /// </summary>
        public override string ToString() => string.Join("-", _bytes.Select(b => b.ToString("X2")));
    }
}
