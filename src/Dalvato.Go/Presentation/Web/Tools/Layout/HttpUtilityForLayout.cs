/*
 * Builds the relative URL for a layout image, URL-encoding the file name into the query string.
 */
using System.Net;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	internal class HttpUtilityForLayout
	{
		internal static string ImagePath(int layoutId, string imageFileName)
		{
			return "/Tools/LayoutImages.aspx?layoutId=" + layoutId.ToString() + "&image=" + WebUtility.UrlEncode(imageFileName);
		}
	}
}
