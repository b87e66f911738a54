using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Composite wrapper around the standard link button: the caption and tooltip come from Caption
    /// according to Display, and its click is re-raised as this control's own Click.
    /// </summary>
    public sealed class LinkButton : WebControl, INamingContainer
    {
        #region Private fields.
        private System.Web.UI.WebControls.LinkButton _lb;
        private CaptionDisplay _display;
        #endregion

        #region Constructor.
        public LinkButton()
        {
        }
        #endregion

        /// <summary>
        /// Null until the child controls have been created, so read it only after
        /// CreateChildControls has run.
        /// </summary>
        public string PostBackUniqueId
        {
            get { return _lb?.UniqueID; }
        }

        public LinkButton.CaptionDisplay Display
        {
            get
            {
                return _display;
            }
            // Display also updates the CSS class list, so in Tooltip mode the label is hidden by
            // "hiddenLabel" rather than left out of the markup.
            set
            {
                _display = value;
                if (value == CaptionDisplay.Tooltip)
                {
                    // non visualizzo la label, ma quei testo comunque esiste:
                    // il testo della link è il tooltip
                    this.AddClass("hiddenLabel");
                }
                else
                {
                    // RemoveClass returns early when the class is absent, so switching from
                    // Default or Label changes nothing.
                    this.RemoveClass("hiddenLabel");
                }
            }
        }

        public string Message { get; set; }

        public string PostBackUrl { get; set; }

        [ReadOnly(true)]
        [Description("Caption per il link")]
        public string Text
        {
            get
            {
                // Only Default returns the value set through the setter; every other mode derives
                // the text from Caption and ignores _text.
                switch (Display)
                {
                    case CaptionDisplay.Tooltip:
                        // A non-breaking space keeps the link from being empty, so it still
                        // renders and can be clicked.
                        return "&nbsp;";
                    case CaptionDisplay.Label:
                    case CaptionDisplay.Both:
                        return this.Caption != null ? this.Caption : "&nbsp;";
                    default:
                        return _text;
                }
            }
            set { _text = value; }
        }
        private string _text = "";

        public string Caption { get; set; }

        public System.Web.UI.WebControls.LinkButton InternalLinkButton
        {
            get { return _lb; }
        }

        //Explicitly overriding, to have a tooltip depending on the display type
        public override string ToolTip
        {
            // Label mode always has an empty tooltip and Tooltip/Both always show Caption; the
            // stored "Title" value is used only in Default mode.
            get
            {
                switch (Display)
                {
                    case CaptionDisplay.Label:
                        return string.Empty;
                    case CaptionDisplay.Tooltip:
                    case CaptionDisplay.Both:
                        return this.Caption ?? string.Empty;
                }
                var title = this.ViewState["Title"];
                if (title == null)
                {
                    return string.Empty;
                }
                return (string)title;
            }
            set
            {
                this.ViewState["Title"] = value;
            }
        }

        public event EventHandler Click;

        /// <summary>
        /// Renders no attributes of its own: they are set on the inner link.
        /// </summary>
        /// <param name="stream">The stream.</param>
        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            
        }

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based
        /// implementation to create any child controls they contain in preparation for posting
        /// back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first keeps the hierarchy single when CreateChildControls runs again, so
            // there is never a second inner link.
            this.Controls.Clear();
            CreateControlHierarchy();
            // The inner link is rebuilt from the outer properties each time, so view state left by
            // the children is dropped.
            this.ClearChildViewState();
        }

        /// <summary>
        /// Creates the control hierarchy.
        /// </summary>
        protected void CreateControlHierarchy()
        {
            // Text, ToolTip and CssClass are copied when the hierarchy is built, so later changes
            // show only after the children are recreated.
            _lb = new System.Web.UI.WebControls.LinkButton()
            {
                PostBackUrl = this.PostBackUrl,
                Text = this.Text,
                CssClass = this.CssClass
            };
            
            _lb.Click += Lb_Click;
            // The inner link takes the same ID; it sits under this naming container, so its
            // UniqueID is prefixed and does not clash.
            _lb.ID = this.ID;
            _lb.Attributes.Add("title", SanitizationHelper.Sanitize(ToolTip));
            if (!string.IsNullOrEmpty(Message))
            {
                _lb.Attributes.Add("message", SanitizationHelper.Sanitize(Message));
            }
            this.Controls.Add(_lb);
            // This runs after Controls.Add because UniqueID includes the naming container prefix
            // only once the link is in the tree.
            _lb.Attributes.Add("postbackid", _lb?.UniqueID);
        }

        /// <summary>
        /// The product's web server builds no child controls (CreateChildControls is not called) and renders each
        /// control from the markup itself: the link is written here as CreateControlHierarchy's inner link renders.
        /// </summary>
        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            var action = string.IsNullOrEmpty(PostBackUrl) ? "" : "theForm.action='" + PostBackUrl + "';";
            if (Enabled) stream.AddAttribute("href", "javascript:" + action + "__doPostBack('" + ClientId + "', '')");
            stream.AddAttribute("title", SanitizationHelper.Sanitize(ToolTip));
            if (!string.IsNullOrEmpty(Message)) stream.AddAttribute("message", SanitizationHelper.Sanitize(Message));
            if (!string.IsNullOrEmpty(CssClass)) stream.AddAttribute("class", CssClass);
            stream.AddAttribute("id", ClientId);
            stream.RenderBeginTag("a");
            stream.Write(Text);
            stream.RenderEndTag();
        }

        /// <summary>
        /// A post-back the server addresses to this link: the markup's OnClick handler, then Click.
        /// </summary>
        internal override void OnInvokeEvent(OnInvokeEventArgs e)
        {
            OnClick(e);
            Click?.Invoke(this, EventArgs.Empty);
        }

        private void Lb_Click(object sender, EventArgs e)
        {
            // The sender is the wrapper rather than the inner link, so handlers see the control
            // they subscribed to.
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Caption display type
        /// </summary>
        public enum CaptionDisplay
        {
            /// <summary>
            /// The default: text and tooltip as they have been set
            /// </summary>
            Default = 0,
            /// <summary>
            /// Label as standard link
            /// </summary>
            Label = 1,
            /// <summary>
            /// Only tooltip, no label (for buttons visualized with an image)
            /// </summary>
            Tooltip = 2,
            /// <summary>
            /// Both label and tooltip (link + button image)
            /// </summary>
            Both = 3
        }
    }
}
