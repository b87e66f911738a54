/*
 * Answers the RVD page's browser calls for the device stored in Session["SelectedDevice"]. The
 * form value exec selects the action. "load" starts a new RVD handler and returns its layout.
 * "poll" returns the display status of the cached handler. "func" sends a button press or click by
 * function code. RVDManager turns the layout and status objects into the JSON text the browser
 * reads.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.BusinessObjects.RVD;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using System.Text;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Tools
{
	public class RvdInvocation : WebRemoteInvocation
	{
		public override string Key {
			get { return "RvdInvocation"; }
		}

		protected override void Process ()
		{
			var exec = Request ["exec"] as string;
			// With no exec value nothing is written at all.
			if (String.IsNullOrEmpty (exec))
				return;
			var dev = Session ["SelectedDevice"] as PhysicalDevice;
			// Without a device in session every action gets the error object.
			if (dev == null) {
				Response.Write ("{'error': true}");
				return;
			}
			switch (Request.Form ["exec"]) {
			case "load":
				var h = dev.GetNewRvdHandler ();
				if (h != null) {
					// The handler is started with the rvd folder under the web application; the
					// image paths in the layout JSON point into "/rvd/".
					var layout = h.Start (Paths.WebApplicationFolder + "/rvd");
					Response.Write (RVDManager.GetLayoutJson (layout));
				} else
					Response.Write (DictionaryConstants.DEVICE_HAS_NO_RVD.Translate (CultureCode));
				break;
			case "poll":				
				// Poll and func use the cached handler, not a new one.
				var h1 = dev.GetCachedRvdHandler ();
				if (h1 != null) {
					var status = h1.GetDisplayStatus ();
					Response.Write (RVDManager.GetStatusJson (status));
				} else
					Response.Write (DictionaryConstants.DEVICE_HAS_NO_RVD.Translate (CultureCode));
				break;
			case "func":
				// Int32.Parse throws when code is missing or not a number.
				var funcCode = Int32.Parse (Request.Form ["code"]);
				var eventType = Request.Form ["event"];
				var h2 = dev.GetCachedRvdHandler ();
				var ack = "ack";
				if (h2 != null) {
					switch (eventType) {
					case "mdown":
						h2.Down (funcCode);
						break;
					case "click":
						h2.Click (funcCode);
						break;
					default:
						// Any other event value gets the reply "err" and no call to the handler.
						ack = "err";
						break;
					}
					Response.Write ("{'state':'" + ack + "'}");
				} else
					Response.Write (DictionaryConstants.DEVICE_HAS_NO_RVD.Translate (CultureCode));
				break;
			default:
				Response.Write ("{'error': true}");
				break;
			}
		}
	}

	internal static class RVDManager
	{
		readonly static JavaScriptSerializer JsSerializer = new JavaScriptSerializer ();

		internal static string GetLayoutJson (IRVDLayout layout)
		{
			var layoutWebUI = new DisplayRVD ();
			//generate general
			var generalInfo = new GeneralInfoRVD {
				bitmap = "/rvd/" + layout.Background.BackgroundImage,
				emptyimageurl = "/media/img/Others/EmptySmall.gif",
				blink = layout.GeneralInfo.BlinkTime,
				keypress = layout.GeneralInfo.KeyPressedTime,
				offset_x = 0,
				offset_y = 0,
				x = 0,
				y = 0,
			};
			layoutWebUI.general = generalInfo;

			//generate buttons
			IDictionary<String, ButtonRVD> bttns = new Dictionary<String, ButtonRVD> ();
			foreach (IRVDButton rvdB in layout.Buttons) {
				// The last five characters of DownImage are dropped; for example, a 12-character
				// name keeps its first 7. A name shorter than five characters makes Substring
				// throw.
				var image = "/rvd/" + rvdB.DownImage.Substring(0,rvdB.DownImage.Length - 5);
				var b = new ButtonRVD {
					bitmap = image,
					function = rvdB.FunctionCode,
					h = rvdB.YDim,
					w = rvdB.XDim,
					x = layout.Background.XOffset + rvdB.XPos,
					y = layout.Background.YOffset + rvdB.YPos
				};
				// Keys are the button ids as text; a repeated id makes Dictionary.Add throw.
				bttns.Add(rvdB.Id.ToString(), b);
			}
			layoutWebUI.buttons = bttns;

			var items = new Dictionary<String, ElementRVD> ();
			foreach (var item in layout.GraphicItems) {
				var diC = new ElementRVD { 
					bitmap_off = "/rvd/" + item.BlinkImage,
					bitmap_on = "/rvd/" + item.OnImage,
					x = layout.Background.XOffset + item.XPos,
					y = layout.Background.YOffset + item.YPos
				};
				items.Add(item.Id.ToString(), diC);
			}
			layoutWebUI.display = items;
			return JsSerializer.Serialize (layoutWebUI);
		}

		internal static string GetStatusJson (IEnumerable<IRVDGraphicItemStatus> status)
		{
			var sb = new StringBuilder (2000);
			bool first = true;
			// The status text is built by hand with a 2000-character starting buffer; a null or
			// empty status gives a display object with no entries.
			sb.Append ("{'display': {");
			if (status != null) {
				foreach (var s in status) {
					if (first)
						first = false;
					else
						sb.Append (",");
					var blink = s.IsBlinking;
					// A blinking item also counts as on. For example, IsOn false and IsBlinking
					// true give view 1 and blink 1.
					var on = s.IsOn || blink;
					sb.AppendFormat ("\"{0}\":{{\"view\":{1},\"blink\":{2}}}", s.Id, on ? 1 : 0, blink ? 1 : 0);
				}
			}
			sb.Append ("}}");
			return sb.ToString ();
		}
	}
}
