/*
 * Turns a value of any type T into text for a given culture.
 */
using System.Globalization;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
	public interface IEnumTranslator
	{
		string TranslateEnum<T>(CultureInfo culture, T item);
	}
}
