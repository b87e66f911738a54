/*
 * Page with a message control whose load handler calls SetLabels; the SetLabels, SetImages and
 * SetTitle overrides are empty, so the page adds no text, images or title of its own.
 */
using System;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web
{
   public class CourtesyPage : WebPage
   {
      protected Content Content1;
      protected UC.UC_MessageControl MessageControl1;

      #region Protected Methods

      protected void Page_Load(object sender,
                               EventArgs e)
      {
         SetLabels();
      }

      #endregion Protected Methods

      #region Protected Override Methods

      protected override void SetLabels()
      {
      }

      protected override void SetImages()
      {
      }

      protected override void SetTitle()
      {
      }

      #endregion Protected Override Methods
   }
}
