/*
 * Turns XML layout definitions into widget objects that render the layout as HTML.
 * LayoutHandler.Create wraps a layout, or an error-message layout when none is given, and binds
 * each XML widget through LayoutHelper.Bind. It then attaches aggregators, assigns z-indexes and
 * writes embedded image bytes into the layout's image folder, saving the XML again when any bytes
 * were written. Render emits the hidden properties panel, the canvas div, the title and each
 * widget's markup. Parameter reading runs in batches of five and stops when
 * IsParameterReadingRequired is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Font = Dalvato.Go.BusinessObjects.Xml.Font;
using Image = System.Drawing.Image;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	public static class LayoutHelper
	{
		/// <summary>
		/// Builds a fixed sample layout with one label and one image widget, writes it to
		/// layoutFilePath and reads it back, so a serialization or parsing error shows up here as
		/// an exception.
		/// </summary>
		internal static void CreateFile(string layoutFilePath)
		{
			var label = new BusinessObjects.Xml.Label();
			var image = new BusinessObjects.Xml.Image
			{
				Format = new ImageFormat
				{
					BorderColor = "#990000",
					BorderWidth = "20",
					Opacity = "0.8"
				},
				Picture = new ImageToExport { Source = "test.jpg" }
			};

			var labelLayout1Caption = new Caption
			{
				BackgroundColor = "#FF0000",
				Content = CaptionContent.ResourceValue,
				Font = new Font { Color = "#FFFFFF" },
				Position = CaptionPosition.Top,
				Size = "40;20",
				Text = "not relevant"
			};

			var imageLayout1Caption = new Caption
			{
				BackgroundColor = "#FF33DD",
				Content = CaptionContent.PlainText,
				Font = new Font { Color = "#FFFFFF" },
				Position = CaptionPosition.Top,
				Size = "80;20",
				Text = "not relevant"
			};

			var labelLayout1 = new Widget
			{
				NumericId = 0,
				Specific = new WidgetType { Item = label },
				Position = "30;10",
				Resource = "INP40000-1",
				Size = "40;20",
				Tooltip = "This is a label tied to a resource",
				Device = "0.02:00",
				Caption = labelLayout1Caption
			};
			var imageLayout1 = new Widget
			{
				NumericId = 1,
				Specific = new WidgetType { Item = image },
				Position = "160;150",
				Resource = "INP40000-1",
				Size = "50;50",
				Tooltip = "This is a pic",
				Device = "0.02:00",
				Caption = imageLayout1Caption
			};
			// Canvas holds "width;height" in pixels and is split on ';' by LayoutHandler.Size, so
			// this gives an 800x600 canvas.
			var layout = new BusinessObjects.Xml.Layout
			{
				Title = { Text = "New Title", Font = new Font(), Position = TitlePosition.Left },
				Canvas = "800;600",
				BackgroundColor = "#FFDDFF",
				Refresh = "2s|10"
			};
			layout.Widgets.Add(labelLayout1);
			layout.Widgets.Add(imageLayout1);

			layout.SaveToFile(layoutFilePath);

			layout = BusinessObjects.Xml.Layout.LoadFromFile(layoutFilePath);
			FileSystemHelper.PrimalTrace("layout Saved");
		}

		/// <summary>
		/// Reuses a LayoutWidget already held in widget.Tag; otherwise picks a wrapper class from
		/// the runtime type of Specific.Item. An item type with no case returns null, and SetWidget
		/// and Handler are set only on a newly created wrapper.
		/// </summary>
		public static LayoutWidget Bind(this Widget widget, LayoutHandler handler)
		{
			LayoutWidget layoutWidget = widget.Tag as LayoutWidget;
			if (layoutWidget == null)
			{
				switch (widget.Specific.Item)
				{
					case BusinessObjects.Xml.Label label:
						layoutWidget = new LayoutLabel();
						break;
					case BusinessObjects.Xml.Image _:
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
					case BusinessObjects.Xml.Command _:
						layoutWidget = new LayoutCommandButton();
						break;
				}

				if (layoutWidget != null)
				{
					layoutWidget.SetWidget(widget);
					layoutWidget.Handler = handler;
				}
			}

			return layoutWidget;
		}

		/// <summary>
		/// Adds "px" only to plain numbers: "12" becomes "12px" and " 1.5 " becomes "1.5px", while
		/// "12pt" or "2em" come back unchanged. A value that already ends in "px" no longer
		/// matches, so normalizing twice changes nothing.
		/// </summary>
		public static string NormalizeToPixels(string dimension)
			=> NumericOnlyDimension.IsMatch(dimension) ? dimension.Trim() + "px" : dimension;

		/// <summary>
		/// Gives the image a free file name before the byte check, so Source is filled in even when
		/// nothing is written. Returns true only when bytes were written. Binary is then cleared so
		/// that only the file name stays on the object. Any exception, and any path that resolves
		/// outside imageFolder, returns false.
		/// </summary>
		internal static bool SaveBinaryImage(this ImageToExport image, string imageFolder)
		{
			image.Source = string.IsNullOrEmpty(image.Source) ? GetFirstAvailableImageNameCandidate(imageFolder) : image.Source;
			string imagePath = Path.Combine(imageFolder, image.Source);
			try
			{
				if (image.Binary == null || image.Binary.Length == 0) return false;
				if (!IsInsideFolder(imageFolder, imagePath)) return false;
				File.WriteAllBytes(imagePath, image.Binary);
				image.Binary = null;
			}
			catch
			{
				DebugHelper.Break();
				return false;
			}

			return true;
		}

		private static bool IsInsideFolder(string folder, string path)
		{
			// An empty folder stands for the current directory. The trailing separator stops
			// "C:\img" from accepting "C:\img2\a.jpg" through a bare prefix match. The comparison
			// ignores case.
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}

			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Tries "loImg0", "loImg1" and so on, with no extension, and returns the first name that
		/// has no file in imageFolder.
		/// </summary>
		private static string GetFirstAvailableImageNameCandidate(string imageFolder)
		{
			int index = 0;
			while (true)
			{
				string imageFileName = $"{"loImg"}{index}";
				if (!File.Exists(Path.Combine(imageFolder, imageFileName))) return imageFileName;
				index++;
			}
		}

		/// <summary>
		/// Matches optional digits, at most one '.' or ',' and optional digits, with surrounding
		/// whitespace allowed, so "1,5" counts as numeric too.
		/// </summary>
		private static readonly Regex NumericOnlyDimension = new Regex(@"^\s*\d*[\.,]?\d*\s*$");
	}

	public class LayoutHandler : IDisposable
	{
		/// <summary>
		/// Acts as the stop flag for ReadingParameters. Clearing it ends the batch loop at its next
		/// check.
		/// </summary>
		public bool IsParameterReadingRequired;

		/// <summary>
		/// Used for the dictionary lookups in RenderLayoutProperties. Render's culture argument is
		/// passed only to the widgets.
		/// </summary>
		public CultureInfo Culture = new CultureInfo("en-GB");

		/// <summary>
		/// Creates an instance of <see cref="LayoutHandler"/>.
		/// </summary>
		/// <param name="id">The ID of the layout.</param>
		/// <param name="name">The name of the layout (normally the file name without the extension).</param>
		/// <param name="layout">The XML-defined layout to be rendered.</param>
		public static LayoutHandler Create(int id, string name, BusinessObjects.Xml.Layout layout)
		{
			// The order matters. CreateWidgetMap replaces a null layout and fills WidgetMap, which
			// the aggregator and z-index steps read. ExportImages then saves the bound widgets'
			// images. Any exception makes Create return null instead of throwing.
			try
			{
				var me = new LayoutHandler
				{
					Id = id,
					Name = name,
					Layout = layout
				};

				me.CreateWidgetMap();
				me.CreateAggregatorMap();
				me.ReBiasZIndexes();
				me.ExportImages();

				return me;
			}
			catch
			{
				return null;
			}
		}

		public bool AreLayoutWriteOperationsGranted { get; private set; }

		public DeviceCoordinates DeviceCoordinates
		{
			get => _deviceCoordinates;
			// Layouts that are not device-scoped always store null. Any assignment flags that
			// parameters must be read again.
			set
			{
				if (!IsDeviceScoped) value = null;
				_deviceCoordinates = value;
				IsParameterReadingRequired = true;
			}
		}

		public int Id { get; private set; }
		public bool IsDeviceScoped => Layout.IsDeviceScoped;

		public bool IsReadingParameters { get; private set; }

		/// <summary>
		/// Returns null for an index with no widget instead of throwing.
		/// </summary>
		public LayoutWidget this[int index] => WidgetMap.Contains(index) ? WidgetMap[index] : null;

		public string Name { get; private set; }

		public Size Size
		{
			get
			{
				// For Canvas "800;600" this gives 800x600, with 640 and 480 passed to TryParse as
				// fallbacks. A canvas string without ';' makes index 1 throw.
				var width = Layout.Canvas.Split(';')[0].TryParse(640);
				var height = Layout.Canvas.Split(';')[1].TryParse(480);

				return new Size(width, height);
			}
		}

		public DelegatedKeyCollection<int, LayoutWidget> WidgetMap { get; private set; }

		public void AbortReadingParameters()
		{
			IsParameterReadingRequired = false;
		}

		/// <summary>
		/// A layout with no widgets counts as fully supporting every device, because All is true on
		/// an empty sequence.
		/// </summary>
		public bool DoesFullySupportDevice(IGeneralDevice device)
		{
			return WidgetMap.All(widget => widget.DoesSupportDevice(device));
		}

		/// <summary>
		/// A layout with no widgets never partially supports a device, because Any is false on an
		/// empty sequence.
		/// </summary>
		public bool DoesPartiallySupportDevice(IGeneralDevice device)
		{
			return WidgetMap.Any(widget => widget.DoesSupportDevice(device));
		}

		/// <summary>
		/// A layout with no resolvable permission is always allowed. Otherwise a positive
		/// EvaluateOn result grants access.
		/// </summary>
		public bool EvaluatePermissionOn(IPermissionSettingProvider provider)
		{
			Permission permission = Permission;
			if (permission == null) return true;
			return permission.EvaluateOn(provider) > 0;
		}

		public string FileSystemImagePath(string fileName) => FileSystemHelper.Combine(ImagesFolder, fileName);

		/// <summary>
		/// Only non-trivial widgets count. For example, 3 supported out of 4 gives 0.75.
		/// </summary>
		public float GetCompatibility(IGeneralDevice device)
		{
			var widgets = WidgetMap.Where(w => !w.IsTrivial).ToList();
			int numWidgets = widgets.Count;

			// if there are no widgets, well, let's assign as maximum compatibility
			if (numWidgets == 0) return float.PositiveInfinity;

			// With no non-trivial widgets the early return above gives positive infinity, which
			// PartitionDevices places in the fully compatible list.
			int numSupportedWidgets = widgets.Count(w => w.DoesSupportDevice(device));

			return 1.0f * numSupportedWidgets / numWidgets;
		}

		/// <summary>
		/// A compatibility of 1 or more means fully compatible, and a value above 0 means partially
		/// compatible. Devices scoring 0 go into neither list.
		/// </summary>
		public void PartitionDevices(IEnumerable<IGeneralDevice> devices, out List<IGeneralDevice> fullyCompatible, out List<IGeneralDevice> partiallyCompatible)
		{
			fullyCompatible = new List<IGeneralDevice>();
			partiallyCompatible = new List<IGeneralDevice>();
			foreach (IGeneralDevice device in devices)
			{
				float compatibility = GetCompatibility(device);
				if (compatibility >= 1) { fullyCompatible.Add(device); }
				else if (compatibility > 0) { partiallyCompatible.Add(device); }
			}
		}

		/// <summary>
		/// Reads widget parameters five at a time with a one-second pause between batches. For
		/// example, 12 parameters are read as batches of 5, 5 and 2. The stop flag is checked after
		/// each read and after each pause, so an abort waits at most one batch or one pause.
		/// IsReadingParameters keeps StartReadingParameters from starting a second loop.
		/// </summary>
		public void ReadingParameters()
		{
			if (!IsParameterReadingRequired) return;
			IsReadingParameters = true;
			TimeSpan readingDelay = TimeSpan.FromSeconds(1);
			List<DeviceParameterAbstractInstance> bullets = WidgetMap.Where(w => w.Parameter != null).Select(w => w.Parameter).ToList();

			for (int i = 0; i < bullets.Count; i += 5)
			{
				DeviceParameterSession.ReadFromMoreSessions(bullets.Skip(i).Take(5));
				if (!IsParameterReadingRequired)
				{
					break;
				}

				Thread.Sleep(readingDelay);
				if (!IsParameterReadingRequired)
				{
					break;
				}
			}

			IsReadingParameters = false;
		}

		private static readonly Map<ImageSizeMode, string> BackgroundClass
			= new Map<ImageSizeMode, string>(ImageSizeMode.Center, "center",
				ImageSizeMode.Center, "center",
				ImageSizeMode.Stretch, "stretch",
				ImageSizeMode.Zoom, "zoom");

		/// <summary>
		/// Normalizes the title font, then writes the properties panel, the canvas div with its
		/// size, color and background, the title, and each widget in WidgetMap order. It closes the
		/// canvas div last.
		/// </summary>
		public string Render(CultureInfo culture)
		{
			PreRender();

			var b = new StringBuilder();
			RenderLayoutProperties(b);
			string bgClass = BackgroundClass[Layout.BackgroundSizeMode];
			// A centered background that is larger than the canvas in either dimension is switched
			// to the stretch class. If the image cannot be opened, the center class is kept.
			if (Layout.HasBackground && Layout.BackgroundSizeMode == ImageSizeMode.Center)
			{
				try
				{
					string path = FileSystemHelper.Combine(Paths.LayoutFolder, Name, Layout.Background.Source);
					using (var image = Image.FromFile(path))
					{
						var physicalDimension = image.PhysicalDimension;

						if (physicalDimension.Height > Size.Height || physicalDimension.Width > Size.Width)
						{
							bgClass = BackgroundClass[ImageSizeMode.Stretch];
						}
					}
				}
				catch (Exception)
				{
					DebugHelper.Break();
				}
			}

			// The background URL is built from the layout's web image path and URL-encoded, so
			// file names with spaces still resolve.
			string bgImage = Layout.HasBackground ? " background-image:url('" + HttpUtility.ToUrlEncodedPath(WebImagePath(Layout.Background.Source)) + "');" : string.Empty;
			b.Append($"<div id=\"layoutCanvas\" name=\"layoutCanvas\" style=\"width:{Width}; height:{Height}; background-color:{Layout.BackgroundColor};{bgImage}\" class=\"{bgClass}\">");

			RenderTitle(b);

			foreach (LayoutWidget widget in WidgetMap)
			{
				widget.PreRender();
				widget.Render(b, culture);
			}

			b.AppendLine("</div>");
			return b.ToString();
		}

		public void SetLayoutReadWritePermission(IPermissionSettingProvider provider)
		{
			// If the permission is not found, AreLayoutWriteOperationsGranted keeps its previous
			// value, which is false until a lookup succeeds.
			Permission permission = UserPermissions.Instance.GetPermission(117);
			if (permission == null) return;
			AreLayoutWriteOperationsGranted = permission.EvaluateOn(provider) > 0;
		}

		/// <summary>
		/// Does nothing while a read is already running. Otherwise it sets the flag and hands
		/// ReadingParameters to Activity.YouHaveTwoMinutes under a descriptive label.
		/// </summary>
		public void StartReadingParameters()
		{
			if (IsReadingParameters) return;
			IsParameterReadingRequired = true;
			Activity.YouHaveTwoMinutes($"Loading parameters for {Name}", ReadingParameters);
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(Name) ? "<unnamed>" : Name;
		}

		/// <summary>
		/// The browser-side counterpart of ImagesFolder: images are served from
		/// /bin/Layouts/{Name}/.
		/// </summary>
		public string WebImagePath(string fileName) => "/bin/Layouts/" + Name + "/" + fileName;

		/// <summary>
		/// Substituted by CreateWidgetMap when no layout was supplied. It shows one bold
		/// white-on-red label saying the layout failed to load.
		/// </summary>
		private static BusinessObjects.Xml.Layout GetErrorMessageLayout()
		{
			var layout = new BusinessObjects.Xml.Layout { Canvas = "640;480", Refresh = "1000s", BackgroundColor = "#CCCCCC" };
			var widget = new Widget
			{
				Id = "0",
				Specific = new WidgetType { Item = new BusinessObjects.Xml.Label() },
				Size = "200;40",
				Position = "220;20",
				Caption = new Caption
				{
					BackgroundColor = "#FF0000",
					Text = "Error loading the layout.",
					Font = new Font { Color = "#FFFFFF", Weight = CssFontWeight.Bold }
				}
			};

			layout.Widgets.Add(widget);
			return layout;
		}

		private string FilePath => FileSystemHelper.Combine(Paths.LayoutFolder, Name + ".xml");

		private string Height => $"{Size.Height}px";

		public string ImagesFolder => FileSystemHelper.Combine(Paths.LayoutFolder, Name);

		private BusinessObjects.Xml.Layout Layout { get; set; }

		/// <summary>
		/// Resolves the layout's permission key through LayoutBase first and LayoutAlternative
		/// second. A null or unknown key yields null, which EvaluatePermissionOn treats as allowed.
		/// </summary>
		public Permission Permission
		{
			get
			{
				var key = Layout.Permission;
				if (key == null) return null;
				if (PermissionIds.LayoutBase.ContainsA(key))
				{
					return UserPermissions.Instance.GetPermission(PermissionIds.LayoutBase[key]);
				}

				if (PermissionIds.LayoutAlternative.ContainsA(key))
				{
					return UserPermissions.Instance.GetPermission(PermissionIds.LayoutAlternative[key]);
				}

				return null;
			}
		}

		/// <summary>
		/// Maps the title position to CSS text-align. Left and Right align the text to that side,
		/// and the other positions center it.
		/// </summary>
		private string TitleAlign
		{
			get
			{
				switch (Layout.Title.Position)
				{
					case TitlePosition.None:
					case TitlePosition.Top:
					case TitlePosition.Bottom:
						return "center";
					case TitlePosition.Left:
						return "left";
					case TitlePosition.Right:
						return "right";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Maps the title position to CSS vertical-align. Side positions are vertically centered.
		/// </summary>
		private string TitleVerticalAlign
		{
			get
			{
				switch (Layout.Title.Position)
				{
					case TitlePosition.None:
					case TitlePosition.Top:
						return "top";
					case TitlePosition.Bottom:
						return "bottom";
					case TitlePosition.Left:
					case TitlePosition.Right:
						return "middle";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private string Width => $"{Size.Width}px";

		private DeviceCoordinates _deviceCoordinates;

		private bool _disposed;

		/// <summary>
		/// Links each aggregator to the widgets it lists. Ids that are not integers are skipped,
		/// and the null-conditional call skips a lookup that yields no widget.
		/// </summary>
		private void CreateAggregatorMap()
		{
			foreach (Aggregator aggregator in Layout.Aggregators)
			{
				foreach (string wId in aggregator.Widgets)
				{
					if (!int.TryParse(wId, out int id)) continue;
					LayoutWidget widget = WidgetMap[id];
					widget?.SetAggregator(aggregator);
				}
			}
		}

		/// <summary>
		/// WidgetMap is keyed by LayoutWidget.Key. When two widgets share a key, the first one
		/// bound is kept and each later one only produces a warning trace.
		/// </summary>
		private void CreateWidgetMap()
		{
			WidgetMap = new DelegatedKeyCollection<int, LayoutWidget>(l => l.Key);
			if (Layout == null) Layout = GetErrorMessageLayout();
			var ids = Layout.Widgets.Select(w => w.NumericId).Distinct();
			bool thereAreDuplicates = ids.Count() < Layout.Widgets.Count;

			if (thereAreDuplicates)
			{
				DebugHelper.Break();
			}

			foreach (LayoutWidget widget in Layout.Widgets.Select(widget => widget.Bind(this)))
			{
				if (!WidgetMap.Contains(widget.Key))
				{
					WidgetMap.Add(widget);
				}
				else
				{
					Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Layout), $"Duplicate ID ({widget.Key}) in layout {Name}.");
				}
			}
		}

		public void Dispose()
		{
			AbortReadingParameters();
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The _disposed flag makes repeated Dispose calls harmless. Widgets are disposed only on
		/// the explicit path.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_disposed) return;
			if (disposing)
			{
				foreach (LayoutWidget widget in WidgetMap)
					widget.Dispose();
			}

			_disposed = true;
		}

		/// <summary>
		/// Uses |= so that a single successful image save is enough to rewrite the layout XML.
		/// Saving is skipped when no image had bytes to write.
		/// </summary>
		private void ExportImages()
		{
			FileSystemHelper.EnsureExists(ImagesFolder);
			bool hasBinaryToSave = false;
			if (Layout.HasBackgoundBinary)
			{
				hasBinaryToSave |= Layout.Background.SaveBinaryImage(ImagesFolder);
			}

			foreach (var widget in Layout.Widgets.Select(widget => widget.Bind(this)))
			{
				hasBinaryToSave |= widget.SaveBinaryImages(ImagesFolder);
			}

			if (hasBinaryToSave)
			{
				Layout.SaveToFile(FilePath);
			}
		}

		/// <summary>
		/// Builds the inline CSS for the title label from its font settings and the two alignment
		/// properties above.
		/// </summary>
		private string GetCaptionTextStyle()
		{
			Title title = Layout.Title;
			string text = $"color:{title.Font.Color}; font-family:{title.Font.Family}; font-size:{title.Font.Size}; " +
						  $"font-style:{title.Font.Style}; " +
						  $"font-weight:{title.Font.Weight}; " +
						  $"text-decoration:{title.Font.TextDecoration}; " +
						  $"text-align:{TitleAlign}; " +
						  $"vertical-align:{TitleVerticalAlign}; ";
			return text;
		}

		private void PreRender()
		{
			// Changes the layout object in place. For example, "14" becomes "14px", and later
			// renders leave it unchanged.
			Layout.Title.Font.Size = LayoutHelper.NormalizeToPixels(Layout.Title.Font.Size);
		}

		/// <summary>
		/// Orders widgets by FineZIndex ascending and numbers them from 2 upward. For example, fine
		/// values 5, 1 and 3 become 4, 2 and 3.
		/// </summary>
		private void ReBiasZIndexes()
		{
			int zIndexBias = 2;
			var whereWithoutCaptions = WidgetMap.OrderBy(w => w.FineZIndex);
			foreach (LayoutWidget widget in whereWithoutCaptions)
			{
				widget.SetReBiasedZIndex(zIndexBias++);
			}
		}

		/// <summary>
		/// Writes a hidden panel with the id, chevron, maximum key, localized waiting and timeout
		/// texts and a poll time. Its buttons call the page scripts rebuild() and loadProperties().
		/// </summary>
		private void RenderLayoutProperties(StringBuilder b)
		{
			b.Append("<label id=\"labelLoading\" name=\"labelLoading\">" + SanitizationHelper.Sanitize("Refreshing...") + "</label>");

			string displayStatus = "display:none";

			b.Append("<div id=\"layoutProperties\" name=\"layoutProperties\" style=\"" + displayStatus + "\">");
			b.Append("<label>" + SanitizationHelper.Sanitize("Properties") + "</label>");
			b.Append("<input type=\"button\" id=\"buttonRebuild\" name=\"buttonRebuild\" value=\"" + SanitizationHelper.Sanitize("Rebuild") + "\" onclick=\"rebuild()\"/>");
			b.Append("<hr/>");
			b.Append("<label>" + SanitizationHelper.Sanitize("ID:") + "</label>");
			b.Append($"<input type=\"text\" id=\"layoutId\" name=\"layoutId\" value=\"{Id}\" style=\"width:50px;\"/>");

			b.Append("<label>" + SanitizationHelper.Sanitize("Chevron:") + "</label>");
			b.Append($"<input type=\"text\" id=\"layoutChevron\" name=\"layoutChevron\" value=\"{Layout.PollChevron}\" style=\"width:50px;\"/>");
			b.Append($"<input type=\"hidden\" id=\"layoutMaxKey\" name=\"layoutMaxKey\" value=\"{Layout.Indexes.Max}\"/>");

			b.Append("<input type=\"hidden\" id=\"layoutWaitingText\" name=\"layoutWaitingText\" value=\"" + SanitizationHelper.Sanitize(DictionaryConstants.RETRIEVING_DATA[Culture] + "...") + "\"/>");
			b.Append("<input type=\"hidden\" id=\"layoutTimeoutText\" name=\"layoutTimeoutText\" value=\"" + SanitizationHelper.Sanitize(DictionaryConstants.WARNING[Culture]) + "\"/>");
			b.Append("<br/>");

			b.Append("<label>" + SanitizationHelper.Sanitize("Refresh (ms):") + "</label>");
			b.Append($"<input type=\"text\" id=\"layoutPollTime\" name=\"layoutPollTime\" value=\"{Utilities.NoLessThan(Layout.PollTime, 5000)}\" style=\"width:50px;\"/>");
			b.Append("<input type=\"button\" id=\"layoutSetProperties\" name=\"layoutSetProperties\" value=\"" + SanitizationHelper.Sanitize("Set") + "\" onclick=\"loadProperties()\"/>");

			b.Append("</div>");

		}

		/// <summary>
		/// The title text is sanitized before it is placed inside the label.
		/// </summary>
		private void RenderTitle(StringBuilder b)
		{
			string textStyle = GetCaptionTextStyle();
			b.Append("<div id=\"layoutTitle\"><label style=\"" + textStyle + "\">" + SanitizationHelper.Sanitize(Layout.Title.Text) + "</label></div>");
		}
	}


	/// <summary>
	/// Renders an XML image widget as an img tag whose source is the file that SaveBinaryImage
	/// wrote into the layout's image folder.
	/// </summary>
	public class LayoutImage : LayoutWidget
	{
		public override void PreRender()
		{
			base.PreRender();
			// Turns a numeric border width such as "20" into "20px" so that the border CSS below
			// is valid.
			Specific.Format.BorderWidth = LayoutHelper.NormalizeToPixels(Specific.Format.BorderWidth);
		}

		public override void Render(StringBuilder b, CultureInfo info)
		{
			// Combines the widget's bounds with the rebiased z-index and the image's border and
			// opacity format.
			string style = $"{GetBoundsStyle()} z-index:{ReBiasedZIndex}; border:{Specific.Format.BorderWidth} solid {Specific.Format.BorderColor}; opacity:{Specific.Format.Opacity};";

			var quirks = new Quirks();
			// The tooltip and link quirks add classes and attributes that go onto the img tag.
			TooltipQuirk(quirks);
			LinkQuirk(quirks);
			b.Append("<img class=\"" + quirks.Classes + "\" " + quirks.Attributes + " src=\"" + HttpUtility.ToUrlEncodedPath(Handler.WebImagePath(Specific.Picture.Source)) + "\" style=\"" + style + "\"></img>");

			RenderCaption(b);
		}

		public override bool SaveBinaryImages(string imageFolder) => Specific.Picture.SaveBinaryImage(imageFolder);

		protected override bool HasLink => !string.IsNullOrEmpty(Widget.Link);

		/// <summary>
		/// Yields null when the widget's item is not an image, so this class relies on Bind
		/// creating it only for image items.
		/// </summary>
		private Dalvato.Go.BusinessObjects.Xml.Image Specific => Widget.Specific.Item as Dalvato.Go.BusinessObjects.Xml.Image;
	}
}
