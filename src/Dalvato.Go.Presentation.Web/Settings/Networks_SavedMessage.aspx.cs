/*
 * Shows the same translated message the maintenance and view pages show after a save, under a
 * Settings and Interfaces title with a new-configuration step. View state is off because the page
 * has nothing to keep between requests.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_SavedMessage : WebPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;

            this.GeneralMessage1.Text = this.Translate(1182);
        }

        protected override void SetLabels()
        {
            
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddStep(Translate(DictionaryConstants.NEW_CONFIGURATION));
        }
    }
}
