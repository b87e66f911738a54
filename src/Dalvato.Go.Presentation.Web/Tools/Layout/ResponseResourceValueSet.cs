/*
 * Groups refreshed resource values into image, numeric, status and text maps keyed by string, plus
 * a polling hint, and serializes them to JSON.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  public class ResponseResourceValueSet
  {
    /// <summary>
    /// True unless a caller clears it before serializing.
    /// </summary>
    public bool AcceleratePolling = true;
    public Dictionary<string, string> Image = new Dictionary<string, string>();
    public Dictionary<string, string> Numeric = new Dictionary<string, string>();
    public Dictionary<string, string> Status = new Dictionary<string, string>();
    public Dictionary<string, string> Text = new Dictionary<string, string>();
    public string ToJson(){
      var json = LayoutInvocation.JsSerializer.Serialize(this);
      return json;
    }
  }
}
