/*
 * Lists the categories an object can fall into when it is binarized.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
	public enum BinarizationCategory {
		NullObject = 0, ValueType = 1, Enum = 2, String = 3, Type = 4, Array = 5, IDictionary = 6, IList = 7, DefaultObject = 8
	}
}
