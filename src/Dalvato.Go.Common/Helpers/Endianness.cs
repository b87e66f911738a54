namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Byte order of a multi-byte number.
    /// </summary>
    public enum Endianness
    {
        BigEndian,
        LittleEndian
    }
}
