namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// A data value that can be both read and written.
    /// </summary>
    public interface IDataValue : IReadableDataValue, IWritableDataValue
    {
    }
}
