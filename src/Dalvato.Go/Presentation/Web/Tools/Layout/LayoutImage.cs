/*
 * Renders an image widget as an HTML img element. PreRender, run by the handler before Render,
 * adds a unit to the border width. Render joins the bounds, z-index, border and opacity into one
 * style string, collects tooltip and link classes and attributes through Quirks, and builds the
 * src from the handler. SaveBinaryImages moves embedded picture bytes to disk during the handler's
 * image export.
 */
namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  using System.Globalization;
  using System.Text;
  using Trace;
  using Dalvato.Go.BusinessObjects.Xml;

  using SysImage = System.Drawing.Image;

  using Image = Dalvato.Go.BusinessObjects.Xml.Image;

  /// <summary>
  /// The layout image.
  /// </summary>
  public class LayoutImage : LayoutWidget
  {
    /// <inheritdoc cref="LayoutWidget"/>
    protected override bool HasLink
    {
      get
      {
        return !string.IsNullOrEmpty(Widget.Link);
      }
    }

    /// <summary>
    /// Gets xml source.
    /// </summary>
    private Image Specific
    {
      get
      {
        return Widget.Specific.Item as Image;
      }
    }

    /// <summary>
    /// The pre render.
    /// </summary>
    public override void PreRender()
    {
      base.PreRender();
      // A bare width such as "20" becomes "20px", so the border rule in Render gets a valid CSS
      // length.
      this.Specific.Format.BorderWidth = LayoutHelper.NormalizeToPixels(this.Specific.Format.BorderWidth);
    }

    /// <summary>
    /// The render.
    /// </summary>
    /// <param name="b">
    /// The b.
    /// </param>
    /// <param name="info">
    /// The info.
    /// </param>
    public override void Render(StringBuilder b, CultureInfo info)
    {
      var styles = $"{GetBoundsStyle()} z-index:{this.ReBiasedZIndex}; " +
        $"border:{this.Specific.Format.BorderWidth} solid {this.Specific.Format.BorderColor}; " +
        $"opacity:{this.Specific.Format.Opacity};";
      var quirks = new Quirks();
      this.TooltipQuirk(quirks);
      this.LinkQuirk(quirks);

      // Needs Handler, which Bind assigns. The URL is built from the layout Id and the file name,
      // not from a file system path.
      var imagePath = this.Handler.WebImagePath(this.Specific.Picture.Source);

      b.Append($"<img class=\"{quirks.Classes}\" {quirks.Attributes} src=\"{imagePath}\" style=\"{styles}\"></img>");

      this.RenderCaption(b);
    }

    public override bool SaveBinaryImages(string imageFolder)
    {
      return this.Specific.Picture.SaveBinaryImage(imageFolder);
    }
  }
}
