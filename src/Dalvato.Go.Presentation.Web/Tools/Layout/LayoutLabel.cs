/*
 * A layout widget that renders only its caption and has a link whenever its Link string is
 * non-empty.
 */
using System.Globalization;
using System.Text;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class LayoutLabel : LayoutWidget
    {
        public override void Render(StringBuilder b, CultureInfo info)
        {
            RenderCaption(b);
        }

        protected override bool HasLink
        {
            get { return !string.IsNullOrEmpty(Widget.Link); }
        }
    }
}
