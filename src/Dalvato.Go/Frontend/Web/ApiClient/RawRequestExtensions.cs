/*
 * Copies the content type and content-disposition header from a RestSharp response onto the
 * outgoing ASP.NET response, so a passed-through download keeps its media type and file name.
 */
using RestSharp;
using System;
using System.Linq;
using System.Web;

namespace Dalvato.Go.Frontend.Web.ApiClient
{
    public static class RawRequestExtensions
    {
        public static void CopyCustomHeader(this HttpResponse responseDestination, RestResponse rawResponseSource)
        {
            var contentTypeHeader = rawResponseSource.ContentHeaders.FirstOrDefault(x => x.Name == "Content-Type");
            if (contentTypeHeader != null)
                responseDestination.ContentType = contentTypeHeader.Value.ToString();

            // The name comparison is exact-case, so this matches only a header spelled in lower
            // case; when a header is absent the destination is left unchanged.
            var contentDispositionHeader = rawResponseSource.ContentHeaders.FirstOrDefault(x => x.Name == "content-disposition");
            if (contentDispositionHeader != null)
                responseDestination.AddHeader("content-disposition", contentDispositionHeader.Value.ToString());
        }
    }
}
