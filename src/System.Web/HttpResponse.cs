/*
 * Writes an HTTP/1.1 response by hand onto a raw output stream. The status line and headers are
 * built once, on the first write or flush, and body bytes follow through a single locked send
 * routine. Headers and cookies collect in lists until SendHeaders runs, so they must be added
 * before the first Write, Flush or WriteAndFlush; headers added after that are not sent. Close
 * flushes, drops the header and cookie lists and detaches the stream, after which writes return
 * silently. Redirect closes without sending anything and signals the target by throwing
 * ResponseRedirectException, handing this response's cookies to the next response on the same
 * thread.
 */
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.Responses;
using System.Web.UI;
using Dalvato.Go.Constants;

namespace System.Web
{
  public abstract class HttpResponse : HtmlTextWriter
{
    #region Constants

    private const string HEADERNAME_CONTENTTYPE = "Content-Type";

    private const string HEADERNAME_FIRSTROWFORMAT = "HTTP/1.1 {0} {1}\r\n";

    private const string HEADERVALUE_CONTENTTYPE_APPLICATIONOBJECT = "application/Object";

    private const string HEADER_SEPARATOR = "\r\n";

    private const string URLPROTOCOL_HTTP = "http://";

    private const string URLPROTOCOL_HTTPS = "https://";

    private const string URLSEPARATOR_BACKSLASH = "\\";

    private const string URLSEPARATOR_QUERY = "?";

    private const string URLSEPARATOR_SLASH = "/";

    #endregion Constants

    #region Static Fields

    /// <summary>
    /// Largest block, in bytes, that file responses read and send per write. It is also the size
    /// limit for putting a file into the resource cache.
    /// </summary>
    public static int ChunkSize { get; set; }

    /// <summary>
    /// When true, sends use a blocking Write. Otherwise BeginWrite is started and the callback
    /// helper's Wait is called before the send returns.
    /// </summary>
    public static bool SynchronousResponse { get; set; }

    /// <summary>
    /// The cookies of a response that redirected, for the redirect response that follows it on the
    /// same client thread (each request runs on its own client thread).
    /// </summary>
    [ThreadStatic]
    private static HttpCookieCollection PreviousCookies = null;

    private static int _sendCount = 0;

    static HttpResponse()
    {
      // Default of 10 * 1024 * 1024 = 10,485,760 bytes.
      ChunkSize = 10*1024*1024; // 10 MB
    }

    #endregion Static Fields

    #region Instance Fields

    /// <summary>
    /// Supplies the web root for relative redirects. It is internal so file responses can use it
    /// for content types and error pages.
    /// </summary>
    internal HttpApplication _application;

    private HttpCookieCollection _cookies = new HttpCookieCollection();

    private System.Collections.Generic.List<string> _customHeaders = null;

    private string _description;

    /// <summary>
    /// Set once the status line and headers have gone out. It keeps them from being sent twice and
    /// makes Redirect(url) throw.
    /// </summary>
    private bool _hasSentHeader = false;

    /// <summary>
    /// Latched on the first IOException from the stream, after which every later send is skipped.
    /// </summary>
    private bool _ioException = false;

    private Stream _outputStream;

    /// <summary>
    /// Guards the close and the clearing of _outputStream in Close.
    /// </summary>
    private readonly object _streamSynch = new object();

    #endregion Instance Fields

    #region Fields

    public HttpCachePolicy Cache { get; set; }
    public string Charset { get; set; }
    public string ContentType { get; set; }
    public HttpCookieCollection Cookies
    {
      get
      {
        return this._cookies;
      }
    }
    public bool IsClosed
    {
      get
      {
        // A response counts as closed once Close has cleared the stream reference, whether or not
        // the underlying stream was closed.
        return _outputStream == null;
      }
    }

    #endregion Fields

    #region Private Methods

    /// <summary>
    /// flush sends pending headers first. closeStream decides whether the underlying stream is
    /// closed or only detached, which Redirect uses to skip both. The null check makes repeated
    /// calls no-ops.
    /// </summary>
    private void Close(bool flush, bool closeStream)
    {
      if (_outputStream != null)
      {
        if (flush)
        {
          Flush();
        }
        this._customHeaders = null;
        this._cookies = null;
        lock (_streamSynch)
        {
          if (closeStream && _outputStream != null)
          {
            _outputStream.Close();
            _outputStream.Dispose();
          }
          _outputStream = null;
        }
      }
    }

    /// <summary>
    /// Save cookies for the nex response (for using in the redirect redsponse).
    /// </summary>
    private void SaveCookiesForLater()
    {
      // The field is thread-static, so only the next response built on this thread sees it.
      // SendHeaders emits the cookies and then clears them.
      PreviousCookies = this._cookies;
    }

    private static string StripLineBreaks(string text)
    {
      if (text == null)
        return null;
      // Removing CR and LF keeps a value from ending its header line early and starting another
      // header or the body.
      return text.Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

    private void SendArrayToClient(byte[] bytes, int start, int length)
    {
      // Returns without sending after close or after an earlier IOException, so callers never see
      // stream errors from here.
      if (this._ioException || this._outputStream == null)
        return;

      lock (_outputStream)
      {
        try
        {
          if (!SynchronousResponse)
          {
            StreamAsyncCallbackManager result = new StreamAsyncCallbackManager(
              new AsyncEnder(_outputStream.EndWrite), null);
            _outputStream.BeginWrite(bytes, start, length, result.GetAsyncCallback, null);
            result.Wait();
          }
          else
          {
            _outputStream.Write(bytes, start, length);
          }
        }
        catch (IOException)
        {
          // Remembers the failure so later sends are skipped. Other exceptions are swallowed
          // without setting this latch.
          _ioException = true;
        }
        catch (Exception)
        {
        }
      }
    }

    private void SendHeaders()
    {
      if (this._hasSentHeader)
               return;

      StringBuilder builder = new StringBuilder();
      // Status line: for example, ResponseNumber 404 with description Not found gives HTTP/1.1 404
      // Not found followed by CRLF.
      builder.Append("HTTP/1.1 " + this.ResponseNumber.ToString(CultureInfo.InvariantCulture) + " " + StripLineBreaks(this._description) + HEADER_SEPARATOR);
      // Content-Type goes through the custom header list, so it is emitted with the other headers.
      // Charset defaults to utf-8, giving for example application/Object; charset=utf-8.
      AddHeader(HEADERNAME_CONTENTTYPE + ": " + ContentType + "; charset=" + (Charset ?? "utf-8"));

      if (this._customHeaders != null && this._customHeaders.Count > 0)
      {
        foreach (string line in this._customHeaders)
        {
          builder.Append(line).Append(HEADER_SEPARATOR);
        }
      }

      if (_cookies != null && _cookies.Count > 0)
      {
        foreach (var cookie in _cookies)
        {
          HttpCookie httpCookie = (HttpCookie)cookie;
          builder.Append(httpCookie.ToResponseHeaderString() + HEADER_SEPARATOR);
        }
      }

      // Cookies saved by a redirect on this thread are added after this response's own cookies,
      // then cleared so they go out only once.
      if (PreviousCookies != null && PreviousCookies.Count > 0)
      {
        foreach (var cookie in PreviousCookies)
        {
          HttpCookie httpCookie = (HttpCookie)cookie;
          builder.Append(httpCookie.ToResponseHeaderString() + HEADER_SEPARATOR);
        }
        PreviousCookies.Clear();
      }

      // The blank line ends the header block; anything written after it is body.
      builder.Append(HEADER_SEPARATOR);
      byte[] headerData = Encoding.UTF8.GetBytes(builder.ToString());
      SendArrayToClient(headerData, 0, headerData.Length);
      // Marked as sent even when the stream is gone or the send failed, so the headers are never
      // retried.
      _hasSentHeader = true;
  }

    #endregion Private Methods

    #region Public Properties

    public Stream OutputStream
    {
      get
      {
        return this._outputStream;
      }
    }
    public int ResponseNumber { get; set; }

    /// <summary>
    /// The reason phrase of the status line (after ResponseNumber).
    /// </summary>
    public string StatusDescription
    {
      get { return _description; }
      set { _description = value ?? string.Empty; }
    }
    #endregion Public Properties

    #region Instance Constructors

    /// <summary>
    /// Throws for a null description, stream or application, or for a negative number. ContentType
    /// defaults to application/Object until a subclass or caller changes it.
    /// </summary>
    internal HttpResponse(int number, string description, Stream outputStream, HttpApplication application)
    {
      this.ContentType = HttpResponse.HEADERVALUE_CONTENTTYPE_APPLICATIONOBJECT;
      if (description == null)
                throw new ArgumentNullException("description");
      if (number < 0)
                throw new ArgumentException("Number can't be negative.");
      if (outputStream == null)
                throw new ArgumentNullException("outputStream");
      if (application == null)
                throw new ArgumentNullException("application");

      this.ResponseNumber = number;
      this._description = description;
      this._outputStream = outputStream;
      this._application = application;
      this._ioException = false;
    }

    #endregion Instance Constructors

    #region Public Methods
    public void AddHeader(string line)
    {
      this._customHeaders = this._customHeaders ?? new System.Collections.Generic.List<string>(1);
      // The line is taken as a complete header, name and value included, for example
      // WWW-Authenticate: Basic realm="Login".
      this._customHeaders.Add(StripLineBreaks(line));
    }

    public void AddHeader(string name, string value)
    {
      this._customHeaders = this._customHeaders ?? new System.Collections.Generic.List<string>(1);
      this._customHeaders.Add(StripLineBreaks(name + ": " + value));
    }

    public void Clear()
    {
    }

    public override void Close()
    {
      Close(true, true);
    }

    //
    // Summary:
    //     Sends all currently buffered output to the client and then closes the socket connection.
    public void End()
    {
      Close();
    }
    
    // Summary:
    //     Sends all currently buffered output to the client.
    public void Flush()
    {
      if (this._hasSentHeader == false)
      {
        this.SendHeaders();
      }
      if (this._outputStream != null)
      {
          this._outputStream.Flush();
      }
    }

    /// <summary>
    /// Never returns normally: it always ends by throwing ResponseRedirectException with the
    /// resolved URL, for a caller to turn into a new response. Absolute http or https URLs pass
    /// through unchanged; other URLs are resolved against the web root.
    /// </summary>
    public void Redirect(string url)
    {
      if (url == null)
      {
        throw new ArgumentNullException("url");
                    }
      if (this._hasSentHeader)
      {
        throw new InvalidOperationException("Can't redirect because headers have already been sent to client.");
      }

      // Cookies are saved before Close, because Close sets the field to null.
      SaveCookiesForLater();

      // Detaches the stream without flushing or closing it, so no headers go out and the
      // connection stays open for the redirect response.
      Close(false, false);
      if (!url.StartsWith(URLPROTOCOL_HTTP, StringComparison.InvariantCulture) &&
          !url.StartsWith(URLPROTOCOL_HTTPS, StringComparison.InvariantCulture))
      {
        string webRootDirectoryPath = this._application.RootDirectory.FullName;
          // Takes the path before any query: a/b.aspx?x=1 gives a/b.aspx. Appending ? ensures
          // IndexOf finds a match when there is no query.
          string urlStartSeparatorless = url.Substring(0, (url + URLSEPARATOR_QUERY).IndexOf(URLSEPARATOR_QUERY, StringComparison.InvariantCulture));
        // GetFullPath resolves .. segments, so the result can land outside the web root.
        string absolutePath = Path.GetFullPath(webRootDirectoryPath + URLSEPARATOR_BACKSLASH + urlStartSeparatorless);
        // Only paths that stay under the root are rewritten; any other url is passed on as given.
        if (absolutePath.StartsWith(webRootDirectoryPath))
        {
          // Turns the file path into a site-relative URL. For example, root C:\site and path
          // C:\site\a\b.aspx give \a\b.aspx, which becomes /a/b.aspx.
          absolutePath = absolutePath.Replace(webRootDirectoryPath, string.Empty).Replace(URLSEPARATOR_BACKSLASH, URLSEPARATOR_SLASH);
          if (!absolutePath.StartsWith(URLSEPARATOR_SLASH))
          {
            absolutePath = URLSEPARATOR_SLASH + absolutePath;
          }
          // Re-attaches the original query string, such as ?x=1, which was cut off before the path
          // was resolved.
          if (url.IndexOf(URLSEPARATOR_QUERY) > 0)
          {
            absolutePath += url.Substring(url.IndexOf(URLSEPARATOR_QUERY));
          }
          url = absolutePath;
        }
      }
      throw new ResponseRedirectException(url);
    }
    
    //
    // Summary:
    //     Redirection, with termination
    //
    // Parameters:
    //   url:
    //     location to redirect
    //
    //   endResponse:
    //     Terminate current response
    public void Redirect(string url, bool endResponse)
    {
        // With endResponse false, the response is marked as having sent its headers, so a later
        // flush won't emit them. Unlike Redirect(url), cookies are not kept for the next response
        // and the url is passed on as given.
        _hasSentHeader = !endResponse;
        Close(false, false);
        throw new ResponseRedirectException(url);
    }

    /// <summary>
    /// Headers go out on the first write, so headers and cookies added after it are not sent.
    /// </summary>
    public void Write(byte[] bytes, int start, int length)
    {
      if (_hasSentHeader == false)
      {
        this.SendHeaders();
      }
      this.SendArrayToClient(bytes, start, length);
    }
    public void BinaryWrite(byte[] bytes)
    {
      this.Write(bytes, 0, bytes.Length);
    }
    public override void Write(string value)
    {
      // Text is always encoded as UTF-8, whatever Charset declares.
      byte[] valueData = Encoding.UTF8.GetBytes(value);
      Write(valueData, 0, valueData.Length);
    }

    /// <summary>
    /// Flush sends any pending headers and flushes the stream before these bytes are written; the
    /// new bytes themselves are not flushed by this call.
    /// </summary>
    public void WriteAndFlush(byte[] bytes, int start, int length)
    {
      Flush();
      SendArrayToClient(bytes, start, length);
    }

    public override void WriteLine(string line)
    {
      // Lines end with CRLF.
      this.Write(line + HttpResponse.HEADER_SEPARATOR);
    }

    #endregion Public Methods

    #region Protected Methods

    /// <summary>
    /// Closes with a flush, so disposing an unsent response still writes its headers.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      Close();
      base.Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion Protected Methods
}
}
