/*
 * Helpers that turn XML widget definitions into renderable layout widgets and handle image files
 * for layouts. Bind picks a LayoutWidget subclass from the type of the widget's Specific.Item and
 * connects it to its LayoutHandler. NormalizeToPixels adds a "px" unit to bare numbers in CSS
 * sizes. SaveBinaryImage writes embedded image bytes into the layout's image folder, and its
 * result tells the caller whether the layout XML has changed and must be saved again.
 */
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  using System;
  using System.IO;
  using System.Text.RegularExpressions;
  using Dalvato.Go.Trace;
  using Dalvato.Go.BusinessObjects.Xml;
  using Common.Helpers;
  using Tools;

  using SysImage = System.Drawing.Image;

  /// <summary>
  /// Helper methods for layouts and their widgets.
  /// </summary>
  public static class LayoutHelper
  {
    /// <summary>
    /// The numeric only dimension.
    /// </summary>
    private static readonly Regex NumericOnlyDimension = new Regex(@"^\s*\d*[\.,]?\d*\s*$");

    /// <summary>
    /// Reuses a LayoutWidget already held in the widget's Tag; otherwise it creates one and gives
    /// it the widget and the handler.
    /// </summary>
    public static LayoutWidget Bind(this Widget widget, LayoutHandler handler)
    {
      // To avoid duplicate binding, the widget can keep tag to
      // it's related control (LayoutWidget).
      var layoutWidget = widget.Tag as LayoutWidget;

      if (layoutWidget == null)
      {
        // Only these six item types are mapped; for any other type layoutWidget stays null and
        // null is returned.
        switch (widget.Specific.Item)
        {
          case Label _:
            layoutWidget = new LayoutLabel();
            break;

          case Image _:
            layoutWidget = new LayoutImage();
            break;

          case DeviceStatus _:
            layoutWidget = new LayoutMultipleIcon { Source = LayoutMultipleIcon.SourceType.DeviceStatus };
            break;
          case ResourceDigital _:
            layoutWidget = new LayoutMultipleIcon { Source = LayoutMultipleIcon.SourceType.DigitalResource };
            break;

          case ResourceAnalog _:
            layoutWidget = new LayoutFillerBar();
            break;

          case Command _:
            // Adds a command button
            layoutWidget = new LayoutCommandButton();
            break;
        }

        // SetWidget runs before Handler is assigned, so the handler is not yet available inside
        // SetWidget.
        if (layoutWidget != null)
        {
          layoutWidget.SetWidget(widget);
          layoutWidget.Handler = handler;
        }
      }

      return layoutWidget;
    }

    internal static void CreateFile(string layoutFilePath)
    {
      // temporary initialization of simple layouts, just for testing xml saving and loading

      // creating label type of widgets
      var lbl = new Label();

      // creating image type of widgets
      var img = new global::Dalvato.Go.BusinessObjects.Xml.Image
      {
        Format =
          new ImageFormat
          {
            BorderColor = "#990000",
            BorderWidth = "20",
            Opacity = "0.8"
          },
        Picture = new ImageToExport { Source = "test.jpg" }
      };

      // creating a caption instance for Label type of widget
      var caption = new Caption
      {
        BackgroundColor = "#FF0000",
        Content = CaptionContent.Resource,
        Font = new Font { Color = "#FFFFFF" },
        Position = CaptionPosition.SouthWest,
        Size = "40;20",
        Text = "not relevant"
      };

      // adding a label type of widget
      var tmpWidget = new Widget
      {
        NumericId = 0,
        Specific = new WidgetType { Item = lbl },
        Position = "30;10",
        Resource = "INP40000-1",
        Size = "40;20",
        Tooltip = "This is a label tied to a resource",
        Device = "0.02:00",
        Caption = caption
      };

      // creating a caption instance for Image type of widget
      var captionImg = new Caption
      {
        BackgroundColor = "#FF33DD",
        Content = CaptionContent.Name,
        Font = new Font { Color = "#FFFFFF" },
        Position = CaptionPosition.SouthWest,
        Size = "80;20",
        Text = "not relevant"
      };

      // adding an image type of widget
      var tmpWidget1 = new Widget
      {
        NumericId = 1,
        Specific = new WidgetType { Item = img },
        Position = "160;150",
        Resource = "INP40000-1",
        Size = "50;50",
        Tooltip = "This is a pic",
        Device = "0.02:00",
        Caption = captionImg
      };

      // Title is set through a nested initializer, so it fills the Title object the Layout already
      // creates instead of assigning a new one.
      var tmpLayout = new Layout
      {
        Title =
          {
            Text = "New Title",
            Font = new Font(),
            Position = TitlePosition.TopLeft
          },
        Canvas = "800;600",
        BackgroundColor = "#FFDDFF",
        Refresh = "2s|10",
        Widgets = { tmpWidget, tmpWidget1 }
      };

      tmpLayout.SaveToFile(layoutFilePath);
      // Loading the file straight after saving it shows that the written XML can be read back; the
      // loaded result is discarded.
      Dalvato.Go.BusinessObjects.Xml.Layout.LoadFromFile(layoutFilePath);
      Dalvato.Go.Common.Helpers.FileSystemHelper.PrimalTrace("layout Saved");
    }

    public static string NormalizeToPixels(string dimension)
    {
      // The pattern accepts optional digits, at most one '.' or ',', more digits and surrounding
      // spaces. For example, " 12 " becomes "12px", "3,5" becomes "3,5px" and "1.5em" is returned
      // unchanged. A null dimension makes IsMatch throw.
      if (!NumericOnlyDimension.IsMatch(dimension))
      {
        return dimension;
      }

      return dimension.Trim() + "px";
    }

    internal static bool SaveBinaryImage(this ImageToExport image, string imageFolder)
    {
      // An empty Source gets a generated free file name even when there are no bytes to write, so
      // the name is kept in the XML object.
      image.Source = string.IsNullOrEmpty(image.Source) ? GetFirstAvailableImageNameCandidate(imageFolder) : image.Source;
      string exportPath = System.IO.Path.Combine(imageFolder, image.Source);

      if (image.Binary != null && image.Binary.Length > 0)
      {
        try
        {
          // Stops Source values such as "..\x" from writing outside the image folder; such images
          // keep their bytes, and false is returned.
          if (!IsWithinFolder(imageFolder, exportPath))
          {
            return false;
          }

          File.WriteAllBytes(exportPath, image.Binary);
          // Clearing the bytes means the saved XML refers to the file only, and later calls return
          // false.
          image.Binary = null;
          return true;
        }
        catch /* Don't care if can't save, it's a secondary function */
        {
        }
      }

      return false;
    }

    private static bool IsWithinFolder(string folder, string path)
    {
      // Adds exactly one trailing separator so that a folder "imgs" does not match a sibling such
      // as "imgs2". An empty folder means the current directory.
      string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
        .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
        + System.IO.Path.DirectorySeparatorChar;
      string fullPath = System.IO.Path.GetFullPath(path);
      return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Tries "loImg0", "loImg1" and so on, and returns the first name with no file in the folder;
    /// the names have no extension.
    /// </summary>
    private static string GetFirstAvailableImageNameCandidate(string imageFolder)
    {
      int i = 0;
      while (true)
      {
        var loExImgName = $"loImg{i}";
        if (!File.Exists(System.IO.Path.Combine(imageFolder, loExImgName)))
          return loExImgName;

        i++;
      }
    }
  }
}
