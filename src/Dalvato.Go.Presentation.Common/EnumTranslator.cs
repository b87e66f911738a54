/*
 * Exposes a shared instance, created on first access, that implements IEnumTranslator by passing
 * the culture and value straight to Translation.TranslateEnum.
 */
using System.Globalization;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Presentation.Common
{
    public class EnumTranslator : IEnumTranslator
    {
        private static EnumTranslator _instance;

        public static EnumTranslator Instance
        {
            get { return _instance ?? (_instance = new EnumTranslator()); }
        }

        public string TranslateEnum<T>(CultureInfo culture, T item)
        {
            return Translation.TranslateEnum<T>(culture, item);
        }
    }
}
