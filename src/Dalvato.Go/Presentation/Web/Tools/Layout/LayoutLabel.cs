namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  using System.Globalization;
  using System.Text;

  using Dalvato.Go.Trace;
  using Trace = Dalvato.Go.Trace.Tracer;

  /// <summary>
  /// The layout label.
  /// </summary>
  public class LayoutLabel : LayoutWidget
  {
    /// <summary>
    /// Gets a value indicating whether has link.
    /// </summary>
    protected override bool HasLink
    {
      get
      {
        return !string.IsNullOrEmpty(Widget.Link);
      }
    }

    /// <summary>
    /// A label writes only its caption.
    /// </summary>
    public override void Render(StringBuilder b, CultureInfo info)
    {
      this.RenderCaption(b);
    }
  }
}
