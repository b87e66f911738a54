/*
 * Builds a page heading from an ordered list of levels plus an optional final step, and writes it
 * into the litHtml literal during pre-render. Callers add levels, and at most one step, before
 * pre-render; AddStep replaces any step set earlier. Render joins the level texts with " &#187; "
 * separators, appends the step's span and wraps the result in an h1. With no levels nothing is
 * output, even when a step was set.
 */
#region

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PageTitle : UserControl
    {
        /// <summary>
        /// Levels are kept in the order they were added, and that is the order they appear in the
        /// heading.
        /// </summary>
        private IList<PageTitleLevel> Levels { get; set; } = new List<PageTitleLevel>();
        private PageTitleStep Step { get; set; }

        // ReSharper restore InconsistentNaming

        // ReSharper disable InconsistentNaming
        protected void Page_Load(object sender, EventArgs e)
            // ReSharper restore InconsistentNaming
        {
        }

        // ReSharper disable InconsistentNaming
        protected internal override void OnPreRender(EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            // Render runs in pre-render so that levels and steps added during Load or in event
            // handlers are included.
            base.OnPreRender(e);
            Render();
        }

        /// <summary>
        ///     The Title.
        /// </summary>
        /// <param name="description">The DescriptionLabel.Text.</param>
        public void AddLevel(string description)
        {
            Levels.Add(new PageTitleLevel(description));
        }

        /// <summary>
        ///     The AddStep.
        /// </summary>
        /// <param name="description">The description.</param>
        public void AddStep(string description)
        {
            Step = new PageTitleStep(description);
        }

        private void Render()
        {
            if (litHtml == null) return;

            string html;
            if (Levels.Count > 0)
            {
                html = "<h1 class=\"wkaTitle\">";

                // The first level, matched by reference against Levels[0], is written without a
                // leading separator, and every later one gets " &#187; " in front. Two levels A
                // and B give "A &#187; B" before the step span.
                foreach (var level in Levels)
                    if (Levels[0] == level) html += level.ToHtml();
                    else html += " &#187; " + level.ToHtml();

                if (Step != null) html += Step.ToHtml();

                html += "</h1>";
            }
            else
            {
                // Empty output also clears any text the literal already had.
                html = "";
            }

            litHtml.TextUnsanitized = html;
        }
    }

    public class PageTitleLevel
    {
        /// <summary>
        /// PageTitleStep's constructor calls this parameterless constructor implicitly before it
        /// sets Description.
        /// </summary>
        public PageTitleLevel()
        {
        }

        public PageTitleLevel(string description)
        {
            Description = description;
        }

        public string Description { get; set; }

        public virtual string ToHtml()
        {
            // Description goes through SanitizationHelper.Sanitize before it is placed into the
            // unsanitized literal.
            var strReturn = SanitizationHelper.Sanitize(Description);
            return strReturn;
        }
    }

    public class PageTitleStep : PageTitleLevel
    {
        public PageTitleStep(string description)
        {
            Description = description;
        }

        public override string ToHtml()
        {
            // For example, the description "Edit" becomes "<span> &#187; Edit</span>".
            var strReturn = "<span> &#187; " + base.ToHtml() + "</span>";
            return strReturn;
        }
    }
}
