using System;

namespace System.Web.UI.WebControls
{
    public enum LiteralMode
    {
        Transform,
        PassThrough,
        Encode
    }

    /// <summary>
    /// Writes its text as it is, with no element around it; in Encode mode the text is HTML-encoded.
    /// </summary>
    public class Literal : WebControl
    {
        public LiteralMode Mode
        {
            // The markup gives the mode as a name, code as the enum value.
            get
            {
                object mode = GetViewState("Mode");
                if (mode is string) return (LiteralMode)Enum.Parse(typeof(LiteralMode), (string)mode, true);
                return (LiteralMode?)mode ?? LiteralMode.Transform;
            }
            set { SetViewState("Mode", value); }
        }

        /// <summary>
        /// The text set by code that builds markup itself; written as it is.
        /// </summary>
        public string TextUnsanitized
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            stream.Write(Mode == LiteralMode.Encode ? HttpUtility.HtmlEncode(Text) : Text);
        }
    }
}
