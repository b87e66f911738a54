/*
 * Writes an HTTP/1.1 response straight to the client stream. The status line and headers are built
 * and sent on the first write or flush, and every later write goes directly to the stream. Cookies
 * of a response that redirects are parked in a per-thread field and sent with the next response
 * whose headers go out on the same thread. Redirect detaches from the stream without flushing and
 * throws ResponseRedirectException carrying the target URL. Once the response is detached, or
 * after an IOException, writes are silently dropped.
 */
using System.Globalization;
using System.IO;
using System.Text;
using Dalvato.Go.Common.Helpers;

namespace System.Web
{
    /// <summary>
    ///     Represents response from web server created to contact Web browser
    /// </summary>
    public abstract class HttpResponse : System.Web.UI.HtmlTextWriter
    {
        #region Constants

        private const string HEADERNAME_CONTENTTYPE = "Content-Type";
        private const string HEADERNAME_FIRSTROWFORMAT = "HTTP/1.1 {0} {1}\r\n";
        /// <summary>
        /// Default Content-Type, set before the constructor's argument checks and used unless a
        /// caller changes ContentType.
        /// </summary>
        private const string HEADERVALUE_CONTENTTYPE_APPLICATIONOBJECT = "application/Object";
        private const string HEADER_SEPARATOR = "\r\n";
        private const string URLPROTOCOL_HTTP = "http://";
        private const string URLPROTOCOL_HTTPS = "https://";
        private const string URLSEPARATOR_BACKSLASH = "\\";
        private const string URLSEPARATOR_QUERY = "?";
        private const string URLSEPARATOR_SLASH = "/";

        #endregion

        #region Fields

        // Per client thread: a redirect's cookies go only to the redirect response of the same request.
        [ThreadStatic]
        private static HttpCookieCollection PreviousCookies;
        /// <summary>
        /// Redirect reads this application's root directory to turn relative URLs into site paths.
        /// </summary>
        internal HttpApplication _application;
        private HttpCookieCollection _cookies = new HttpCookieCollection();
        private System.Collections.Generic.List<string> _customHeaders;
        private readonly string _description;
        /// <summary>
        /// Set once the header block has been attempted, so SendHeaders builds it at most once.
        /// </summary>
        private bool _hasSentHeader;
        /// <summary>
        /// Set by SendArrayToClient after an IOException so every later write is skipped.
        /// </summary>
        private bool _ioException;
        private System.IO.Stream _outputStream;
        private static int _sendCount;
        /// <summary>
        /// Serializes Close's check-close-detach sequence between threads.
        /// </summary>
        private readonly object _streamSynch = new object();

        #endregion

        /// <summary>
        /// Rejects a null description, stream or application and a negative status number;
        /// ResponseNumber and description form the status line, for example "HTTP/1.1 404 Not
        /// Found".
        /// </summary>
        internal HttpResponse(int number, string description, System.IO.Stream outputStream, HttpApplication application)
        {
            ContentType = HEADERVALUE_CONTENTTYPE_APPLICATIONOBJECT;
            if (description == null) throw new ArgumentNullException("description");
            if (number < 0) throw new ArgumentException("Number can't be negative.");
            if (outputStream == null) throw new ArgumentNullException("outputStream");
            if (application == null) throw new ArgumentNullException("application");
            ResponseNumber = number;
            _description = description;
            _outputStream = outputStream;
            _application = application;
            _ioException = false;
        }

        #region Properties

        /// <summary>
        /// Set to 10*1024*1024 = 10485760 bytes by the static constructor.
        /// </summary>
        public static int ChunkSize { get; set; }

        /// <summary>
        /// When false, each write uses BeginWrite and then waits for completion; when true, it uses
        /// a plain Write. Both block the caller until the write is done.
        /// </summary>
        public static bool SynchronousResponse { get; set; }

        public HttpCachePolicy Cache { get; set; }

        public string Charset { get; set; }

        public string ContentType { get; set; }

        public HttpCookieCollection Cookies => _cookies;

        /// <summary>
        /// True after Close, End, Dispose or either Redirect, all of which drop the stream
        /// reference.
        /// </summary>
        public bool IsClosed => _outputStream == null;

        public Stream OutputStream => _outputStream;
        

        #endregion

        // METHODS

        #region Methods

        public int ResponseNumber { get; set; }

        /// <summary>
        /// The line is stored as given; any header added after the headers have been sent is never
        /// written.
        /// </summary>
        public void AddHeader(string line)
        {
            _customHeaders = _customHeaders ?? new System.Collections.Generic.List<string>(1);
            _customHeaders.Add( line);
        }

        public void AddHeader(string name, string value)
        {
            _customHeaders = _customHeaders ?? new System.Collections.Generic.List<string>(1);
            _customHeaders.Add(name + ": " + value);
        }

        /// <summary>
        ///     Clears received data in the buffer.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        ///     Closes the connection.
        /// </summary>
        public override void Close()
        {
            // Flushes first, which sends the headers if they are still pending, and then closes
            // and disposes the stream.
            Close(true, true);
        }

        protected override void Dispose(bool disposing)
        {
            // Close runs whether or not disposing is true.
            Close();
            base.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Ends Response
        /// </summary>
        public void End()
        {
            Close();
        }

        /// <summary>
        ///     Sends all currently buffered output to the client
        /// </summary>
        public void Flush()
        {
            // Headers go out even with no body, so a response that is only flushed still gets its
            // status line and headers.
            if (!_hasSentHeader)
            {
                SendHeaders();
            }

            //  Flush the output
            if (_outputStream != null)
            {
                _outputStream.Flush();
            }
        }

        /// <summary>
        ///     Redirect to another page
        /// </summary>
        public void Redirect(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            // If headers sent on the other hand...

            if (_hasSentHeader)
            {
                throw new InvalidOperationException("Can't redirect because headers have already been sent to client.");
            }

            // Must run before Close, which sets _cookies to null.
            SaveCookiesForLater();
            // Detaches without flushing or closing the stream, so nothing from this response
            // reaches the client.
            Close(false, false);

            // If it isn't an external link, then add the domain information
            if (!url.StartsWith(URLPROTOCOL_HTTP, StringComparison.InvariantCulture) &&
                !url.StartsWith(URLPROTOCOL_HTTPS, StringComparison.InvariantCulture))
            {
                // A relative URL's path, without its query, is appended to the root and
                // normalized. On Windows, root "C:\web" and "sub\..\page.aspx?x=1" resolve to
                // "C:\web\page.aspx", which becomes "/page.aspx?x=1". A path that resolves outside
                // the root leaves the URL unchanged.
                string rootDir = _application.RootDirectory.FullName;

                string path = System.IO.Path.GetFullPath(rootDir + URLSEPARATOR_BACKSLASH +
                                                         url.Substring(0,
                                                             (url + URLSEPARATOR_QUERY).IndexOf(URLSEPARATOR_QUERY,
                                                                 StringComparison.InvariantCulture)));

                if (path.StartsWith(rootDir))
                {
                    path = path.Replace(rootDir, string.Empty).Replace(URLSEPARATOR_BACKSLASH, URLSEPARATOR_SLASH);

                    if (!path.StartsWith(URLSEPARATOR_SLASH))
                        path = URLSEPARATOR_SLASH + path;
                    // IndexOf must be greater than 0, so a URL that starts with '?' keeps no query
                    // and becomes "/".
                    if (url.IndexOf(URLSEPARATOR_QUERY) > 0)
                        path += url.Substring(url.IndexOf(URLSEPARATOR_QUERY));

                    url = path;
                }
            }

            throw new ResponseRedirectException(url);
        }

        /// <summary>
        ///     Redirect to another page.
        /// </summary>
        public void Redirect(string url, bool endResponse)
        {
            // Unlike the one-argument overload, the URL is used as given, cookies are not carried
            // to the next response, and there is no check for headers already sent. A null url
            // makes the exception constructor throw ArgumentNullException.
            _hasSentHeader = !endResponse;
            Close(false, false);

            throw new ResponseRedirectException(url);
        }

        /// <summary>
        ///     Sends a portion of bytes of given length to client.
        /// </summary>
        public void Write(byte[] bytes, int start, int length)
        {
            // Headers are sent lazily on the first write.
            if (!_hasSentHeader)
            {
                SendHeaders();
            }

            SendArrayToClient(bytes, start, length);
        }

        /// <summary>
        ///     Sends an array of bytes to client.
        /// </summary>
        public void BinaryWrite(byte[] bytes)
        {
            Write(bytes, 0, bytes.Length);
        }

        public override void Write(string value)
        {
            // Always UTF-8, whatever Charset says.
            var byteArray = Encoding.UTF8.GetBytes(value);
            Write(byteArray, 0, byteArray.Length);
        }

        /// <summary>
        ///     Sends a portion of bytes of given length to client and flushes buffer.
        /// </summary>
        public void WriteAndFlush(byte[] bytes, int start, int length)
        {
            // Flush runs before the bytes are written, so headers go out first; the bytes
            // themselves are written after that flush.
            Flush();
            SendArrayToClient(bytes, start, length);
        }

        /// <summary>
        ///     Sends a String to client with an "\r\n" added at the end
        /// </summary>
        public override void WriteLine(string line)
        {
            Write(line + HEADER_SEPARATOR);
        }

        #endregion

        // STATICS

        #region Constructors

        static HttpResponse()
        {
            ChunkSize = 10*1024*1024;
        }

        #endregion

        #region InstanceMethods

        /// <summary>
        /// Does nothing once detached. Otherwise it optionally flushes and drops the custom headers
        /// and cookies. It closes the stream only when closeStream is true, and always clears the
        /// reference so later writes are ignored.
        /// </summary>
        private void Close(bool flush, bool closeStream)
        {
            if (_outputStream != null)
            {
                if (flush)
                {
                    Flush();
                }

                _customHeaders = null;
                _cookies = null;

                lock (_streamSynch)
                {
                    // The stream is checked again under the lock because another thread may have
                    // detached it after the outer check.
                    if ((closeStream) && (_outputStream != null))
                    {
                        _outputStream.Close();
                        _outputStream.Dispose();
                    }

                    _outputStream = null;
                }
            }
        }

        private void SaveCookiesForLater()
        {
            // Stores the collection itself in the per-thread field; the next SendHeaders on this
            // thread writes it and then clears it.
            PreviousCookies = _cookies;
        }

        /// <summary>
        /// Locks on the stream object so concurrent writes do not interleave. An IOException stops
        /// all later writes; any other exception is swallowed, and that call's data is lost.
        /// </summary>
        private void SendArrayToClient(Byte[] bytes, int start, int length)
        {
            if ((_ioException) || (_outputStream == null)) return;

            lock (_outputStream)
            {
                try
                {
                    if (SynchronousResponse)
                    {
                        _outputStream.Write(bytes, start, length);
                    }
                    else
                    {
                        // Final di scrittura
                        var scm = new StreamAsyncCallbackManager(_outputStream.EndWrite, null);

                        // Inizio di scrittura
                        _outputStream.BeginWrite(bytes, start, length, scm.GetAsyncCallback, null);

                        // Attendo la fine del thread asincrono
                        scm.Wait();
                    }
                }
                catch (IOException)
                {
                    _ioException = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Order on the wire: status line, custom headers (Content-Type last among them), this
        /// response's cookies, cookies saved by an earlier redirect, then a blank line. Example:
        /// "HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\n\r\n".
        /// </summary>
        private void SendHeaders()
        {
            if (_hasSentHeader)
                return;

            var builder = new StringBuilder();

            builder.Append("HTTP/1.1 ");
            builder.Append(ResponseNumber.ToString(CultureInfo.InvariantCulture));
            builder.Append(" ");
            builder.Append(_description);
            builder.Append(HEADER_SEPARATOR);

            // Content-Type is appended to the custom header list, so it follows any headers added
            // earlier; Charset defaults to utf-8.
            AddHeader(HEADERNAME_CONTENTTYPE + ": " + ContentType + "; charset=" + (Charset ?? "utf-8"));

            // Any custom headers
            if (_customHeaders is {Count: > 0})
            {
                foreach (var headerLine in _customHeaders)
                {
                    builder.Append(headerLine).Append(HEADER_SEPARATOR);
                }
            }

            // Headers for cookies coming from maintained session
            if (_cookies is {Count: > 0})
            {
                foreach (HttpCookie c in _cookies)
                {
                    builder.Append(c.ToResponseHeaderString() + HEADER_SEPARATOR);
                }
            }

            // Headers for cookies resuming from changes decided but not applied
            if (PreviousCookies is {Count: > 0})
            {
                foreach (HttpCookie c in PreviousCookies)
                {
                    builder.Append(c.ToResponseHeaderString() + HEADER_SEPARATOR);
                }

                // Clearing after writing means the carried-over cookies are sent only once.
                PreviousCookies.Clear();
            }

            builder.Append(HEADER_SEPARATOR);

            var headerArray = Encoding.UTF8.GetBytes(builder.ToString());
            SendArrayToClient(headerArray, 0, headerArray.Length);

            // Set even when the send was skipped or failed, so the headers are never tried again.
            _hasSentHeader = true;
        }

        #endregion
    }

    /// <summary>
    ///     Represents exception necessary to leave current loop and to change the
    ///     response towards another page.
    /// </summary>
    public class ResponseRedirectException : Exception
    {
        private string _url;

        /// <summary>
        /// A null url is rejected, so Url is never null.
        /// </summary>
        internal ResponseRedirectException(string url)
        {
            if (url == null) throw new ArgumentNullException("url");
            _url = url;
        }

        /// <summary>
        /// Url of redirection target
        /// </summary>
        public string Url => _url;
    }
}
