namespace Dalvato.Utils.ZipManager.Checksums
{
    /// <summary>
    /// A running checksum over a stream of bytes.
    /// </summary>
    public interface IChecksum
    {
        long Value { get; }

        void Reset();

        void Update(int bval);

        void Update(byte[] buffer);

        void Update(byte[] buf, int off, int len);
    }
}
