namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Threading;
  using Dalvato.Go.Backend.Api;
  using Dalvato.Go.Business.Network;
  using Dalvato.Go.Business.Parameters;
  using Dalvato.Go.Business.Permissions;
  using Dalvato.Go.BusinessObjects.Ids;
  using Dalvato.Go.BusinessObjects.Xml;
  using Common;
  using Common.Helpers;
  using Dalvato.Go.Common.DataTypes;
  using Constants;
  using Trace;

  using Font = Dalvato.Go.BusinessObjects.Xml.Font;
  using Image = System.Drawing.Image;

  /// <summary>
  /// The layout handler.
  /// </summary>
  public sealed class LayoutHandler : IDisposable
  {
    public readonly CultureInfo Culture = new CultureInfo("en-GB");
    public bool IsParameterReadingRequired;
    private const int LayoutsPermissionId = 117;
    private bool _disposed;
    private DeviceCoordinates _deviceCoordinates;
    /// <summary>
    /// Maps the layout's background size mode to the CSS class put on the canvas div in Render.
    /// </summary>
    private static readonly Map<ImageSizeMode, string> BackgroundClass = new Map<ImageSizeMode, string>(ImageSizeMode.Original, "center", new object[] { ImageSizeMode.Original, "center", ImageSizeMode.Zoom, "stretch", ImageSizeMode.Stretch, "zoom" });

    #region Static Operations

    /// <summary>
    /// Builds a handler and returns null on any failure, so callers must check the result. The
    /// steps run in a fixed order. The widget map must exist before aggregators are attached and
    /// z-indexes are re-biased. CreateWidgetMap also swaps a null layout for the error layout,
    /// which ExportImages then relies on.
    /// </summary>
    public static LayoutHandler Create(int id, string name, Layout layout)
    {
      try
      {
        var newHandler = new LayoutHandler { Id = id, Name = name, Layout = layout };
        newHandler.CreateWidgetMap();
        newHandler.CreateAggregatorMap();
        newHandler.ReBiasZIndexes();
        newHandler.ExportImages();
        return newHandler;
      }
      catch
      {
        return null;
      }
    }

    #endregion

    #region properties

    /// <summary>
    /// Gets a value indicating whether are layout write operations permitted.
    /// </summary>
    public bool AreLayoutWriteOperationsGranted { get; private set; }

    /// <summary>
    /// Gets or sets the device coordinates.
    /// </summary>
    /// <value>
    /// The device coordinates.
    /// </value>
    public DeviceCoordinates DeviceCoordinates
    {
      get
      {
        return this._deviceCoordinates;
      }

      set
      {
        // If this layout is not "DeviceScoped" then its widgets deos not reference the 'device' reference property
        // so its widgets don't need to read value coming from a scoped parameter.
        if (!this.IsDeviceScoped)
          value = null;

        // Even when the value was forced to null above, any assignment flags that parameters must
        // be read again.
        this._deviceCoordinates = value;
        this.IsParameterReadingRequired = true;
      }
    }

    /// <summary>
    /// Gets Id.
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this <see cref="LayoutHandler"/> is device scoped.
    /// </summary>
    /// <value>
    /// <c>true</c> if is device scoped; otherwise, <c>false</c>.
    /// </value>
    public bool IsDeviceScoped
    {
      get
      {
        return this.Layout.IsDeviceScoped;
      }
    }

    public bool IsReadingParameters { get; private set; }

    /// <summary>
    /// Gets the <see cref="LayoutWidget"/> with the given 1-based index.
    /// </summary>
    /// <returns>
    /// The <see cref="LayoutWidget"/> requested.
    /// </returns>
    /// <param name="index">
    /// The 1-based index of the widget.
    /// </param>
    public LayoutWidget this[int index]
    {
      get
      {
        // A missing index yields null instead of throwing.
        return !WidgetMap.Contains(index) ? null : WidgetMap[index];
      }
    }

    /// <summary>
    /// Gets Name.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Gets Pixels.
    /// </summary>
    public Size Size
    {
      get
      {
        // Canvas holds "width;height", so "800;600" gives 800x600, and an unparsable part falls
        // back to 640 or 480. A string with no ';' makes the second index throw.
        string[] pixels = this.Layout.Canvas.Split(';');
        int w = pixels[0].TryParse(640);
        int h = pixels[1].TryParse(480);
        return new Size(w, h);
      }
    }

    /// <summary>
    /// Gets the <see cref="LayoutWidget"/>s Widget map.
    /// </summary>
    public DelegatedKeyCollection<int, LayoutWidget> WidgetMap { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Aborts the reading parameters.
    /// </summary>
    public void AbortReadingParameters()
    {
      // This only clears the flag. A running ReadingParameters loop sees it at its next check and
      // stops.
      this.IsParameterReadingRequired = false;
    }

    /// <summary>
    /// Determinates if this layout handler fully supports the given device.
    /// </summary>
    /// <param name="device">
    /// Teh device to check.
    /// </param>
    /// <returns>
    /// Returns boolean, which tells if the whole layout fits the device.
    /// </returns>
    public bool DoesFullySupportDevice(IGeneralDevice device)
    {
      // An empty widget map counts as fully supporting every device.
      return this.WidgetMap.All(widget => widget.DoesSupportDevice(device));
    }

    /// <summary>
    /// Determinates if this layout handler partially supports (supports a part of widgets) the given device.
    /// </summary>
    /// <param name="device">
    /// Teh device to check.
    /// </param>
    /// <returns>
    /// Returns boolean, which tells if at least one widget of the layout fits the device.
    /// </returns>
    public bool DoesPartiallySupportDevice(IGeneralDevice device)
    {
      // An empty widget map supports no device.
      return this.WidgetMap.Any(widget => widget.DoesSupportDevice(device));
    }

    /// <summary>
    /// Determines if this layout's permission is enabled on the given provider, or true,
    /// when there is no permission set.
    /// </summary>
    /// <param name="provider">Provider for which to check the permission</param>
    /// <returns>True, if there is no permission set on this layout or if the permission is enabled.</returns>
    public bool EvaluatePermissionOn(IPermissionSettingProvider provider)
    {
      Permission permission = this.Permission;
      
      if (permission == null)
      {
        return true;
      }
      
      // The permission counts as granted only when EvaluateOn returns a positive value.
      return permission.EvaluateOn(provider) > 0;
    }

    /// <summary>
    /// Gets the full file system path for the corresponding image.
    /// </summary>
    /// <param name="fileName">
    /// The image file name
    /// </param>
    /// <returns>
    /// The file system full image path.
    /// </returns>
    public string FileSystemImagePath(string fileName)
    {
      return FileSystemHelper.Combine(this.ImagesFolder, fileName);
    }

    /// <summary>
    /// Gets compatibility of this layout with the device.
    /// </summary>
    /// <param name="device">
    /// The device.
    /// </param>
    /// <returns>
    /// The <see cref="float"/>, percent of widget supporting the device. 1 = 100% will support the device.
    /// </returns>
    public float GetCompatibilityPercent(IGeneralDevice device)
    {
      // Trivial widgets are left out of both the count and the ratio, e.g. 3 supported out of 4
      // non-trivial gives 0.75.
      var nonTrivial = this.WidgetMap.Where(w => !w.IsTrivial).ToList();
      var totalWidgets = nonTrivial.Count;

      var supportedWidgets = nonTrivial.Count(w => w.DoesSupportDevice(device));
      // With no non-trivial widgets the result is +Infinity, which PartitionDevices treats as
      // fully compatible.
      if (totalWidgets == 0)
      {
        return float.PositiveInfinity;
      }

      return 1f * supportedWidgets / totalWidgets;
    }

    /// <summary>
    /// Sorts devices by compatibility. A ratio of 1 or more goes to fullyCompatible, above 0 goes
    /// to partiallyCompatible, and 0 is dropped from both lists.
    /// </summary>
    public void PartitionDevices(
      IEnumerable<IGeneralDevice> devices,
      out List<IGeneralDevice> fullyCompatible,
      out List<IGeneralDevice> partiallyCompatible)
    {
      fullyCompatible = new List<IGeneralDevice>();
      partiallyCompatible = new List<IGeneralDevice>();

      foreach (var device in devices)
      {
        var compatibility = this.GetCompatibilityPercent(device);

        if (compatibility.CompareTo(1f) >= 0)
        {
          // Fully compatible
          fullyCompatible.Add(device);
        }
        else if (compatibility > 0f)
        {
          // Partially compatible
          partiallyCompatible.Add(device);
        }
      }
    }

    /// <summary>
    /// Reads the parameters.
    /// </summary>
    public void ReadingParameters()
    {
      // Nothing runs unless a start or a new DeviceCoordinates value asked for a read.
      if (!this.IsParameterReadingRequired)
      {
        return;
      }

      this.IsReadingParameters = true;

      TimeSpan halfSecond = TimeSpan.FromSeconds(1);

      // Only widgets with a parameter take part in the read.
      var coordinates =
        WidgetMap.Where(w => w.Parameter != null).Select(w => w.Parameter).ToList();

        // Read all parameters chunks with: - 5 per block, block each 1 second
        for (int i = 0; i < coordinates.Count; i += 5)
        {
          // Each pass reads at most 5 parameters, so 12 parameters are read as blocks of 5, 5 and
          // 2.
          DeviceParameterSession.ReadFromMoreSessions(coordinates.Skip(i).Take(5));
          // Checking right after the read lets an abort skip the pause.
          if (!this.IsParameterReadingRequired)
          {
            break;
          }

          Thread.Sleep(halfSecond);

          // Looking for quits here allows for smooth stop in the middle of a large layout,
          // avoiding most reading (network) overhead.
          if (!this.IsParameterReadingRequired)
          {
            break;
          }
        }

        this.IsReadingParameters = false;
    }

    /// <summary>
    /// Renders the html.
    /// </summary>
    /// <param name="culture">ui culture <see cref="CultureInfo"/></param>
    /// <returns>
    /// The html.
    /// </returns>
    public string Render(CultureInfo culture)
    {
      // The title font size must be normalised before GetCaptionTextStyle builds the style.
      this.PreRender();
      var builder = new StringBuilder();
      this.RenderLayoutProperties(builder);
      string backgroundClass = BackgroundClass[this.Layout.BackgroundSizeMode];
      // Only for the Original mode, an image larger than the canvas in either dimension switches
      // to the Zoom class. If the image cannot be loaded, the class stays unchanged.
      if (this.Layout.HasBackground && this.Layout.BackgroundSizeMode == ImageSizeMode.Original)
      {
        // Check if the image surpasses the canvas dimensions:
        try
        {
          // The path matches ImagesFolder: the layout folder, then a subfolder named after the
          // layout.
          using (Image image = Image.FromFile(FileSystemHelper.Combine(Paths.LayoutFolder, this.Name, this.Layout.Background.Source)))
          {
            var imgSize = image.PhysicalDimension;
            if (imgSize.Height > this.Size.Height || imgSize.Width > this.Size.Width)
            {
              // The image would be better rendered as stretched:
              backgroundClass = BackgroundClass[ImageSizeMode.Zoom];
            }
          }
        }
        catch (Exception)
        {
        }
     }

      var backgroundImage = this.Layout.HasBackground ? " background-image:url('" + this.WebImagePath(this.Layout.Background.Source) + "');" : string.Empty;

      // The canvas div stays open until the title and all widgets are appended, and is closed
      // after the loop.
      builder.Append("<div id=\"layoutCanvas\" name=\"layoutCanvas\" style=\"width:" + this.Width + "; height:" + this.Height + "; background-color:" + this.Layout.BackgroundColor + ";" + backgroundImage + "\" class=\"" + backgroundClass + "\">");
      this.RenderTitle(builder);
      foreach (LayoutWidget widget in this.WidgetMap)
      {
        // Each widget is pre-rendered immediately before it writes its markup.
        widget.PreRender();
        widget.Render(builder, culture);
      }

      builder.AppendLine("</div>");
      return builder.ToString();
    }

    public void SetLayoutReadWritePermission(IPermissionSettingProvider provider)
    {
      // If this permission id is unknown, the write flag keeps its previous value, which is false
      // by default.
      var permission = UserPermissions.Instance.GetPermission(LayoutsPermissionId);

      if (permission == null)
      {
        return;
      }

      this.AreLayoutWriteOperationsGranted = permission.EvaluateOn(provider) > 0;
    }

    /// <summary>
    /// Starts the reading parameters.
    /// </summary>
    public void StartReadingParameters()
    {
      // A read already in progress is not started twice.
      if (this.IsReadingParameters)
      {
        return;
      }
      
      // This must be set before scheduling, or ReadingParameters would return at once.
      this.IsParameterReadingRequired = true;

      Activity.YouHaveTwoMinutes("Loading parameters for " + this.Name, new Action(this.ReadingParameters), null);
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent string representation.
    /// </summary>
    /// <returns>
    /// The <see cref="string"/>.
    /// </returns>
    public override string ToString()
    {
      // A null or empty name shows as "<unnamed>".
      return !string.IsNullOrEmpty(this.Name) ? this.Name : "<unnamed>";
    }

    /// <summary>
    /// Gets the image path for the web.
    /// </summary>
    /// <param name="fileName">
    /// The relative file name.
    /// </param>
    /// <returns>
    /// The complete path of the image.
    /// </returns>
    public string WebImagePath(string fileName)
    {
      return HttpUtilityForLayout.ImagePath(this.Id, fileName);
    }

    /// <inheritdoc cref="IDisposable"/>
    public void Dispose()
    {
      // The read is aborted first so a running read loop stops at its next check.
      this.AbortReadingParameters();
      this.Dispose(true);
    }

    #region Private properties

    /// <summary>
    /// Gets FilePath.
    /// </summary>
    private string FilePath
    {
      get
      {
        // The layout XML sits in the layout folder as "<Name>.xml", beside the images folder
        // "<Name>".
        return FileSystemHelper.Combine(Paths.LayoutFolder, this.Name + ".xml");
      }
    }

    /// <summary>
    /// Gets Height.
    /// </summary>
    private string Height
    {
      get
      {
        return string.Format("{0}px", this.Size.Height);
      }
    }

    public string ImagesFolder
    {
      get
      {
        return FileSystemHelper.Combine(Paths.LayoutFolder, this.Name);
      }
    }

    /// <summary>
    /// Gets Layout.
    /// </summary>
    private Layout Layout { get; set; }

    /// <summary>
    /// Gets Permission.
    /// </summary>
    public Permission Permission
    {
      get
      {
        // The kind string is looked up first in LayoutBase, then in LayoutAlternative. A null or
        // unknown kind gives null, which EvaluatePermissionOn treats as granted.
        string kind = this.Layout.Permission;

        if (kind == null)
        {
          return null;
        }

        if (PermissionIds.LayoutBase.ContainsA(kind))
        {
          return UserPermissions.Instance.GetPermission(PermissionIds.LayoutBase[kind]);
        }

        if (PermissionIds.LayoutAlternative.ContainsA(kind))
        {
          return UserPermissions.Instance.GetPermission(PermissionIds.LayoutAlternative[kind]);
        }

        return null;
      }
    }

    /// <summary>
    /// Gets TitleAlign.
    /// </summary>
    private string TitleAlign
    {
      get
      {
        // Any position not listed throws, which makes Render fail.
        switch (this.Layout.Title.Position)
        {
          case TitlePosition.TopCenter:
          case TitlePosition.BottomMiddle:
          case TitlePosition.OverWriteMiddle:
            return "center";
          case TitlePosition.TopLeft:
            return "left";
          case TitlePosition.TopRight:
            return "right";
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Gets TitleVerticalAlign.
    /// </summary>
    private string TitleVerticalAlign
    {
      get
      {
        // This must cover the same positions as TitleAlign, or the title style throws.
        switch (this.Layout.Title.Position)
        {
          case TitlePosition.TopCenter:
          case TitlePosition.OverWriteMiddle:
            return "top";

          case TitlePosition.BottomMiddle:
            return "bottom";
          case TitlePosition.TopLeft:
          case TitlePosition.TopRight:
            return "middle";
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Gets Width.
    /// </summary>
    private string Width
    {
      get
      {
        return string.Format("{0}px", this.Size.Width);
      }
    }

    #endregion

    #region Private methods

    private void CreateAggregatorMap()
    {
      foreach (var aggregator in this.Layout.Aggregators)
      {
        foreach (var match in aggregator.Widgets)
        {
          int id;

          // Aggregators name widgets by id as text, and non-numeric entries are skipped.
          if (int.TryParse(match, out id))
          {
            this.WidgetMap[id]?.SetAggregator(aggregator); // NOSONAR
          }
        }
      }
    }

    /// <summary>
    /// Creates a layout map (collection) by mapping widget nodes from layout file (via widget handles) to widget elements.
    /// </summary>
    private void CreateWidgetMap()
    {
      // Widgets are keyed by their Key.
      this.WidgetMap = new DelegatedKeyCollection<int, LayoutWidget>(l => l.Key);

      // If the layout is invalid, create an error message
      if (this.Layout == null)
      {
        // A null layout is replaced with the error layout so the remaining creation steps and
        // Render still have content.
        this.Layout = GetErrorMessageLayout();
      }

      // Create widgets based on xml data
      foreach (LayoutWidget proceededWidget in this.Layout.Widgets.Select(widget => widget.Bind(this)))
      {
        // The first widget with a given key wins. Later duplicates are only traced and are not
        // rendered.
        if (!this.WidgetMap.Contains(proceededWidget.Key))
        {
          this.WidgetMap.Add(proceededWidget);
        }
        else
        {
          Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Layout), string.Format("Duplicate ID ({0}) in layout {1}.", proceededWidget.Key, this.Name));
        }
      }
    }

    /// <summary>
    /// The dispose.
    /// </summary>
    /// <param name="disposing">
    /// The disposing.
    /// </param>
    private void Dispose(bool disposing)
    {
      // Repeated calls do nothing after the first.
      if (this._disposed)
      {
        return;
      }

      if (disposing)
      {
        foreach (LayoutWidget widget in this.WidgetMap)
        {
          widget.Dispose();
        }
      }

      this._disposed = true;
    }

    private void ExportImages()
    {
      // The images folder is created before any image is written into it.
      FileSystemHelper.EnsureExists(this.ImagesFolder);

      bool layoutChanged = false;

      // Enable "auto-export" for old layouts:
      if (this.Layout.HasBackgoundBinary)
      {
        // Using "|=" keeps one extraction from short-circuiting the rest and records whether any
        // image was written.
        layoutChanged |= this.Layout.Background.SaveBinaryImage(this.ImagesFolder);
      }

      foreach (var proceededWidget in this.Layout.Widgets.Select(widget => widget.Bind(this)))
      {
        layoutChanged |= proceededWidget.SaveBinaryImages(this.ImagesFolder);
      }

      // Save the layout if any image has been extracted:
      if (layoutChanged)
      {
        // The layout is saved again so the file no longer carries the exported binaries, which
        // SaveBinaryImage cleared.
        this.Layout.SaveToFile(this.FilePath);
      }
    }

    private string GetCaptionTextStyle()
    {
      var titleElement = this.Layout.Title;
      var formatString = $"color:{titleElement.Font.Color}; " +
        $"font-family:{titleElement.Font.Family}; " +
        $"font-size:{titleElement.Font.Size}; " +
        $"font-style:{titleElement.Font.Style}; " +
        $"font-weight:{titleElement.Font.Weight}; " +
        $"text-decoration:{titleElement.Font.TextDecoration}; " +
        $"text-align:{this.TitleAlign}; " +
        $"vertical-align:{this.TitleVerticalAlign}; ";

      return formatString;
    }

    /// <summary>
    /// The pre render.
    /// </summary>
    private void PreRender()
    {
      // This changes the layout object itself. A bare "12" becomes "12px", and a second call
      // leaves "12px" as it is.
      this.Layout.Title.Font.Size = LayoutHelper.NormalizeToPixels(this.Layout.Title.Font.Size);
    }

    /// <summary>
    /// Re-bias the z-indexes. This guarantees that there's a well-ordered sequence of z-indexes.
    /// </summary>
    private void ReBiasZIndexes()
    {
      // Numbering starts at 2 and gives consecutive values in FineZIndex order. OrderBy is stable,
      // so ties keep map order.
      int reBiasedCount = 2;
      foreach (LayoutWidget widget in this.WidgetMap.OrderBy(w => w.FineZIndex))
      {
        widget.SetReBiasedZIndex(reBiasedCount++);
      }
    }

    private void RenderLayoutProperties(StringBuilder b)
    {
      // Fixed labels go through Sanitize before they are placed into the HTML.
      b.Append("<label id=\"labelLoading\" name=\"labelLoading\">" + "Refreshing...".Sanitize() + "</label>");
      var styleHideDiv = "display:none";
      b.Append("<div id=\"layoutProperties\" name=\"layoutProperties\" style=\"" + styleHideDiv + "\">");
      b.Append("<label>" + "Properties".Sanitize() + "</label>");
      b.Append("<input type=\"button\" id=\"buttonRebuild\" name=\"buttonRebuild\" value=\"" + "Rebuild".Sanitize() + "\" onclick=\"rebuild()\"/>");
      b.Append("<hr/>");
      b.Append("<label>" + "ID:".Sanitize() + "</label>");
      b.Append($"<input type=\"text\" id=\"layoutId\" name=\"layoutId\" value=\"{this.Id}\" style=\"width:50px;\"/>");
      b.Append("<label>" + "Chevron:".Sanitize() + "</label>");
      b.Append($"<input type=\"text\" id=\"layoutChevron\" name=\"layoutChevron\" value=\"{this.Layout.PollChevron}\" style=\"width:50px;\"/>");
      b.Append($"<input type=\"hidden\" id=\"layoutMaxKey\" name=\"layoutMaxKey\" value=\"{this.Layout.Indexes.Max}\"/>");
      // These texts use the fixed en-GB Culture field, not the culture passed to Render.
      string waitingText = Constants.DictionaryConstants.RETRIEVING_DATA[this.Culture] + "...";
      b.Append("<input type=\"hidden\" id=\"layoutWaitingText\" name=\"layoutWaitingText\" value=\"" + waitingText.Sanitize() + "\"/>");
      b.Append("<input type=\"hidden\" id=\"layoutTimeoutText\" name=\"layoutTimeoutText\" value=\"" + Constants.DictionaryConstants.WARNING[this.Culture].Sanitize() + "\"/>");
      b.Append("<br/>");
      b.Append("<label>" + "Refresh (ms):".Sanitize() + "</label>");
           b.Append($"<input type=\"text\" id=\"layoutPollTime\" name=\"layoutPollTime\" value=\"{this.Layout.PollTime.NoLessThan(5000)}\" style=\"width:50px;\"/>");
      b.Append("<input type=\"button\" id=\"layoutSetProperties\" name=\"layoutSetProperties\" value=\"" + "Set".Sanitize() + "\" onclick=\"loadProperties()\"/>");
      b.Append("</div>");
    }

    private void RenderTitle(StringBuilder b)
    {
      var titleStyle = this.GetCaptionTextStyle();
      // Only the title text is sanitised; the style comes from layout values.
      b.Append("<div id=\"layoutTitle\"><label style=\"" + titleStyle + "\">" + this.Layout.Title.Text.Sanitize() + "</label></div>");
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Returns a layout with an error message string - to be displayed where a layout is not found.
    /// </summary>
    /// <returns>
    /// The <see cref="Layout"/>.
    /// </returns>
    private static Layout GetErrorMessageLayout()
    {
      // This is the fallback for a null layout: a 640x480 canvas holding one label widget with id
      // "0".
      var layout = new Layout
      {
        Canvas = "640;480",
        Refresh = "1000s",
        BackgroundColor = "#CCCCCC"
      };

      var widget = new Widget
      {
        Id = "0",
        Specific = new WidgetType { Item = new Label() },
        Size = "200;40",
        Position = "220;20",
        Caption = new Caption
        {
          BackgroundColor = "#FF0000",
          Text = "Error loading the layout.",
          Font = new Font
          {
            Color = "#FFFFFF",
            Weight = CssFontWeight.Bold
          }
        }
      };

      layout.Widgets.Add(widget);

      return layout;
    }

    #endregion

    #endregion
  }
}
