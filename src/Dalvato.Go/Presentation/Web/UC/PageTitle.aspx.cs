/*
 * Builds a page heading as an HTML h1 from an ordered list of title levels plus one optional final
 * step, and writes it into the litHtml literal during pre-render. Callers add levels with AddLevel
 * and set the step with AddStep before OnPreRender runs. Render then joins the sanitized level
 * texts with a » separator and appends the step in its own span. With no levels the literal is
 * emptied, even when a step was set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web.UC
{
    public class PageTitle : System.Web.UI.UserControl
    {
        IList<PageTitleLevel> _levels = new List<PageTitleLevel>();

        IList<PageTitleLevel> Levels 
        {
            get
            {
                return this._levels;
            }

            set 
            {
                this._levels = value;
            }
        }

        public void AddLevel(string description)
        {
            this.Levels.Add(new PageTitleLevel(description));
        }

        public void AddStep(string description)
        {
            // Each call replaces the stored step, so only the last step given is rendered.
            this.Step = new PageTitleStep(description);
        }

        PageTitleStep _step;
        PageTitleStep Step
        {
            get
            {
                return this._step;
            }

            set
            {
                this._step = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Rendering at pre-render rather than load lets AddLevel and AddStep calls made during
            // the page's Load still appear in the output.
            this.Render();
        }

        private void Render()
        {
            // When no literal is bound, nothing is rendered and no error is raised.
            if(this.litHtml != null)
            {
                if (this.Levels.Count > 0)
                {
                    // The text is assigned, not appended, so any earlier content of the literal is
                    // discarded.
                    this.litHtml.Text = "<h1 class=\"wkaTitle\">";

                    foreach (var level in this.Levels)
                    {
                        // Reference comparison against the first item: only the first level goes
                        // without the separator, so "A", "B" renders as "A &#187; B".
                        if (this.Levels[0] == level)
                        {
                            this.litHtml.Text += level.ToHtml();
                        }
                        else
                        {
                            this.litHtml.Text += " &#187; " + level.ToHtml();
                        }
                    }

                    // The step is only reached inside the levels branch, so a step without levels
                    // is never shown.
                    if (this.Step != null)
                    {
                        this.litHtml.Text += this.Step.ToHtml();
                    }

                    this.litHtml.Text += "</h1>";
                }
                else
                {
                    this.litHtml.Text = "";
                }
            }
        }

        protected Literal litHtml;

        
    }

    public class PageTitleLevel
    {
        string _description;

        public PageTitleLevel()
        {

        }

        public PageTitleLevel(string description)
        {
            this.Description = description;
        }

        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
            }
        }

        public virtual string ToHtml()
        {
            // The description is passed through SanitizationHelper before it is placed into the
            // heading HTML.
            return SanitizationHelper.Sanitize(this.Description);
        }

        
    }

    public class PageTitleStep : PageTitleLevel
    {
        public PageTitleStep(string description)
        {
            this.Description = description;
        }

        public override string ToHtml()
        {
            // Levels "A" and "B" with step "C" render as <h1 class="wkaTitle">A &#187; B<span>
            // &#187; C</span></h1>.
            return "<span> &#187; " + base.ToHtml() + "</span>";
        }
    }

}
