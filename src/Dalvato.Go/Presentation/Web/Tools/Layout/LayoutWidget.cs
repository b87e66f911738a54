/*
 * Abstract base for widgets that draw one element of a layout page as HTML. Each widget resolves
 * its device, resource and parameter on every read, using coordinates from the handler, the
 * aggregator or the widget definition, and looks them up in the supervisor's current hierarchy.
 * RenderCaption builds a positioned div with tooltip and link quirks, then writes either a label
 * or, when writable, a text input followed by a feedback div. SetWidget must be called, and
 * Handler is normally set, before most members are read, because they dereference both without
 * null checks. An optional aggregator shifts bounds, z-index and the device source.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Aggregator = Dalvato.Go.BusinessObjects.Xml.Aggregator;

#endregion

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    /// <summary>
    /// Subclasses supply Render and may override the device support test, HasLink, the tooltip
    /// extras, the variant values and SaveBinaryImages.
    /// </summary>
    public abstract class LayoutWidget : IDisposable
    {
        #region ### Method ###
        /// <summary>
        /// Appends this widget's HTML to the builder for the given culture.
        /// </summary>
        public abstract void Render(StringBuilder b, CultureInfo info);

        /// <summary>
        /// A widget that expects a resource is rejected when no resource on the device has that id.
        /// One that expects a parameter is rejected when the device cannot resolve the label. A
        /// widget expecting neither is accepted by any device.
        /// </summary>
        public virtual bool DoesSupportDevice(IGeneralDevice device)
        {
            if (IsSupposedToHaveResource && device.Resources.All(r => r.Id != ResourceId))
                return false;

            if (IsSupposedToHaveParameter && device.GetParameter(ParameterLabel) == null)
                return false;

            return true;
        }

        public virtual void PreRender()
        {
            // Rewrites the stored caption font size in place, so GetCaptionTextStyle emits the
            // normalized value only if this has run before rendering.
            Widget.Caption.Font.Size = LayoutHelper.NormalizeToPixels(Widget.Caption.Font.Size);
        }

        /// <summary>
        /// Once set, bounds are offset by the aggregator's location, FineZIndex nests under its
        /// z-index, and DeviceCoordinates falls back to the aggregator's device string instead of
        /// the widget's.
        /// </summary>
        public void SetAggregator(Aggregator aggregator)
        {
            Aggregator = aggregator;
        }

        /// <summary>
        /// Used as the z-index of the caption div in RenderCaption.
        /// </summary>
        public void SetReBiasedZIndex(int value)
        {
            ReBiasedZIndex = value;
        }

        /// <summary>
        /// The base widget writes no images and reports false.
        /// </summary>
        public virtual bool SaveBinaryImages(string imageFolder)
        {
            return false;
        }

        public void SetWidget(Widget widget)
        {
            Widget = widget;
        }

        /// <summary>
        /// Rectangle is a struct, so Offset changes only the local copy and Widget.CaptionBounds
        /// stays untouched. For example, a caption at (10,20) inside an aggregator at (100,50)
        /// yields (110,70).
        /// </summary>
        private Rectangle ReBiasedCaptionBound
        {
            get
            {
                if (Aggregator == null)
                    return Widget.CaptionBounds;
                var result = Widget.CaptionBounds;
                result.Offset(Aggregator.Location);
                return result;
            }
        }

        /// <summary>
        /// Widget bounds shifted the same way as the caption bounds. GetBoundsStyle reads this
        /// value.
        /// </summary>
        protected Rectangle ReBiasedBound
        {
            get
            {
                if (Aggregator == null)
                    return Widget.Bounds;
                var result = Widget.Bounds;
                result.Offset(Aggregator.Location);
                return result;
            }
        }
        #endregion

        #region ### Property ###
        /// <summary>
        /// Reads the handler's culture, so it throws if Handler has not been assigned.
        /// </summary>
        protected CultureInfo Culture
        {
            get { return Handler.Culture; }
        }

        /// <summary>
        /// Supplies the culture and the write permission flag. Its device coordinates, when
        /// present, take priority over those of the aggregator and the widget.
        /// </summary>
        protected internal LayoutHandler Handler { get; set; }

        private string LastParameterValue { get; set; }

        private Aggregator Aggregator { get; set; }

        /// <summary>
        /// Orders widgets inside their aggregator's z-band. With aggregator z-index 3 and widget
        /// z-index 5 the result is 3 + 0.05 = 3.05. The widget stays inside the band only while its
        /// own index is below 100.
        /// </summary>
        public decimal FineZIndex
        {
            get
            {
                if (Aggregator == null)
                    return Widget.NumericZIndex;

                return Aggregator.NumericZIndex + 0.01m * Widget.NumericZIndex;
            }
        }

        protected int ReBiasedZIndex { get; private set; }

        /// <summary>
        /// Maps the caption alignment to a CSS text-align value. Any other enum value throws.
        /// </summary>
        private string CaptionAlign
        {
            get
            {
                switch (Widget.Caption.Alignment)
                {
                    case TextAlignment.Left:
                        return "left";
                    case TextAlignment.Center:
                        return "center";
                    case TextAlignment.Right:
                        return "right";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gives the CSS margin property for the caption's side. GetCaptionBoundsStyle sets that
        /// property to 3px.
        /// </summary>
        private string CaptionMargin
        {
            get
            {
                switch (Widget.Caption.Position)
                {
                    case CaptionPosition.Bottom:
                        return "margin-bottom";
                    case CaptionPosition.Top:
                        return "margin-top";
                    case CaptionPosition.Right:
                        return "margin-right";
                    case CaptionPosition.Left:
                        return "margin-left";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Text shown in the caption. Resource-based modes use the resolved resource first, then
        /// fall back to the parameter, and otherwise return the "RSC ERR" marker.
        /// </summary>
        private string CaptionValue
        {
            get
            {
                var caption = Widget.Caption;
                switch (caption.Content)
                {
                    case CaptionContent.Text:
                        return caption.Text;
                    case CaptionContent.ResourceId:
                        // With no resource, the parameter label stands in for the id.
                        if (Resource == null)
                            return Parameter == null ? @"RSC ERR" : Parameter.Label;
                        return Resource.Id.ToString();
                    case CaptionContent.ResourceDescription:
                        if (Resource == null)
                            return Parameter == null ? @"RSC ERR" : Translation.TranslatableDescription(Culture, Parameter.Description);
                        return ResourceFormatter.Name(Culture, Resource, NamingPriority.Name);
                    case CaptionContent.ResourceName:
                        if (Resource == null)
                            return Parameter == null ? @"RSC ERR" : Parameter.Label;
                        return ResourceFormatter.Name(Culture, Resource, NamingPriority.Description);
                    case CaptionContent.ResourceValue:
                        // Formats the live resource value without a measurement unit, using a
                        // plain "{0}" pattern.
                        if (Resource != null)
                        {
                            var options = new ValuePresentationOptions
                            {
                                Culture = Culture,
                                Fallback = false,
                                UseGlyphs = true,
                                IncludeMeasurementUnit = false,
                                UseMetadataGlyphs = true,
                                AsNumber = false,
                                Pattern = "{0}"
                            };
                            return ResourceFormatter.Value(Resource.CurrentValue, options);
                        }
                        // An algorithm parameter resolves, yet its value is not shown and the
                        // error marker is returned.
                        if (AlgorithmParameter != null)
                            return @"RSC ERR";
                        if (Parameter != null)
                        {
                            // Formats the last read value numerically and keeps it in
                            // LastParameterValue. An offline device, or one with no link, shows
                            // "---" instead.
                            LastParameterValue = ResourceFormatter.Value(Parameter.AbstractLastReadValue, Device, ValuePresentationOptions.Numeric(Culture));
                            if (!Device.IsOnline || Device.IsNoLink)
                                return "---";

                            return LastParameterValue;
                        }
                        return @"RSC ERR";
                    case CaptionContent.ResourceNameResourceValue:
                        // Same as the value mode, but with the measurement unit included and a
                        // "{0} {1}" pattern.
                        if (Resource != null)
                        {
                            var options = new ValuePresentationOptions
                            {
                                Culture = Culture,
                                Fallback = false,
                                UseGlyphs = true,
                                IncludeMeasurementUnit = true,
                                UseMetadataGlyphs = true,
                                AsNumber = false,
                                Pattern = "{0} {1}"
                            };
                            return ResourceFormatter.Value(Resource.CurrentValue, options);
                        }
                        if (AlgorithmParameter != null)
                            return @"RSC ERR";
                        if (Parameter != null)
                        {
                            LastParameterValue = ResourceFormatter.Value(Parameter.AbstractLastReadValue, Device, ValuePresentationOptions.Numeric(Culture));
                            // Offline devices show "--- unit". Trim drops the trailing space when
                            // the unit is empty, so value "12" with an empty unit gives "12".
                            return ((Device.IsOnline && !Device.IsNoLink ? LastParameterValue : "---") + " " + ResourceFormatter.MeasurementUnit(Culture, Parameter.MeasurementUnit)).Trim();
                        }
                        return @"RSC ERR";
                    // Both device modes return "DEV ERR" when the device does not resolve.
                    case CaptionContent.DeviceName:
                        if (Device == null)
                            return @"DEV ERR";
                        return DeviceFormatter.Name(Device, NamingPriority.Name, false);
                    case CaptionContent.DeviceDescription:
                        if (Device == null)
                            return @"DEV ERR";
                        return DeviceFormatter.Name(Device, NamingPriority.Description, false);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// False by default. Overrides returning true enable LinkQuirk and the "links to" tooltip
        /// line.
        /// </summary>
        protected virtual bool HasLink
        {
            get { return false; }
        }

        private bool HasTooltip
        {
            get { return !string.IsNullOrEmpty(Widget.Tooltip); }
        }

        /// <summary>
        /// An edit box is rendered only when every condition holds: polled value caption, online
        /// device, write permission granted, modifiable parameter, and not an algorithm parameter.
        /// A resolved resource alone is not enough, because Parameter must be non-null.
        /// </summary>
        private bool IsWritable
        {
            get
            {
                return ToBePolled
                    && Device != null && Device.IsOnline && Handler.AreLayoutWriteOperationsGranted
                    && Parameter != null && Parameter.CanBeModified
                    && AlgorithmParameter == null; // Hide editing of "virtual" parameters
            }
        }

        /// <summary>
        /// Every caption mode except plain text expects a device.
        /// </summary>
        protected virtual bool IsSupposedToHaveDevice
        {
            get { return Widget.Caption.Content != CaptionContent.Text; }
        }

        /// <summary>
        /// Relies on the enum values from ResourceId through ResourceNameResourceValue forming one
        /// contiguous range of resource-related modes. Reordering CaptionContent would change this
        /// result. The parameter label must also be non-empty.
        /// </summary>
        protected virtual bool IsSupposedToHaveParameter
        {
            get
            {
                var captionContent = Widget.Caption.Content;
                return captionContent >= CaptionContent.ResourceId && captionContent <= CaptionContent.ResourceNameResourceValue && !string.IsNullOrEmpty(ParameterLabel);
            }
        }

        /// <summary>
        /// Uses the same enum range as the parameter check, but requires the widget's resource
        /// string to parse into an id.
        /// </summary>
        protected virtual bool IsSupposedToHaveResource
        {
            get
            {
                var captionContent = Widget.Caption.Content;
                return captionContent >= CaptionContent.ResourceId && captionContent <= CaptionContent.ResourceNameResourceValue && ResourceId != null;
            }
        }

        /// <summary>
        /// Indicates if widget is "trivial", so it refers to neither a parameter nor a resource
        /// </summary>
        public virtual bool IsTrivial
        {
            get { return !IsSupposedToHaveParameter && !IsSupposedToHaveResource; }
        }

        /// <summary>
        /// The widget's numeric id. It builds the element ids "lot{Key}" and "lofb{Key}" and the
        /// keyUpOn call argument.
        /// </summary>
        public int Key
        {
            get { return Widget.NumericId; }
        }

        /// <summary>
        /// Combines the device coordinates and the resource id through the + operator. It is null
        /// when either part is missing.
        /// </summary>
        private ResourceCoordinates ResourceCoordinates
        {
            get
            {
                var address = DeviceCoordinates;
                if (address == null || ResourceId == null)
                    return null;

                return address + ResourceId;
            }
        }

        /// <summary>
        /// Parsed again on each read. It is null when Widget.Resource cannot be parsed.
        /// </summary>
        private ResourceId ResourceId
        {
            get { return ResourceId.TryParse(Widget.Resource); }
        }

        /// <summary>
        /// Looked up in the current hierarchy on every access with no caching. A single
        /// CaptionValue or IsWritable evaluation may therefore query the hierarchy several times.
        /// </summary>
        protected IGeneralResource Resource
        {
            get
            {
                var coordinates = ResourceCoordinates;
                return coordinates == null
                           ? null
                           : TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[coordinates];
            }
        }

        protected Widget Widget { get; set; }

        /// <summary>
        /// True only for value captions whose resource or parameter resolves. It controls the "lot"
        /// id attribute, IsWritable and VariantText.
        /// </summary>
        private bool ToBePolled
        {
            get
            {
                if (Widget.Caption.Content != CaptionContent.ResourceValue && Widget.Caption.Content != CaptionContent.ResourceNameResourceValue)
                    return false;

                if (Resource != null)
                    return true;

                if (Parameter != null)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Resolved on every read from the current hierarchy's logical space. It is null when no
        /// coordinates are available.
        /// </summary>
        public IGeneralDevice Device
        {
            get
            {
                var da = DeviceCoordinates;
                return da == null ? null : TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[da];
            }
        }

        /// <summary>
        /// Priority order: the handler's coordinates, then the aggregator's device string when an
        /// aggregator is set, and otherwise the widget's own device string.
        /// </summary>
        public DeviceCoordinates DeviceCoordinates
        {
            get
            {
                return Handler != null && Handler.DeviceCoordinates != null
                    ? Handler.DeviceCoordinates
                    : Aggregator == null
                        ? DeviceCoordinates.TryParse(Widget.Device)
                        : DeviceCoordinates.TryParse(Aggregator.Device);
            }
        }

        /// <summary>
        /// Resolved by label from the device on each access. It is null when the device does not
        /// resolve.
        /// </summary>
        public DeviceParameterAbstractInstance Parameter
        {
            get { return Device == null ? null : Device.GetParameter(ParameterLabel); }
        }

        /// <summary>
        /// Non-null when the parameter is an algorithm parameter. Such a parameter blocks editing
        /// and value display.
        /// </summary>
        private AlgorithmParameter AlgorithmParameter
        {
            get { return Parameter as AlgorithmParameter; }
        }

        public string ParameterLabel
        {
            get { return Widget.Parameter; }
        }

        public virtual string VariantImage
        {
            get { return null; }
        }

        public virtual string VariantNumeric
        {
            get { return null; }
        }

        /// <summary>
        /// The current caption text for polled widgets and null for all others.
        /// </summary>
        public string VariantText
        {
            get { return !ToBePolled ? null : CaptionValue; }
        }
        #endregion

        #region ### Protected Method ###
        /// <summary>
        /// Hook for subclasses to yield extra tooltip HTML. TooltipQuirk appends each fragment
        /// after the standard lines and before the link line, and the hook may also add to the
        /// quirks it receives.
        /// </summary>
        protected virtual IEnumerable<string> AdditionalTooltipQuirks(Quirks quirks)
        {
            yield break;
        }

        /// <summary>
        /// Only records disposal, so repeated calls do nothing. Subclasses override it to release
        /// their own state.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            _disposed = true;
        }

        /// <summary>
        /// For example, bounds (110,70) sized 40x20 give
        /// "left:110px;top:70px;width:40px;height:20px;".
        /// </summary>
        protected string GetBoundsStyle()
        {
            var bounds = ReBiasedBound;
            return $"left:{bounds.Left}px;top:{bounds.Top}px;width:{bounds.Width}px;height:{bounds.Height}px;";
        }

        /// <summary>
        /// Commas in the font size become dots so a culture-formatted value like "12,5px" turns
        /// into CSS "12.5px". The whole style string is sanitized before it is returned.
        /// </summary>
        protected string GetCaptionTextStyle()
        {
            var caption = Widget.Caption;

            string style =
                "color:" + caption.Font.Color + "; " +
                "font-family:" + caption.Font.Family + "; " +
                "font-size:" + caption.Font.Size.Replace(',', '.') + "; " +
                $"font-style:{caption.Font.Style}; " +
                $"font-weight:{caption.Font.Weight}; " +
                $"text-decoration:{caption.Font.TextDecoration}; " +
                "text-align:" + CaptionAlign + "; ";

            return style.Sanitize();
        }

        /// <summary>
        /// Returns an empty string when writes are granted. Otherwise it returns a sanitized notice
        /// line for the tooltip.
        /// </summary>
        protected string GetTooltipWriteOperationsAccessLine()
        {
            if (Handler.AreLayoutWriteOperationsGranted)
                return string.Empty;
            return $@"<span>{DictionaryConstants.USER_WITHOUT_PERMISSIONS[Culture].Sanitize()}</span><br/>";
        }

        /// <summary>
        /// Finds the first layout in the collection whose name equals Widget.Link. When one exists,
        /// it adds the "isLink" class and an onClick that navigates to that layout, passing its id
        /// and this widget's device coordinates.
        /// </summary>
        protected void LinkQuirk(Quirks quirks)
        {
            if (!HasLink)
                return;

            var link = LayoutCollection.Instance.FirstOrDefault(h => h.Name.Equals(Widget.Link));
            if (link == null)
                return;

            var href = $"/Tools/Layout02.aspx?layoutId={link.Id}&device={DeviceCoordinates}";
            quirks.AddClass("isLink");
            quirks.AddAttribute("onClick", "location.href='" + href + "'");
        }

        /// <summary>
        /// Writes nothing when the widget has a null caption. Otherwise it writes a positioned
        /// outer div holding a label or a text input, and for writable captions a feedback div
        /// after it.
        /// </summary>
        protected virtual void RenderCaption(StringBuilder b)
        {
            if (Widget.HasNullCaption)
                return;

            // Caption's bound
            var style = $"{GetCaptionBoundsStyle()} z-index:{ReBiasedZIndex};";

            // Caption's font
            var captionText = GetCaptionTextStyle() +
                              "; background-color:" +
                              Widget.Caption.BackgroundColor.Sanitize() + ";";

            // The quote characters in style come only from formatted numbers and the CaptionMargin
            // constants.
            b.Append(@"<div style=""" + style + @""">");

            // Caption
            Quirks quirks = new Quirks();
            quirks.AddClass("caption");
            TooltipQuirk(quirks);
            LinkQuirk(quirks);

            // Polled captions get the id "lot{Key}" so the element can be addressed by its widget
            // key.
            if (ToBePolled)
            {
                quirks.AddAttribute("id", $"lot{Key}");
            }

            // A writable caption becomes a text input carrying the sanitized value and a keyup
            // handler keyed by the widget. Any other caption becomes a label.
            if (IsWritable)
            {
                quirks.AddAttribute("onkeyup", $"keyUpOn(event, {Key})");
                b.Append(@"<input type=""text"" class=""" + quirks.Classes + @""" " + quirks.Attributes + @" style=""" + captionText + @""" value=""" + CaptionValue.Sanitize() + @"""></input>");
            }
            else
            {
                b.Append(@"<label class=""" + quirks.Classes + @""" " + quirks.Attributes + @" style=""" + captionText + @""">" + CaptionValue.Sanitize() + @"</label>");
            }
            b.Append("</div>");

            // The feedback div is placed at the caption's rebiased top-left corner, outside the
            // caption div.
            if (IsWritable)
                RenderFeedbackAt(b, new Point(ReBiasedCaptionBound.Left, ReBiasedCaptionBound.Top));
        }

        /// <summary>
        /// Offset(0,0) leaves the location unchanged. The emitted div is empty, has class
        /// "feedback" and the id "lofb{Key}".
        /// </summary>
        protected void RenderFeedbackAt(StringBuilder b, Point location)
        {
            location.Offset(0, 0);
            var quirks = new Quirks();
            quirks.AddClass("feedback");
            quirks.AddAttribute("id", "lofb" + Key);

            var style = $"left:{location.X}px; top:{location.Y}px;";
            b.Append(@"<div class=""" + quirks.Classes + @""" " + quirks.Attributes + @" style=""" + style + @"""></div>");
        }

        /// <summary>
        /// Builds two strings: tip holds the widget's free-text tooltip, and tipTitle holds the
        /// device, resource, parameter, extra and link lines. As written, tipTitle is stored in the
        /// "tip" attribute and tip in the "tipTitle" attribute.
        /// </summary>
        protected void TooltipQuirk(Quirks quirks)
        {
            var tipTitle = "";
            var tip = "";
            if (HasTooltip)
            {
                tip += Widget.Tooltip.Sanitize() + "<br/>";
            }

            if (IsSupposedToHaveDevice)
            {
                tipTitle += GetTooltipDeviceLine();
            }

            if (IsSupposedToHaveResource)
            {
                tipTitle += GetTooltipResourceLine();
            }

            if (IsSupposedToHaveParameter)
            {
                tipTitle += GetTooltipParameterLine();
                tipTitle += GetTooltipWriteOperationsAccessLine();
            }

            tipTitle = AdditionalTooltipQuirks(quirks).Aggregate(tipTitle, (current, quirk) => current + quirk);
            if (HasLink)
            {
                tipTitle += $"<span>{DictionaryConstants.LINKS_TO[Culture].Sanitize()}:</span> {Widget.Link.Sanitize()}<br/>";
            }

            // With neither text nor info lines, no "tipped" class is added.
            if (string.IsNullOrEmpty(tipTitle) && string.IsNullOrEmpty(tip))
                return;

            // When both parts exist, an hr prefix separates the info lines from the free text.
            if (!string.IsNullOrEmpty(tip) && !string.IsNullOrEmpty(tipTitle))
                tipTitle = @"<hr/>" + tipTitle;

            quirks.AddClass("tipped");
            if (!string.IsNullOrEmpty(tipTitle))
                quirks.AddAttribute("tip", tipTitle);
            if (!string.IsNullOrEmpty(tip))
                quirks.AddAttribute("tipTitle", tip);
        }
        #endregion

        #region ### Private Method ###
        /// <summary>
        /// Writable captions shrink by 4px in width and 6px in height to fit the input, so 100x20
        /// becomes 96x14. Both branches append the caption-side margin of 3px.
        /// </summary>
        private string GetCaptionBoundsStyle()
        {
            var bounds = ReBiasedCaptionBound;
            if (!IsWritable)
                return $"left:{bounds.Left}px;top:{bounds.Top}px;width:{bounds.Width}px;height:{bounds.Height}px;{CaptionMargin}:3px;";

            bounds.Width -= 4;
            bounds.Height -= 6;
            return $"left:{bounds.Left}px;top:{bounds.Top}px;width:{bounds.Width}px;height:{bounds.Height}px;{CaptionMargin}:3px;";
        }

        /// <summary>
        /// A resolved device lists its coordinates, model and name, plus a lower-cased offline
        /// marker when needed. An unresolved device shows "not assigned" when there are no
        /// coordinates, and otherwise the expected coordinates.
        /// </summary>
        private string GetTooltipDeviceLine()
        {
            if (Device != null)
            {
                var online = Device.IsOnline ?
                    string.Empty
                    : " (" + DictionaryConstants.OFFLINE[Culture].ToLower(Culture).Sanitize() + ")";

                var result = $"<span>{DictionaryConstants.ADDRESS[Culture].Sanitize()}" +
                             $" {DictionaryConstants.AND[Culture].Sanitize()}" +
                             $" {DictionaryConstants.MODEL[Culture].Sanitize()}:</span> {Device.Coordinates}, {Device.ModelName.Sanitize()}<br/>" +
                             $"<span>{DictionaryConstants.DEVICE[Culture].Sanitize()}:</span> {DeviceFormatter.Name(Device, NamingPriority.Name, false).Sanitize()}{online}<br/>";
                return result;
            }
            if (DeviceCoordinates == null)
            {
                return $"<span>{DictionaryConstants.DEVICE[Culture].Sanitize()}:</span> ??? ({DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize()})<br/>";
            }
            return $"<span>{DictionaryConstants.DEVICE[Culture].Sanitize()}:</span> ??? ({string.Format(DictionaryConstants.EXPECTED_X[Culture], DeviceCoordinates).Sanitize()})<br/>";
        }

        /// <summary>
        /// A resolved parameter shows its translated description and label, adds a read-only suffix
        /// when it cannot be modified, and appends a note for algorithm parameters. Otherwise the
        /// line reports a missing or expected label.
        /// </summary>
        private string GetTooltipParameterLine()
        {
            if (Parameter != null)
            {
                var algorithm = AlgorithmParameter == null
                    ? string.Empty
                    : $"<span>{DictionaryConstants.NOTE[Culture].Sanitize()}:</span> {DictionaryConstants.ALGORITHM_PARAMETER_NOT_SUPPORTED_BY_LAYOUT[Culture].Sanitize()}<br/>";

                var readOnly = Parameter.CanBeModified ?
                        string.Empty
                        : ", " + DictionaryConstants.READ_ONLY[Culture].ToLower(Culture).Sanitize();
                return $"<span>{DictionaryConstants.PARAMETER[Culture].Sanitize()}:</span> {Translation.TranslatableDescription(Culture, Parameter.Description).Sanitize()} ({Parameter.Label.Sanitize()}{readOnly})<br/>{algorithm}";
            }
            if (string.IsNullOrEmpty(ParameterLabel))
            {
                return $"<span>{DictionaryConstants.PARAMETER[Culture].Sanitize()}:</span> ??? ({DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize()})<br/>";
            }
            return $"<span>{DictionaryConstants.PARAMETER[Culture].Sanitize()}:</span> ??? ({string.Format(DictionaryConstants.EXPECTED_X[Culture], ParameterLabel).Sanitize()})<br/>";
        }

        /// <summary>
        /// Follows the same pattern as the device line. The resolved resource name carries an
        /// offline marker when needed, and a missing resource reports "not assigned" or the
        /// expected id.
        /// </summary>
        private string GetTooltipResourceLine()
        {
            if (Resource != null)
            {
                var online = Resource.IsOnline ?
                    string.Empty
                    : " (" + DictionaryConstants.OFFLINE[Culture].ToLower(Culture).Sanitize() + ")";
                return $"<span>{DictionaryConstants.RESOURCE[Culture].Sanitize()}:</span> {ResourceFormatter.Name(Culture, Resource, NamingPriority.Name).Sanitize()}{online}<br/>";
            }
            if (ResourceId == null)
            {
                return $"<span>{DictionaryConstants.RESOURCE[Culture].Sanitize()}:</span> ??? ({DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize()})<br/>";
            }
            return $"<span>{DictionaryConstants.RESOURCE[Culture].Sanitize()}:</span> ??? ({string.Format(DictionaryConstants.EXPECTED_X[Culture], ResourceId).Sanitize()})<br/>";
        }
        #endregion

        #region ### Variable ###
        /// <summary>
        /// Set by Dispose(bool) to make disposal run once.
        /// </summary>
        private bool _disposed;
        #endregion

        #region ### Constructor ###
        protected LayoutWidget()
        {
        }
        #endregion

        #region ### IDisposable Implementation ###
        /// <summary>
        /// Perform application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Runs the overridable cleanup, then tells the runtime that no finalization is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
