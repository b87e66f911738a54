/*
 * Value that pairs a language ID, a name and a culture code, set only through the constructor.
 * ToString gives the name and then the ID, as in "Name (7)".
 */
namespace Dalvato.Go.Dictionary
{
    public struct LanguageEntry
    {
        /// <summary>
        /// Calling this() initializes the struct so its auto-properties can be assigned.
        /// </summary>
        public LanguageEntry(int languageId, string name, string cultureCode) : this()
        {
            this.LanguageId = languageId;
            this.Name = name;
            this.CultureCode = cultureCode;
        }

        internal int LanguageId { get; private set; }
        
        internal string Name { get; private set; } 
        
        public string CultureCode { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.Name, this.LanguageId);
        }
    }
}
