using System.Globalization;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// Base for the filter panels; holds the culture used for translations and the checked
    /// attribute shared by all checkboxes.
    /// </summary>
    public abstract class NetworkFilterSection
    {
        protected const string CheckedAttribute = "checked=\"checked\"";

        /// <summary>
        /// Restituisce l'html della sezione che permette di impostare i filtri sulle network.
        /// </summary>
        public abstract string Render();


        public CultureInfo CultureInfo { get; set; }
        public bool Visible { get; set; }

        public NetworkFilterSection()
        {
            // Sections start hidden until a caller sets Visible.
            Visible = false;
        }
        //inserendo questo metododo nascosto posso cercare solo dove è ripetuto il dizionary.withModuleAndKey
        protected string Translate(TranslationEntry entry)
        {
            // CultureInfo must be set before rendering; every Translate overload reads it.
            return entry.Translate(CultureInfo);
        }

        protected string Translate(short labelId)
        {
            // Uses module 1 by default; the overload below takes the module explicitly.
            return DictionaryFacade.WithModuleAndKey(CultureInfo.Name, 1, labelId, null);
        }

        protected string Translate(short labelId, short moduleId)
        {
            return DictionaryFacade.WithModuleAndKey(CultureInfo.Name, moduleId, labelId, null);
        }
    }
}
