/*
 * Defines one sealed response type per status code, each fixing the number and reason phrase
 * passed to HttpResponseFile. The error responses set File to the application's page for their
 * code, so SendContentAndDispose sends that page. The 200 response leaves File for the caller to
 * set, and the 302 response only adds a Location header.
 */
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using System;
using System.IO;
using Dalvato.Go.Constants;

namespace System.Web.Responses
{
  internal sealed class HttpResponse401: HttpResponseFile
{
    public HttpResponse401(Stream stream, HttpApplication application) : base(401, "Unauthorized", stream, application)
    {
      // Asks the client for Basic credentials. It is added in the constructor so it is in place
      // before any write sends the headers.
      this.AddHeader("WWW-Authenticate: Basic realm=\"Login\"");
      this.File = application.GetErrorCodeFile(401);
    }

  }
  internal sealed class HttpResponse403 : HttpResponseFile
{
    public HttpResponse403(Stream stream, HttpApplication application) : base(403, "Forbidden", stream, application)
    {
      this.File = application.GetErrorCodeFile(403);
    }

  }
  internal sealed class HttpResponse302 : HttpResponseFile
{
    public HttpResponse302(Stream stream, HttpApplication application, string redirectUrl)
      : base(302, "Object moved", stream, application)
        {
            // No File is set, so the body is empty and only the headers, including Location, are
            // sent.
            AddHeader("Location", redirectUrl);
        }
    }
  internal sealed class HttpResponse200 : HttpResponseFile
{
    #region Instance Constructors

    /// <summary>
    /// File is left unset here.
    /// </summary>
    public HttpResponse200(Stream stream, HttpApplication application, HttpRequest request)
      : base(200, "OK", stream, application)
    {
    }
    
    #endregion Instance Constructors
}
  internal sealed class HttpResponse400 : HttpResponseFile
{
    public HttpResponse400(Stream stream, HttpApplication application): base(400, "Bad request", stream, application)
    {
      this.File = application.GetErrorCodeFile(400);
    }

  }
  internal sealed class HttpResponse404 : HttpResponseFile
{
    /// <summary>
    /// The exception message is appended directly to the reason phrase. Line breaks in it are
    /// stripped when the status line is built.
    /// </summary>
    public HttpResponse404(Stream stream, HttpApplication application, Exception ex) : base(404, "File not found" + ex.Message, stream, application)
       {
            this.File = application.GetErrorCodeFile(404);
        }
    }
  internal sealed class HttpResponse501 : HttpResponseFile
 {
    public HttpResponse501(Stream stream, HttpApplication application) : base(501, "Not implemented", stream, application)
       {
            this.File = application.GetErrorCodeFile(501);
        }
    }
}
