using System;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// An identity code a device answers with (model, family, revision, ...): the raw bytes of
    /// the answer and the classes it stands for. Two codes are equal when they are of the same
    /// kind and hold the same bytes, so a code read from a device finds its driver's record.
    /// </summary>
    [Serializable]
    [ArchiveType(20200)]
    [ArchiveType(20252, typeof(IdentityCode[]))]
    public abstract class IdentityCode : IEquatable<IdentityCode>
    {
        private const uint AS_BYTES_PID = 1;
        private const uint IDENTITY_CODE_CLASS_PID = 2;

        protected IdentityCode()
        {
        }

        protected IdentityCode(byte[] valueBytes, IdentityCodeClass identityCodeClass)
        {
            AsBytes = valueBytes;
            IdentityCodeClass = identityCodeClass;
        }

        protected IdentityCode(uint value, IdentityCodeClass identityCodeClass)
        {
            IdentityCodeClass = identityCodeClass;
            AsUInt32 = value;
        }

        [ArchiveProperty(AS_BYTES_PID)]
        public byte[] AsBytes { get; set; }

        [ArchiveProperty(IDENTITY_CODE_CLASS_PID)]
        public IdentityCodeClass IdentityCodeClass { get; set; }

        /// <summary>
        /// The code as a number, in the encoding of the code's kind.
        /// </summary>
        public abstract uint? AsUInt32 { get; set; }

        public bool Equals(IdentityCode other)
        {
            if (ReferenceEquals(other, null) || other.GetType() != GetType())
            {
                return false;
            }

            if (AsBytes == null || other.AsBytes == null)
            {
                return AsBytes == other.AsBytes;
            }

            return AsBytes.SequenceEqual(other.AsBytes);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IdentityCode);
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            if (AsBytes != null)
            {
                foreach (byte b in AsBytes)
                {
                    hash = hash * 31 + b;
                }
            }

            return hash;
        }

        public override string ToString()
        {
            return AsUInt32?.ToString() ?? string.Empty;
        }
    }

    /// <summary>
    /// An identity code carried as ASCII hex characters (the Modbus identification replies), so
    /// 0x1A2B is held as the bytes of "1A2B".
    /// </summary>
    [Serializable]
    [ArchiveType(20202)]
    public class ASCIIIdentityCode : IdentityCode
    {
        public ASCIIIdentityCode()
        {
        }

        public ASCIIIdentityCode(byte[] valueBytes, IdentityCodeClass identityCodeClass) : base(valueBytes, identityCodeClass)
        {
        }

        public ASCIIIdentityCode(uint value, IdentityCodeClass identityCodeClass) : base(value, identityCodeClass)
        {
        }

        public override uint? AsUInt32
        {
            get { return AsBytes == null ? null : ByteConversions.ToUInt32FromASCIIHexBytes(AsBytes); }
            set { AsBytes = ByteConversions.FromUInt32ToASCIIHexBytes(value.Value); }
        }
    }
}
