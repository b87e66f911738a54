/*
 * Builds the HTTP responses the server sends, one class per status code, all based on
 * HttpResponseFile. The error responses set File to the page GetErrorCodeFile finds for their
 * code, which is null when none is configured or the file does not exist; in that case no body is
 * sent. SendContentAndDispose then writes Content-Type, Content-Length and Cache-Control headers
 * and streams the file in ChunkSize pieces. It can also serve or fill a shared byte cache keyed by
 * full path. It disposes the response on every path.
 */
using System;
using System.Globalization;
using Dalvato.Go.Common.Helpers;
using System.IO;

namespace System.Web.Responses
{
    /// <summary>
    /// 401: asks for basic authentication and sends the error page configured for this status code.
    /// </summary>
    internal sealed class HttpResponse401:HttpResponseFile
    {
        public HttpResponse401(Stream stream, HttpApplication application)
            : base(401, "Unauthorized", stream, application)
        {
            // The header makes browsers prompt the user for basic credentials.
            this.AddHeader("WWW-Authenticate: Basic realm=\"Login\"");
            this.File = application.GetErrorCodeFile(401);
        }
    }

    /// <summary>
    /// 403: sends the error page configured for this status code.
    /// </summary>
    internal sealed class HttpResponse403 : HttpResponseFile
    {
        public HttpResponse403(Stream stream, HttpApplication application) : base(403, "Forbidden", stream, application)
        {
            this.File = application.GetErrorCodeFile(403);
        }
    }


    /// <summary>
    /// 302: redirection header, sent instead of the response 200 or 404.
    /// - Location: (mandatory) The url of the new resource
    /// </summary>
    internal sealed class HttpResponse302 : HttpResponseFile
    {
        /// <summary>
        /// File stays null, so only the status line and headers, including Location, are sent.
        /// </summary>
        public HttpResponse302(Stream stream, HttpApplication application, string redirectUrl) : base(302, "Object moved", stream, application)
        {
            this.AddHeader("Location: " + redirectUrl);
        }
    }

    /// <summary>
    /// 200: normal response
    /// </summary>
    internal sealed class HttpResponse200 : HttpResponseFile
    {
        /// <summary>
        /// File is not set here; until the caller assigns one, SendContentAndDispose sends no body.
        /// </summary>
        public HttpResponse200(Stream stream, HttpApplication application, HttpRequest request) : base(200, "OK", stream, application){ }
    }

    /// <summary>
    /// 400: bad format for request.
    /// </summary>
    internal sealed class HttpResponse400 : HttpResponseFile
    {
        public HttpResponse400(Stream stream, HttpApplication application) :        base(400, "Bad request", stream, application)
{
    this.File = application.GetErrorCodeFile(400);
        }
    }

    /// <summary>
    /// 404: can't find the document requested.
    /// </summary>
    internal sealed class HttpResponse404 : HttpResponseFile
    {
        public HttpResponse404(Stream stream, HttpApplication application)
            : base(404, "Resource not found", stream, application)
        {
            this.File = application.GetErrorCodeFile(404);
        }
    }

    /// <summary>
    /// 501: the requested handler is not implemented.
    /// </summary>
    internal sealed class HttpResponse501:HttpResponseFile
    {
        public HttpResponse501(Stream stream, HttpApplication application) : base(501, "Not implemented", stream, application)
        {
            this.File = application.GetErrorCodeFile(501);
        }
    }

    /// <summary>
/// Creates an Http response from a File
/// </summary>
    internal abstract class HttpResponseFile : HttpResponse
    {
        public FileInfo File { get; set; }

        internal HttpResponseFile(int number, string description, Stream outputStream, HttpApplication application)
            : base(number, description, outputStream, application)
        {
            _application = application;
        }

        /// <summary>
        /// Exceptions are dumped rather than rethrown, and the finally block disposes the response
        /// whether or not the file was sent.
        /// </summary>
        internal void SendContentAndDispose()
        {
            try
            {
                if (this.File != null)
                {
                    if (_application != null)
                    {
                        // Extensions with no mapping get "application/Object" from GetContentType.
                        this.ContentType = _application.GetContentType(this.File.Extension);
                    }

                    bool UseSharedCache = false;
                    if (HttpApplication.IsResourceExstensionAvailableForCache(this.File.Extension))
                    {
                        // On a cache hit the stored bytes are sent without opening the file, so
                        // changes to the file on disk are not seen.
                        if (HttpApplication.ExistResourcesOnCache(File.FullName))
                        {
                            var buffer = HttpApplication.GetResourcesFromCache(File.FullName);
                            this.AddHeader("Content-Length", buffer.Length.ToString(CultureInfo.InvariantCulture));
                            // Cache-Control is only added for statuses below 400, so clients do
                            // not keep error pages.
                            if (ResponseNumber < 400)
                            {
                                this.AddHeader("Cache-Control", "max-age=432000, public");
                            }
                            this.WriteAndFlush(buffer, 0, buffer.Length);
                            return;
                        }

                        UseSharedCache = true;
                    }

                    var buff = new byte[1];
                    using (var stream = File.OpenRead())
                    {
                        long dataSize = File.Length;
                        this.AddHeader("Content-Length", dataSize.ToString());
                        if (ResponseNumber < 400)
                        {
                            this.AddHeader("Cache-Control", "max-age=432000, public");
                        }

                        var syssize = dataSize;
                        
                        do
                        {
                            // Example: with a ChunkSize of 4096, a 10,000-byte file goes out as
                            // 4096, 4096 and 1808 bytes. An empty file makes one pass that writes
                            // nothing.
                            long currentlength = Math.Min(syssize, ChunkSize);
                            buff = new byte[currentlength];
                            stream.Read(buff, 0, (int) currentlength);
                            this.WriteAndFlush(buff, 0, (int) currentlength);
                            syssize = syssize - currentlength;
                        } while (syssize > 0);

                        stream.Close();

                        // buff holds only the last chunk, so the cache is filled only for files
                        // that fit in a single chunk; Clone gives the cache its own array.
                        if(UseSharedCache && dataSize <= ChunkSize)
                        {
                            HttpApplication.AddResourcesToCache(File.FullName, (byte[])buff.Clone());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileSystemHelper.DumpException(ex);
            }
            finally
            {
                base.Dispose(true);
            }
        }
    }
}
