/*
 * Represents one configured culture as a culture code paired with a language ID, both checked once
 * in the constructor and read-only afterwards. Each failed check is traced at error level before
 * its exception is thrown.
 */
using System;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    public sealed class Culture
    {
        #region Properties

        public string CultureCode { get; private set; }

        public int LanguageId { get; private set; }
        #endregion
        #region Constructors

        internal Culture(string cultureCode, int languageId)
        {
            // Whitespace-only codes count as empty. A valid code is stored as given, untrimmed and
            // in its original case.
            if (cultureCode == null || cultureCode.Trim() == string.Empty)
            {
                ArgumentNullException x = new ArgumentNullException("cultureCode", "A null or empty culture code string was provided.");
                Tracer.Trace(TraceLevel.Error, this, "Culture(String cultureCode, Int32 languageID)", new object[] {cultureCode, languageId},
                    "A null or empty culture code string was provided.", x);
                throw x;
            }

            // Zero and negative values fail, including the -1 that the config reader uses when a
            // CULTURE element has no LANGUAGEID.
            if (languageId < 1)
            {
                ArgumentException x = new ArgumentException("languageId", "A non-positive language ID was provided.");
                Tracer.Trace(TraceLevel.Error, this, "Culture(String cultureCode, Int32 languageID)", new object[] { cultureCode, languageId },
                    "A non-positive language ID was provided.", x);
                throw x;
            }        

            this.CultureCode = cultureCode;
            this.LanguageId = languageId;
        }
        #endregion        
    }
}
