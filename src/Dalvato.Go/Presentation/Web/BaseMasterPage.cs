using System.Globalization;
using System.Web.UI;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Helpers;

namespace Dalvato.Go.Presentation.Web
{
    /// <summary>
    /// Base of the site's master pages (WorkingArea, React), written from what they call: the session helper,
    /// the user's culture and the translation of the master's own labels (as WebUserControl gives them), the
    /// browser title, the clearing of the session on a page's first load, the routes of the React menu, and
    /// the menu's visibility, which each master decides.
    /// </summary>
    public abstract class BaseMasterPage : MasterPage
    {
        private SessionHelper _sessionHelper;

        protected SessionHelper SessionHelper => _sessionHelper ?? (_sessionHelper = new SessionHelper(Context));

        protected CultureInfo CultureInfo => SessionHelper.CultureInfo;

        internal abstract void MenuVisible(bool isVisible);

        protected string Translate(short labelCode)
        {
            return DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, labelCode, null);
        }

        /// <summary>The browser title: the plant's name.</summary>
        protected string SetTitle()
        {
            return GenericSettings.PlantName.Value;
        }

        /// <summary>
        /// A page opened anew (not a post-back of itself, nor an invocation, which have no master) ends the
        /// historical data request the session kept for the data pages.
        /// </summary>
        protected void ClearSession()
        {
            if (!IsPostBack)
                SessionHelper.ClearHistorical();
        }

        /// <summary>
        /// The client routes of the React menu. Their list comes with the React bundle's build, which is not
        /// in the web root, so the master hands the menu none.
        /// </summary>
        public object[] GetRoutes()
        {
            return new object[0];
        }
    }
}
