/*
 * Builds the HTML for one layout widget and works out which device, resource and parameter the
 * widget is bound to. LayoutWidget takes its device coordinates from the handler, the aggregator
 * or the widget itself, in that order, and uses them to find the device, resource and parameter in
 * the supervisor's current site. RenderCaption combines the rebased bounds, the caption text style
 * and the text from CaptionValue. The result is a label or, when the parameter can be written, a
 * text input followed by a feedback div. Tooltip and link behaviour goes into a Quirks instance,
 * which collects CSS classes and HTML-encoded attributes and emits each distinct entry once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Caption = Dalvato.Go.BusinessObjects.Xml.Caption;
using Widget = Dalvato.Go.BusinessObjects.Xml.Widget;
using System.Linq;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  /// <summary>
  /// Derived types supply Render; the base type resolves bindings and renders the caption, tooltip
  /// and link parts they can reuse.
  /// </summary>
  public abstract class LayoutWidget : IDisposable
  {
    // fields ************************************************************************************
    bool _disposed;

    // public methods ****************************************************************************
    public abstract void Render(StringBuilder b, CultureInfo info);
    public void Dispose(){
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Rejects a device when the widget expects a resource id that is not among the device's
    /// resources, or a parameter label the device does not return. A trivial widget expects
    /// neither, so it accepts any device.
    /// </summary>
    public virtual bool DoesSupportDevice(IGeneralDevice device){
      if(IsSupposedToHaveResource && device.Resources.All(r => r.Id != ResourceId)) return false;
      if(IsSupposedToHaveParameter && device.GetParameter(ParameterLabel) == null) return false;
      return true;
    }
    /// <summary>
    /// Rewrites the caption font size in place. GetCaptionTextStyle emits the normalized size only
    /// if this runs before rendering.
    /// </summary>
    public virtual void PreRender(){
      Widget.Caption.Font.Size = LayoutHelper.NormalizeToPixels(Widget.Caption.Font.Size);
    }
    public virtual bool SaveBinaryImages(string imageFolder){ return false; }
    public void SetAggregator(Aggregator aggregator){ Aggregator = aggregator; }
    public void SetReBiasedZIndex(int value){ ReBiasedZIndex = value; }
    public void SetWidget(Widget widget){ Widget = widget; }

    // properties --------------------------------------------------------------------------------
    public AlgorithmParameter AlgorithmParameter{ get{ return Parameter as AlgorithmParameter; } }
    /// <summary>
    /// Looks the coordinates up in the supervisor's current site and yields null when no
    /// coordinates can be resolved.
    /// </summary>
    public IGeneralDevice Device{
      get{
        var coords = DeviceCoordinates;
        return coords == null ? null : TheSupervisor.Instance.CurrentSite[coords];
      }
    }
    /// <summary>
    /// Priority order: the handler's coordinates win, then the aggregator's device string, then the
    /// widget's own. A widget inside an aggregator therefore ignores its own Device setting unless
    /// the handler sets none.
    /// </summary>
    public DeviceCoordinates DeviceCoordinates{
      get{
        if(Handler != null && Handler.DeviceCoordinates != null){
          return Handler.DeviceCoordinates;
        }else if(Aggregator != null){
          return DeviceCoordinates.TryParse(Aggregator.Device);
        }else{
          return DeviceCoordinates.TryParse(Widget.Device);
        }
      }
    }
    /// <summary>
    /// Nests a widget's order inside its aggregator's order. For example, aggregator 3 with widget
    /// 5 gives 3.05, which sorts after aggregator 3 and before aggregator 4 as long as the widget's
    /// index stays below 100.
    /// </summary>
    public decimal FineZIndex{
      get{
        if(Aggregator == null) return Widget.NumericZIndex;
        return Aggregator.NumericZIndex + 0.01m*Widget.NumericZIndex;
      }
    }
    public virtual bool IsTrivial{ get{ return !IsSupposedToHaveParameter && !IsSupposedToHaveResource; } }
    public int Key{ get{ return Widget.NumericId; } }
    public DeviceParameterAbstractInstance Parameter{
      get{
        var device = Device;
        return device == null ? null : device.GetParameter(ParameterLabel);
      }
    }
    public string ParameterLabel{ get{ return Widget.Parameter; } }
    public virtual string VariantImage{ get{ return null; } }
    public virtual string VariantNumeric{ get { return null; } }
    /// <summary>
    /// Only captions that are polled expose their current text here; all other captions give null.
    /// </summary>
    public string VariantText{ get { return ToBePolled ? CaptionValue : null; } }

    // protected/private methods -----------------------------------------------------------------
    protected virtual IEnumerable<string> AdditionalTooltipQuirks(Quirks quirks){ yield break; }
    void Dispose(bool disposing){
      if(_disposed) return;
      if(disposing){}
      _disposed = true;
    }
    /// <summary>
    /// Uses the rebased bounds, so widgets inside an aggregator are placed relative to the layout,
    /// not to the aggregator.
    /// </summary>
    protected string GetBoundsStyle(){
      Rectangle b = ReBiasedBound;
      var answer = string.Format("left:{0}px;top:{1}px;width:{2}px;height:{3}px;",
                                  b.Left, b.Top, b.Width, b.Height);
      return answer;
    }
    /// <summary>
    /// The trailing property puts a 3px margin on the side named by the caption position. For
    /// example, Bottom gives "margin-bottom:3px;", and a writable caption of 80x20 is emitted as
    /// 76x14.
    /// </summary>
    string GetCaptionBoundsStyle(){
      Rectangle r = ReBiasedCaptionBound;
      if(IsWritable){
        r.Width -= 4;     // to prevent sideways scrollbars because of an added margin caused by a
        r.Height -= 6;    // caption's border so smaller than a writable one
      }
      return string.Format("left:{0}px;top:{1}px;width:{2}px;height:{3}px;{4}:3px;",
                           r.Left, r.Top, r.Width, r.Height, CaptionMargin);
    }
    protected string GetCaptionTextStyle(){
      Caption caption = Widget.Caption;
      string answer =
      // color, font family and size
      "color:" + caption.Font.Color + "; " +
      "font-family:" + caption.Font.Family + "; " +
      "font-size:" + caption.Font.Size.Replace(',', '.') + "; " +
      // style, weight and decoration
      string.Format("font-style:{0}; ", caption.Font.Style) +
      string.Format("font-weight:{0}; ", caption.Font.Weight) +
      string.Format("text-decoration:{0}; ", caption.Font.TextDecoration) +
      // alignment
      "text-align:" + CaptionAlign + "; "
      ;
      return answer;
    }
    /// <summary>
    /// Three cases: the device is found, no coordinates are assigned, or coordinates are assigned
    /// but no device exists at them. Only the first case names the device and marks it offline.
    /// </summary>
    string GetTooltipDeviceLine(){
      if(Device != null){
        var offline = Device.IsOnline ? string.Empty :
          " (" + (DictionaryConstants.OFFLINE[Culture]).ToLower(Culture).Sanitize() + ")";
        return "<span>" + DictionaryConstants.ADDRESS[Culture].Sanitize() + " " +
          DictionaryConstants.AND[Culture].Sanitize() + " " +
          DictionaryConstants.MODEL[Culture].Sanitize() + ":</span> " +
          Device.Coordinates + ", " + Device.ModelName.Sanitize() + "<br/>" +
          "<span>" + DictionaryConstants.DEVICE[Culture].Sanitize() + ":</span> " +
          DeviceFormatter.Name(Device, NamingPriority.LongAliasThenLongName).Sanitize() + offline + "<br/>";
      }else if(DeviceCoordinates == null){
        return "<span>" + DictionaryConstants.DEVICE[Culture].Sanitize() + ":</span> ??? (" +
          DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize() + ")<br/>";
      }else{
        return "<span>" + DictionaryConstants.DEVICE[Culture].Sanitize() + ":</span> ??? (" +
          string.Format(DictionaryConstants.EXPECTED_X[Culture], DeviceCoordinates).Sanitize() + ")<br/>";
      }
    }
    /// <summary>
    /// Follows the same three cases as the device line. For a found parameter it adds a read-only
    /// marker and, for algorithm parameters, a note that the layout does not support them.
    /// </summary>
    string GetTooltipParameterLine(){
      if(Parameter != null){
        var notes = AlgorithmParameter == null ? string.Empty :
          "<span>" + DictionaryConstants.NOTE[Culture].Sanitize() + ":</span> " +
          DictionaryConstants.ALGORITHM_PARAMETER_NOT_SUPPORTED_BY_LAYOUT[Culture].Sanitize() + "<br/>";
        var readOnly = Parameter.CanBeModified ? string.Empty :
          ", " + DictionaryConstants.READ_ONLY[Culture].ToLower(Culture).Sanitize();
        return "<span>" + DictionaryConstants.PARAMETER[Culture].Sanitize() + ":</span> " +
          Translation.TranslatableDescription(Culture, Parameter.Description).Sanitize() + " (" +
          Parameter.Label.Sanitize() + readOnly + ")<br/>" + notes;
      }else if(string.IsNullOrEmpty(ParameterLabel)){
        return "<span>" + DictionaryConstants.PARAMETER[Culture].Sanitize() + ":</span> ??? (" +
          DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize() + ")<br/>";
      }else{
        return "<span>" + DictionaryConstants.PARAMETER[Culture].Sanitize() + ":</span> ??? (" +
          string.Format(DictionaryConstants.EXPECTED_X[Culture], ParameterLabel).Sanitize() + ")<br/>";
      }
    }
    string GetTooltipResourceLine(){
      if(Resource != null){
        var offline = Resource.IsOnline ? string.Empty :
          " (" + (DictionaryConstants.OFFLINE[Culture]).ToLower(Culture).Sanitize() + ")";
        return "<span>" + DictionaryConstants.RESOURCE[Culture].Sanitize() + ":</span> " +
          ResourceFormatter.Name(Culture, Resource, NamingPriority.LongAliasThenLongName).Sanitize() + offline + "<br/>";
      }else if(ResourceId == null){
        return "<span>" + DictionaryConstants.RESOURCE[Culture].Sanitize() + ":</span> ??? (" +
          DictionaryConstants.NOT_ASSIGNED[Culture].Sanitize() + ")<br/>";
      }else{
        return "<span>" + DictionaryConstants.RESOURCE[Culture].Sanitize() + ":</span> ??? (" +
          string.Format(DictionaryConstants.EXPECTED_X[Culture], ResourceId).Sanitize() + ")<br/>";
      }
    }
    /// <summary>
    /// Adds a line only when the user lacks layout write permission. TooltipQuirk shows it only for
    /// widgets that expect a parameter.
    /// </summary>
    protected string GetTooltipWriteOperationsAccessLine(){
      return Handler.AreLayoutWriteOperationsGranted ? string.Empty :
        "<span>" + DictionaryConstants.USER_WITHOUT_PERMISSIONS[Culture].Sanitize() + "</span><br/>";
    }
    /// <summary>
    /// Does nothing unless a derived type turns HasLink on and a layout whose name matches
    /// Widget.Link exactly is found. Clicking then opens that layout for the same device
    /// coordinates.
    /// </summary>
    protected void LinkQuirk(Quirks quirks){
      if(!HasLink) return;
      var layoutHandler = LayoutCollection.Instance.FirstOrDefault(h => h.Name.Equals(Widget.Link));
      if(layoutHandler == null) return;
      var pathTo = "/Tools/Layout02.aspx?" +
                    string.Format("layoutId={0}&", layoutHandler.Id) +
                    string.Format("device={0}", DeviceCoordinates);
      quirks.AddClass("isLink");
      quirks.AddAttribute("onClick", "location.href='" + pathTo + "'");
    }
    /// <summary>
    /// Widgets with a null caption render nothing here.
    /// </summary>
    protected virtual void RenderCaption(StringBuilder b){
      if(Widget.HasNullCaption) return;
      var cb = GetCaptionBoundsStyle();
      // it is necessary to have z-index on the container, if put directly on div it doesn't stay on top
      var container = string.Format("{0} z-index:{1};", cb, ReBiasedZIndex);
      // The whole style is attribute-encoded because colour and font values come straight from the
      // widget definition.
      var textStyle = HttpUtility.HtmlAttributeEncode(
        GetCaptionTextStyle() + "; background-color:" + Widget.Caption.BackgroundColor + ";");
      b.Append("<div style=\"" + container + "\">");
      var quirks = new Quirks();
      quirks.AddClass("caption");
      TooltipQuirk(quirks);
      LinkQuirk(quirks);
      // Polled captions get the id "lot" plus the widget key, for example "lot17", which names the
      // element to update.
      if(ToBePolled) quirks.AddAttribute("id", string.Format("lot{0}", Key));
      if(IsWritable){
        // Writable captions become an input whose key presses call keyUpOn with the widget key.
        // Read-only captions become a label.
        quirks.AddAttribute("onkeyup", string.Format("keyUpOn(event, {0})", Key));
        b.Append("<input type=\"text\" class=\"" + quirks.Classes + "\" " +
                  quirks.Attributes + " style=\"" + textStyle + "\" value=\"" +
                  CaptionValue.Sanitize() + "\"></input>");
      }else{
        b.Append("<label class=\"" + quirks.Classes + "\" " +
                  quirks.Attributes + " style=\"" + textStyle + "\">" +
                  CaptionValue.Sanitize() + "</label>");
      }
      b.Append("</div>");
      // A feedback div with id "lofb" plus the key is placed at the caption's top-left corner, but
      // only for writable captions.
      if(IsWritable){
        RenderFeedbackAt(b, new Point(ReBiasedCaptionBound.Left, ReBiasedCaptionBound.Top));
      }
    }
    protected void RenderFeedbackAt(StringBuilder b, Point location){
      location.Offset(0, 0);
      var quirks = new Quirks();
      quirks.AddClass("feedback");
      quirks.AddAttribute("id", "lofb" + Key.ToString());
      var style = string.Format("left:{0}px; top:{1}px;", location.X, location.Y);
      b.Append("<div class=\"" + quirks.Classes + "\" " + quirks.Attributes + " style=\"" + style + "\"></div>");
    }
    /// <summary>
    /// The title comes from the widget's own tooltip. Message lines follow in a fixed order:
    /// device, resource, parameter with write access, subclass extras, then link. When both parts
    /// exist, a rule separates them. The widget gets the "tipped" class only if at least one part
    /// is non-empty.
    /// </summary>
    protected void TooltipQuirk(Quirks quirks){
      var message = "";
      var title = "";
      if(HasTooltip) {
        title += Widget.Tooltip.Sanitize() + "<br/>";
      }
      if(IsSupposedToHaveDevice) {
        message += GetTooltipDeviceLine();
      }
      if(IsSupposedToHaveResource) {
        message += GetTooltipResourceLine();
      }
      if(IsSupposedToHaveParameter) {
        message += GetTooltipParameterLine();
        message += GetTooltipWriteOperationsAccessLine();
      }
      message = AdditionalTooltipQuirks(quirks).Aggregate(message, (current, quirk) => current + quirk);
      if(HasLink){
        message += "<span>" + DictionaryConstants.LINKS_TO[Culture].Sanitize() + ":</span> " +
                    Widget.Link.Sanitize() + "<br/>";
      }
      // dealing the whole question about tips
      if(message == "" && title == "") return ;
      if(title != "" && message != "") message = "<hr/>" + message;
      quirks.AddClass("tipped");
      if(message != "") quirks.AddAttribute("tip", message);
      if(title != "") quirks.AddAttribute("tipTitle", title);
    }

    // private properties ------------------------------------------------------------------------
    Aggregator Aggregator{ get; set; }
    /// <summary>
    /// Any alignment outside the three handled values throws, which stops rendering of the caption
    /// style.
    /// </summary>
    string CaptionAlign{
      get{
        switch(Widget.Caption.Alignment){
          case TextAlignment.Left:   return "left";
          case TextAlignment.Center: return "center";
          case TextAlignment.Right:  return "right";
        }
        throw new ArgumentOutOfRangeException();
      }
    }
    /// <summary>
    /// Any position outside the four handled values throws.
    /// </summary>
    string CaptionMargin{
      get{
        switch(Widget.Caption.Position){
          case CaptionPosition.Bottom:  return "margin-bottom";
          case CaptionPosition.Right:  return "margin-right";
          case CaptionPosition.Left:   return "margin-left";
          case CaptionPosition.Top:    return "margin-top";
        }
        throw new ArgumentOutOfRangeException();
      }
    }
    /// <summary>
    /// For resource-kind content the resource is preferred and the parameter is the fallback. "RSC
    /// ERR" or "DEV ERR" is returned when nothing resolves, so a broken binding still shows visible
    /// text instead of failing.
    /// </summary>
    string CaptionValue{
      get{
        Caption caption = Widget.Caption;
        switch(caption.Content){
          case CaptionContent.PlainText:
            return caption.Text;

          case CaptionContent.ResourceId:
            return Resource != null ? Resource.Id.ToString() :
                   Parameter != null ? Parameter.Label : "RSC ERR";

          case CaptionContent.ResourceName:
            return Resource != null ? ResourceFormatter.Name(Culture, Resource, NamingPriority.LongAliasThenLongName) :
                   Parameter != null ? Translation.TranslatableDescription(Culture, Parameter.Description) :  "RSC ERR";

          case CaptionContent.ResourceShortName:
            return Resource != null ? ResourceFormatter.Name(Culture, Resource, NamingPriority.ShortAliasThenShortName) :
                   Parameter != null ? Parameter.Label : "RSC ERR";

          case CaptionContent.ResourceValue:
            if(Resource != null){
              var options = new ValuePresentationOptions{
                Culture = Culture,
                Fallback = false,
                UseGlyphs = true,
                IncludeMeasurementUnit = false,
                UseMetadataGlyphs = true,
                AsNumber = false,
                Pattern = "{0}"
              };
              return ResourceFormatter.Value(Resource.CurrentValue, options);
            }else if(AlgorithmParameter != null){
              return "RSC ERR";
            }else if(Parameter != null){
              // The formatted value is kept in LastParameterValue, but an offline device or one
              // flagged IsNoLink shows "---" instead.
              LastParameterValue = ResourceFormatter.Value(Parameter.AbstractLastReadValue, Device, ValuePresentationOptions.Numeric(Culture));
              return Device.IsOnline && !Device.IsNoLink ? LastParameterValue : "---";
            }else return "RSC ERR";

          case CaptionContent.ResourceValueAndMu:
            if(Resource != null){
              var options = new ValuePresentationOptions{
                Culture = Culture,
                Fallback = false,
                UseGlyphs = true,
                IncludeMeasurementUnit = true,
                UseMetadataGlyphs = true,
                AsNumber = false,
                Pattern = "{0} {1}"
              };
              return ResourceFormatter.Value(Resource.CurrentValue, options);
            }else if(AlgorithmParameter != null){
              return "RSC ERR";
            }else if(Parameter != null){
              LastParameterValue = ResourceFormatter.Value(Parameter.AbstractLastReadValue, Device, ValuePresentationOptions.Numeric(Culture));
              // Trim drops the joining space when the unit text is empty, so an offline device
              // with no unit shows "---" rather than "--- ".
              return ((Device.IsOnline && !Device.IsNoLink ? LastParameterValue : "---") +
                       " " + ResourceFormatter.MeasurementUnit(Culture, Parameter.MeasurementUnit)).Trim();
            }else return "RSC ERR";

          case CaptionContent.DeviceName:
            return Device != null ? DeviceFormatter.Name(Device, NamingPriority.LongAliasThenLongName) : "DEV ERR";

          case CaptionContent.DeviceShortName:
            return Device != null ? DeviceFormatter.Name(Device, NamingPriority.ShortAliasThenShortName) : "DEV ERR";
        }
        throw new ArgumentOutOfRangeException();
      }
    }
    protected System.Globalization.CultureInfo Culture{ get{ return Handler.Culture; } }

    protected internal LayoutHandler Handler{ get; set; }
    virtual protected bool HasLink{ get{ return false; } }
    bool HasTooltip{ get{ return !string.IsNullOrEmpty(Widget.Tooltip); } }

    /// <summary>
    /// Any content other than plain text names something on a device, so the tooltip reports the
    /// device binding.
    /// </summary>
    virtual protected bool IsSupposedToHaveDevice{ get{ return Widget.Caption.Content != CaptionContent.PlainText; } }
    /// <summary>
    /// True only for resource-kind content with a non-empty parameter label; the same content kinds
    /// drive IsSupposedToHaveResource.
    /// </summary>
    virtual protected bool IsSupposedToHaveParameter{
      get{
        switch(Widget.Caption.Content){
          case CaptionContent.ResourceId:
          case CaptionContent.ResourceName:
          case CaptionContent.ResourceShortName:
          case CaptionContent.ResourceValue:
          case CaptionContent.ResourceValueAndMu:
            return !string.IsNullOrEmpty(ParameterLabel);
          default:
            return false;
        }
      }
    }
    /// <summary>
    /// A null ResourceId counts as no resource assigned, both here and in the tooltip.
    /// </summary>
    virtual protected bool IsSupposedToHaveResource{
      get{
        switch(Widget.Caption.Content){
          case CaptionContent.ResourceId:
          case CaptionContent.ResourceName:
          case CaptionContent.ResourceShortName:
          case CaptionContent.ResourceValue:
          case CaptionContent.ResourceValueAndMu:
            return ResourceId != null;
          default:
            return false;
        }
      }
    }
    /// <summary>
    /// Every condition must hold: the caption is polled, the device is resolved and online, the
    /// user has write permission, and the parameter is modifiable and not an algorithm parameter.
    /// </summary>
    bool IsWritable{
      get{
        return ToBePolled &&
               Device != null && Device.IsOnline &&
               Handler.AreLayoutWriteOperationsGranted &&
               Parameter != null && Parameter.CanBeModified && AlgorithmParameter == null;
      }
    }
    string LastParameterValue{ get; set; }
    /// <summary>
    /// Offsets the widget bounds by the aggregator's location. For example, bounds at (10,20)
    /// inside an aggregator at (100,200) end up at (110,220) with the same size.
    /// </summary>
    protected Rectangle ReBiasedBound{
      get{
        if(Aggregator == null) return Widget.Bounds;
        var r = Widget.Bounds;
        r.Offset(Aggregator.Location);
        return r;
      }
    }
    Rectangle ReBiasedCaptionBound{
      get{
        if(Aggregator == null) return Widget.CaptionBounds;
        var r = Widget.CaptionBounds;
        r.Offset(Aggregator.Location);
        return r;
      }
    }
    protected int ReBiasedZIndex{ get; private set; }
    protected IGeneralResource Resource{
      get{
        var coords = ResourceCoordinates;
        return coords == null ? null : TheSupervisor.Instance.CurrentSite[coords];
      }
    }
    /// <summary>
    /// Combines device coordinates and resource id with the + operator and is null when either part
    /// is missing.
    /// </summary>
    ResourceCoordinates ResourceCoordinates{
      get{
        var device = DeviceCoordinates;
        return device != null && ResourceId != null ? device + ResourceId : null;
      }
    }
    ResourceId ResourceId{ get { return BusinessObjects.Ids.ResourceId.TryParse(Widget.Resource); } }
    /// <summary>
    /// Only value-type captions are polled, and only when a resource or a parameter actually
    /// resolves.
    /// </summary>
    bool ToBePolled{
      get{
        var toBePolled = Widget.Caption.Content == CaptionContent.ResourceValueAndMu ||
                         Widget.Caption.Content == CaptionContent.ResourceValue;
        if(!toBePolled) return false;
        if(Resource != null) return true;
        if(Parameter != null) return true;
        return false;
      }
    }
    protected Widget Widget{ get; set; }
  }

  /// <summary>
  /// Accumulates CSS classes and HTML attributes for one element.
  /// </summary>
  public class Quirks
  {
    readonly List<string> _attributes = new List<string>();
    readonly List<string> _classes = new List<string>();
    /// <summary>
    /// The value is HTML-encoded, so tooltip markup is carried as attribute text.
    /// </summary>
    public void AddAttribute(string newAttribute, string value){
      _attributes.Add(newAttribute + "=\"" + HttpUtility.HtmlEncode(value) + "\"");
    }
    public void AddClass(string newClass){ _classes.Add(newClass); }
    /// <summary>
    /// Distinct compares the whole name="value" string, so one attribute name added with two
    /// different values is emitted twice.
    /// </summary>
    public string Attributes{
      get{ return StringHelper.Listing(_attributes.Distinct(), " "); }
    }
    public string Classes{
      get{ return StringHelper.Listing(_classes.Distinct(), " "); }
    }
  }
}
