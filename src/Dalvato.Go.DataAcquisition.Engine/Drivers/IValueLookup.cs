/*
 * Exposes a table mapping data values to dictionary entries, plus a factory for an empty value.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	public interface IValueLookup {
		SerializableDictionary<DataValue, DictionaryEntry> ValueLookup { get; set; }
		DataValue GetEmptyDataValue(sbyte? formatFixer);
	}
}
