/*
 * Extends a core data value so callers can assign it, generically or untyped.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
	public interface IWritableDataValue : IDataValueCore
	{
		void SetValue<T>(T newValue);

		void SetValue(object newValue);
	}
}
