/*
 * Carries the outcome of a layout command, its CSS class and any refreshed resource values,
 * serialized to JSON through the shared serializer in LayoutInvocation.
 */
namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  public class ResponseCommandExecution
  {
    public string CssClass;
    public string Result;
    public ResponseResourceValueSet ResourceValues = new ResponseResourceValueSet();
    public string ToJson(){
      var json = LayoutInvocation.JsSerializer.Serialize(this);
      return json;
    }
  }
}
