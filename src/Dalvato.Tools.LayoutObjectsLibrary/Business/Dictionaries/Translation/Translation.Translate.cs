/*
 * Static label lookup. Every overload reads the shared Culture property at call time, so changing
 * Culture affects all later translations. A short code without a group is looked up in group 1,
 * and other lookups go through TranslationEntry or DictionaryFacade.
 */
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation
{
    public static partial class Translation
    {
        public static string Culture { get; set; }

        public static string Translate(TranslationEntry entry)
        {
            return entry.Translate(Culture);
        }

        public static string Translate(short labelCode)
        {
            return Translate(labelCode, 1);
        }

        public static string Translate(short labelCode, int groupCode)
        {
            return DictionaryFacade.WithModuleAndKey(Culture, groupCode, labelCode);
        }

        public static string Translate(string labelCode)
        {
            return DictionaryFacade.WithStringCode(Culture, labelCode);
        }
    }
}
