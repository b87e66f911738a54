using Dalvato.Go.Constants;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation
{
    /// <summary>
    /// The dictionary a designer text belongs to: the global words (module 0) or the common ones.
    /// </summary>
    public enum DictionaryKind
    {
        Global,
        Common
    }

    public static partial class Translation
    {
        /// <summary>
        /// A text of the given dictionary; the entry already names its module and key, so the kind
        /// only tells where it comes from.
        /// </summary>
        public static string Translate(TranslationEntry entry, DictionaryKind kind)
        {
            return Translate(entry);
        }
    }
}
