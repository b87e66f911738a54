/*
 * Reads one HTTP request from a network stream into this object's properties. Parse reads the
 * status line (verb, URL with query string, version) and then header lines up to the first empty
 * one. Cookie, authorization, user-agent, content-type and accept-language headers go to their own
 * parsers; every other header, plus user-agent and content-type, is kept in ServerVariables under
 * its lowercase name. For a POST, the body is read next: multipart bodies go through ParseMime
 * into Files, FilePath and Form, and other bodies are split as URL-encoded pairs into Form. Query
 * and form text is decoded by ReplaceQueryArgumentEscapeCodes, which also handles UTF-8 byte
 * sequences. CreateContext attaches the HttpContext whose server, application and session the path
 * helpers and indexer read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace System.Web
{
    /// <summary>
    /// Represents http request from web browser
    /// </summary>
    public sealed class HttpRequest
    {
        #region Constants

        /// <summary>
        /// Lowercase because Parse lowercases each header name before the switch.
        /// </summary>
        private const string Authorization = "authorization";
        /// <summary>
        /// Includes the trailing space; its length is part of the offset ParseBasicAuthorization
        /// skips.
        /// </summary>
        private const string Basic = "basic ";
        private const string ContentLength = "content-length";
        private const string ContentTypeText = "content-type";
        private const string Cookie = "cookie";
        private const string Get = "GET";
        private const string HttpVersionPrefix = "HTTP/";
        private const string Options = "OPTIONS";
        private const string Post = "POST";
        private const string UserAgentText = "user-agent";
        private const string UserLanguageText = "accept-language";

        #endregion

        #region Fields

        /// <summary>
        /// Static lock object, so ParseMime runs for at most one request at a time across all
        /// instances.
        /// </summary>
        private static readonly object Synch = new object();

        private int _contentLength;

        /// <summary>
        /// Only these three verbs are accepted; ParseStatusLine throws
        /// NotImplementedRequestException for any other.
        /// </summary>
        public enum VerbType
        {
            Get,
            Post,
            Options
        }

        #endregion

        #region Methods

        /// <summary>
        /// Decodes '+' to a space and %XX to the matching character. A decoded or literal character
        /// with bit 0x80 set is taken as a UTF-8 lead byte, and Utf8Management reads the rest of
        /// the sequence. Any malformed escape or invalid sequence makes the whole result an empty
        /// string rather than a partial one. Examples: "a%20b" gives "a b", "%C3%A9" gives "é", and
        /// "%zz" gives "".
        /// </summary>
        internal static string ReplaceQueryArgumentEscapeCodes(string value)
        {
            if (value.Length == 0)
            {
                return value;
            }

            var arr = value.ToCharArray();
            var idx = 0;
            int cnt = arr.Length;
            var output = new List<char>();

            while (idx < cnt)
            {
                // PercentDecode advances idx past everything it consumes, which is one character
                // or three for an escape.
                var c = PercentDecode(arr, ref idx);
                if (c.HasValue)
                {
                    // check if needed Utf8 decode
                    if ((c.Value & 0x80) != 0)
                    {
                        // a four-byte encoding gives two chars (a surrogate pair)
                        var chars = Utf8Management(arr, ref idx, c.Value);
                        // A bad lead byte or continuation aborts the whole value instead of
                        // skipping the sequence.
                        if (chars == null)
                            return string.Empty;
                        output.AddRange(chars);
                        continue;
                    }
                }

                if (c.HasValue)
                {
                    output.Add(c.Value);
                }
                else
                {
                    // Null here means an escape had invalid hex or was cut off at the end of the
                    // input.
                    return string.Empty;
                }
            }

            arr = output.ToArray();
            return new string(arr);
        }

        /// <summary>
        /// Consumes one character, or three for "%XX", and returns the decoded character. It
        /// returns null when a '%' has fewer than two characters after it, for example "%4", or
        /// when the two characters are not hex.
        /// </summary>
        private static char? PercentDecode(char[] array, ref int idx)
        {
            var res = array[idx++];
            switch (res)
            {
                case '+':
                    return ' ';
                case '%':
                    {
                        // idx already points past the '%', so both idx and idx+1 must be inside
                        // the array.
                        if (idx + 1 >= array.Length)
                            break;
                        var hex = new string(new[] { array[idx++], array[idx++] });

                        // 0x prefix not allowed
                        var charnum = StringConversions.FromHexToUInt32NoPreambleAllowed(hex);
                        if (charnum.HasValue)
                        {
                            return (char)charnum.Value;
                        }

                        return null;
                    }
                default:
                    return res;
            }

            return null;
        }

        /// <summary>
        /// The lead byte's high bits give the sequence length: 110xxxxx means 2, 1110xxxx means 3
        /// and 11110xxx means 4. Each continuation byte is read through PercentDecode, so it may be
        /// escaped or literal. The bytes are decoded into at most two characters, and the result is
        /// accepted only if the decoder used every byte and produced one character, or two when the
        /// first is a high surrogate. For example "%E2%82%AC" gives one character from 3 bytes.
        /// </summary>
        private static string Utf8Management(char[] array, ref int idx, char firstChar)
        {
            int cnt;

            // The cast keeps only the low 8 bits of the character.
            var c = (byte)firstChar;
            if ((c & 0xE0) == 0xC0)
            {
                /* 110xxxxx  two-byte encoding */
                cnt = 2;
            }
            else if ((c & 0xF0) == 0xE0)
            {
                /* 1110xxxx  three-byte encoding */
                cnt = 3;
            }
            else if ((c & 0xF8) == 0xF0)
            {
                /* 11110xxx  four-byte encoding */
                cnt = 4;
            }
            else
            {
                /* no utf8 */
                return null;
            }

            var arrBytes = new byte[cnt];
            arrBytes[0] = c;
            for (var i = 1; i < cnt; i++)
            {
                var b = PercentDecode(array, ref idx);
                if (b.HasValue)
                {
                    arrBytes[i] = (byte)b.Value;
                }
                else
                {
                    /* no utf8 */
                    return null;
                }
            }

            // Two characters are enough because a four-byte sequence decodes to a surrogate pair
            // and shorter ones decode to one character.
            var res = new char[2];
            var d = Encoding.UTF8.GetDecoder();
            d.Convert(arrBytes, 0, cnt, res, 0, 2, false, out var usedB, out var usedC, out var completed);
            if (completed && usedB == cnt && usedC == (char.IsHighSurrogate(res[0]) ? 2 : 1))
                return new string(res, 0, usedC);

            return null;
        }

        /// <summary>
        /// Each "key=value" piece must split into exactly two parts, so "a=b=c" and a bare "flag"
        /// are dropped. The first occurrence of a decoded key wins and later duplicates are
        /// ignored. Both key and value are percent-decoded.
        /// </summary>
        private void ParseArguments(string[] stringArgs, CompactDictionary<string> dictionary)
        {
            foreach (var argument in stringArgs)
            {
                var keyValue = argument.Split('=');
                if (keyValue.Length != 2)
                {
                    continue;
                }

                var key = ReplaceQueryArgumentEscapeCodes(keyValue[0]);
                if (dictionary.ContainsKey(key))
                {
                    continue;
                }

                var value = ReplaceQueryArgumentEscapeCodes(keyValue[1]);
                dictionary[key] = value;
            }
        }

        /// <summary>
        /// Receives the whole header line. The skipped length is "authorization" (13) plus "basic "
        /// (6) plus the ": " separator (2), so the Base64 text starts at index 21. Text that is not
        /// valid Base64 throws FormatException, which Parse traces and rethrows.
        /// </summary>
        private void ParseBasicAuthorization(string line)
        {
            line = line.Substring(Authorization.Length + Basic.Length + 2);
            var byteLine = Convert.FromBase64String(line);
            // Splitting at the first ':' only keeps any ':' inside the password; decoded text
            // without a ':' leaves UserName and Password unset.
            var extractedAuth = Encoding.UTF8.GetString(byteLine, 0, byteLine.Length).Split(new[] { ':' }, 2);
            if (extractedAuth.Length == 2)
            {
                UserName = extractedAuth[0];
                Password = extractedAuth[1];
            }
        }

        /// <summary>
        /// Each ';'-separated piece becomes its own HttpCookie named by the trimmed text before its
        /// first '='; the raw piece, leading space included, becomes the cookie's string value.
        /// </summary>
        private void ParseCookies(string value)
        {
            var setCookies = value.Split(';');

            foreach (var setCookie in setCookies)
            {
                var cookie = new HttpCookie();
                cookie.StringValue = setCookie;
                cookie.Name = setCookie.Split('=')[0].Trim();
                cookie.Parse();
                Cookies.Add(cookie);

                // Only the first cookie carrying a SessionId value sets SessionId, which keeps its
                // first 36 characters; a shorter value makes Substring throw
                // ArgumentOutOfRangeException.
                if (SessionId == null)
                {
                    var sessionValue = cookie.Values[HttpSession.SESSION_NAME_PREFIX];
                    if (sessionValue != null)
                        SessionId = sessionValue.Substring(0, 36);
                }
            }
        }

        /// <summary>
        ///     Parses the whole mime body and fills Content and Form collections
        /// </summary>
        private void ParseMime(CompactStream reader)
        {
            // Runs under the static lock. For each part it reads header lines up to the blank
            // line, picking name= and filename= from their ';' parameters. A file part named
            // "fuParameters" is copied into a MemoryStream in Files. Any other file part is
            // written to the upload folder, and its path and size are recorded. A part without a
            // file stores the single line that follows its headers in Form. Only the first file is
            // handled this way (nFiles == 0).
            lock (Synch)
            {
                var line = reader.ReadLine();
                var fileName = string.Empty;
                short nFiles = 0;

                while (!reader.EndOfStream)
                {
                    if (line.IndexOf(ContentTypeBoundary, 0, StringComparison.Ordinal) > 0)
                    {
                        // skip the content-encoding part, there will never be any of interest for us
                        line = reader.ReadLine();
                    }

                    var name = string.Empty;
                    do
                    {
                        // A null line means the stream has ended, so parsing stops for the whole
                        // body.
                        if (line == null)
                            return;

                        var values = line.Split(';');
                        var colon = values[0].IndexOf(':');
                        if (colon == -1)
                        {
                            // Inside a do-while, continue jumps to the loop condition, so a line
                            // without a colon is skipped and the next line is read.
                            continue;
                        }

                        switch (values[0].Substring(0, colon).ToLower())
                        {
                            case ContentTypeText: // contains actual text with binary data
                                break;
                            case "content-transfer-encoding": // 7bit, 8bit, binary, quoted-printable, base64
                                break;
                            case "content-disposition": // <form-data> | <attachment>
                                break;
                        }

                        // Parameters follow the first ';', for example: form-data; name="f";
                        // filename="a.txt".
                        for (var i = 1; i < values.Length; i++)
                        {
                            var equals = values[i].IndexOf('=');
                            if (equals == -1)
                                continue;

                            switch (values[i].Substring(0, equals).Trim().ToLower())
                            {
                                case "name":
                                    name = RemoveDoubleQuotes((values[i].Substring(equals + 1)));
                                    break;
                                case "filename":
                                    fileName = RemoveDoubleQuotes((values[i].Substring(equals + 1)));

                                    break;
                            }
                        }
                    } while (!reader.EndOfStream && (line = reader.ReadLine()) != string.Empty);

                    if (fileName != string.Empty && name.Equals("fuParameters") && nFiles == 0)
                    {
                        var memoryStream = new MemoryStream();
                        // Copies the part body into the stream until the boundary bytes, which
                        // start with CRLF and "--" as set in Parse.
                        reader.ReadStream(new ASCIIEncoding().GetBytes(ContentTypeBoundary), memoryStream);
                        Files[ReplaceQueryArgumentEscapeCodes(name)] = memoryStream;
                        FilePath = fileName;
                        nFiles++;
                    }
                    else if (fileName != string.Empty && nFiles == 0)
                    {
                        // The upload folder is created on demand before the first file is written.
                        if (!Directory.Exists(HttpServerUtility.FileUploadTemporaryFolder))
                            Directory.CreateDirectory(HttpServerUtility.FileUploadTemporaryFolder);

                        // Keeps only the last path segment the platform recognizes, so directories
                        // sent by the client are not used in the target path.
                        var shortFileName = System.IO.Path.GetFileName(fileName);

                        if (shortFileName == null)
                        {
                            // GetFileName returns null only for null input; continue restarts the
                            // outer loop with the current line.
                            continue;
                        }

                        FilePath = System.IO.Path.Combine(HttpServerUtility.FileUploadTemporaryFolder, shortFileName);

                        // FileMode.Create replaces an existing file with the same name in the
                        // upload folder.
                        using (var f =
                            new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite))
                        {
                            reader.ReadStream(new ASCIIEncoding().GetBytes(ContentTypeBoundary), f);
                            f.Flush();
                            nFiles++;
                            // The length is read after Flush, so it counts every byte copied.
                            FileLengthInBytes = f.Length;
                        }
                    }
                    else
                    {
                        if (!reader.EndOfStream)
                        {
                            // Only the first line after the part headers is kept, so a field value
                            // spread over several lines keeps just its first line.
                            Form[ReplaceQueryArgumentEscapeCodes(name)] = reader.ReadLine();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a non-empty content-length header; a non-numeric length makes
        /// int.Parse throw. The length is passed to the stream before any body read. Only an exact
        /// "multipart/form-data" type, with parameters already stripped in Parse, goes to
        /// ParseMime. Every other type is read as URL-encoded text into Form.
        /// </summary>
        private void ParsePostContent(
            CompactStream stream,
            CompactNetworkStream cns)
        {
            if (!ServerVariables.ContainsKey(ContentLength) || (ServerVariables[ContentLength] == string.Empty) || (ServerVariables[ContentLength] == null))
            {
                return;
            }

            _contentLength = int.Parse(ServerVariables[ContentLength]);
            stream.SetLength(_contentLength);

            if (_contentLength <= 0) return;

            switch (ContentType)
            {
                case "multipart/form-data":
                    stream.TheCompactNetworkStream = cns;
                    ParseMime(stream);
                    break;
                case "application/x-www-form-urlencoded":
                default:
                {
                    var content = new StringBuilder();
                    // The buffer is at most 4096 characters; a length of 10000 is read as 4096,
                    // 4096 and 1808, stopping early if the stream returns nothing.
                    var buffer = new char[Math.Min(_contentLength, 4096)];
                    var remaining = _contentLength;
                    while (remaining > 0)
                    {
                        var read = stream.ReadBlock(buffer, 0, Math.Min(buffer.Length, remaining));
                        if (read <= 0)
                        {
                            break;
                        }

                        content.Append(buffer, 0, read);
                        remaining -= read;
                    }

                    ParseArguments(content.ToString().Split('&'), Form);
                    break;
                }
            }
        }

        /// <summary>
        /// Text after the first '?' becomes RawQueryString and is parsed into QueryString. RawUrl
        /// keeps the query. Without a '?', RawQueryString keeps the empty value set by the
        /// constructor.
        /// </summary>
        private string ParseQueryString()
        {
            var pos = RawUrl.IndexOf("?", StringComparison.Ordinal);
            if (pos == -1) return RawUrl;
            RawQueryString = RawUrl.Substring(pos + 1);

            ParseArguments(RawQueryString.Split('&'), QueryString);

            return RawQueryString;
        }

        /// <summary>
        /// Needs exactly three space-separated parts, for example "GET /a?x=1 HTTP/1.1", which
        /// gives Verb Get, RawUrl "/a?x=1" and HttpVersion "1.1". A URL containing a raw space
        /// gives four parts and a BadRequestException.
        /// </summary>
        private void ParseStatusLine(string line)
        {
            var values = line.Split(' ');
            if (values.Length != 3)
            {
                throw new BadRequestException();
            }

            switch (values[0].Trim().ToUpper())
            {
                case Get:
                    Verb = VerbType.Get;
                    break;
                case Post:
                    Verb = VerbType.Post;
                    break;
                case Options:
                    Verb = VerbType.Options;
                    break;
                default:
                    throw new NotImplementedRequestException();
            }

            RawUrl = values[1].Trim();
            ParseQueryString();

            // Strips the "HTTP/" prefix, leaving just the version number.
            HttpVersion = values[2].Trim().Replace(HttpVersionPrefix, string.Empty);
        }

        /// <summary>
        /// Splits on ';' and then on ',', dropping pieces that start with 'q'.
        /// "en-US,en;q=0.9,it;q=0.8" yields en-US, en and it in that order. Weights are discarded,
        /// and pieces are not trimmed, so "en;q=0.9, it" yields " it" with its space.
        /// </summary>
        private void ParseUserLanguage(string line)
        {
            var language = line.Split(';');
            foreach (var result in language)
            {
                var resultLine = result.Split(',');
                foreach (var a in resultLine)
                {
                    if (!a.StartsWith("q"))
                    {
                        UserLanguages.Add(a);
                    }
                }
            }
        }

        /// <summary>
        ///     Remove begin end end double quotes rapresentig a string
        /// </summary>
        private string RemoveDoubleQuotes(string value)
        {
            // Trims, then cuts the first and last characters when the value starts with a quote:
            // "\"x\"" becomes x. A lone quote character makes Substring throw.
            value = value.Trim();
            if (value.StartsWith("\""))
            {
                return value.Substring(1, value.Length - 2);
            }

            return value;
        }

        #endregion

        /// <summary>
        /// Filled by ParseUserLanguage in header order.
        /// </summary>
        public readonly Collection<string> UserLanguages = new Collection<string>();
        // METHODS

        #region Constructors

        public HttpRequest()
        {
            // Every collection starts empty so the properties can be read before, or without,
            // Parse.
            ServerVariables = new Dictionary<string, string>();
            RawQueryString = string.Empty;
            Cookies = new CompactDictionary<HttpCookie>(new Dictionary<string, HttpCookie>());
            Files = new CompactDictionary<Stream>(new Dictionary<string, Stream>());
            FilePath = string.Empty;
            Form = new CompactDictionary<string>(new Dictionary<string, string>());
            QueryString = new CompactDictionary<string>(new Dictionary<string, string>());
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Put together data from QueryString, Form, Session and Application.
        /// </summary>
        /// <remarks>
        ///     ASP.NET behave different with Request[] when the value is on multiple variables.
        /// </remarks>
        public object this[string key] => QueryString[key] ?? Form[key] ?? Context.Session[key] ?? Context.Application[key];

        public string ContentType { get; private set; }

        public string ContentTypeBoundary { get; private set; }

        public HttpContext Context { get; set; }

        public CompactDictionary<HttpCookie> Cookies { get; }

        public CompactDictionary<Stream> Files { get; }

        public long FileLengthInBytes { get; set; }

        public FileInfo Filename { get; internal set; }

        public string FilePath { get; set; }

        public CompactDictionary<string> Form { get; }

        public string HttpVersion { get; private set; }

        public bool IsLocal => false;

        public string Password { get; private set; }

        public string PhysicalApplicationPath
        {
            get => Context.Application.RootDirectory.FullName;
            set => Context.Application.RootDirectory = new System.IO.DirectoryInfo(value);
        }

        public string RawQueryString { get; private set; }

        public string RawUrl { get; private set; }

        public IPAddress RemoteEndPoint { get; private set; }

        public CompactDictionary<string> QueryString { get; }

        public Dictionary<string, string> ServerVariables { get; }

        public string SessionId { get; set; }

        public string SourceName { get; set; }

        /// <summary>
        /// Built only when a host header was received, and always with the http scheme; otherwise
        /// null.
        /// </summary>
        public Uri Url => ServerVariables.ContainsKey("host") ? new Uri("http://" + ServerVariables["host"] + RawUrl) : null;

        public string UserAgent { get; private set; }

        /// <summary>
        /// RemoteEndPoint is set at the start of Parse, so before that this throws
        /// NullReferenceException.
        /// </summary>
        public string UserHostAddress => RemoteEndPoint.ToString();

        public string UserHostName => string.Empty;

        public string UserName { get; private set; }

        public VerbType Verb { get; private set; }

        #endregion

        /// <summary>
        /// The context is always created, but its application and session come only from the
        /// server's first registered application and stay unset when there is none. Any exception
        /// is traced and swallowed, which can leave Context partly filled.
        /// </summary>
        public void CreateContext(HttpServerUtility caller)
        {
            try
            {
                Context = new HttpContext
                          {
                              Server = caller,
                              Request = this
                          };

                if (Context.Server.Applications.Count == 0)
                {
                    return;
                }

                Context.Application = Context.Server.Applications[0];
                Context.Session = caller.Applications[0].Session;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(this, "CreateContext(HttpServerUtility)", new object[] { caller}, ex);
            }
        }

        #region Methods

        /// <summary>
        /// Adds only the response's cookies, and only when includeResponse is true and a response
        /// exists; the request's own Cookies are never added.
        /// </summary>
        public void FillInCookiesCollection(HttpCookieCollection cookieCollection, bool includeResponse)
        {
            var response = Context.Response;
            if (!includeResponse || response == null)
                return;

            var thisCookies = response.Cookies;
            if (thisCookies.Count == 0)
                return;

            // Copying to an array first means the loop does not enumerate the live response
            // collection while AddCookie runs, even if cookieCollection is that same collection.
            var thisCookiesArray = new HttpCookie[thisCookies.Count];
            thisCookies.CopyTo(thisCookiesArray, 0);

            for (var i = 0; i < thisCookiesArray.Length; i++)
            {
                cookieCollection.AddCookie(thisCookiesArray[i], true);
            }
        }

        /// <summary>
        /// Compares the directory of the requested file with the application root after trimming
        /// trailing separators from the root. It matches when they are equal or when the directory
        /// starts with the root plus a separator. With root "/srv/web/", "/srv/web/a/b.html" is
        /// inside and "/srv/webx/b.html" is not. The comparison is case-sensitive.
        /// </summary>
        public bool IsFileInWebDirectory()
        {
            var path1 = System.IO.Path.GetDirectoryName(Context.Request.Filename.FullName);
            if (path1 == null)
                return false;

            var path2 = Context.Application.RootDirectory.FullName.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            return path1 == path2 || path1.StartsWith(path2 + System.IO.Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Reads the request in order: status line, headers up to the first empty line or end of
        /// stream, then the body for POST only. Exceptions are traced and rethrown. An empty status
        /// line after the single retry ends parsing quietly, with no exception and the request left
        /// mostly empty.
        /// </summary>
        internal void Parse(
            NetworkStream baseStream,
            IPAddress remoteEndPoint,
            CompactNetworkStream cns)
        {
            try
            {
                // The reader is disposed when parsing ends, which is after the POST body has also
                // been read.
                using (var reader = new CompactStream(baseStream))
                {
                    RemoteEndPoint = remoteEndPoint;

                    var line = reader.ReadLine();
                    if (string.IsNullOrEmpty(line))
                    {
                        Tracer.Trace(TraceLevel.Semantic, this, "Parse(NetworkStream baseStream, IPAddress remoteEndPoint)", null, "Request's status line could not be retrieved at first attempt. Waiting 30 seconds.");

                        // if first readline is string empty, wait 30 seconds and retry
                        Thread.Sleep(TimeSpan.FromSeconds(30));
                        line = reader.ReadLine();
                    }

                    if (string.IsNullOrEmpty(line))
                    {
                        Tracer.Trace(TraceLevel.Semantic, this, "Parse(NetworkStream baseStream, IPAddress remoteEndPoint)", new object[] { baseStream, remoteEndPoint }, "Request's status line could not be retrieved: CompactStream.ReadLine() timed out.");
                        // Se anche questo secondo tentativo di ReadLine() fallisce
                        // termino l'esecuzione ritornando al chiamante
                        return;
                    }

                    ParseStatusLine(line);

                    // Header names are lowercased and values kept unchanged; a header repeated
                    // later overwrites the earlier value in ServerVariables.
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        // ^.*: .*$
                        int colon = line.IndexOf(": ", StringComparison.Ordinal);
                        // Lines without ": " are ignored, so "Name:value" with no space after the
                        // colon is dropped.
                        if (colon == -1)
                            continue;

                        string name = line.Substring(0, colon).ToLower();
                        string value = line.Substring(colon + 2);

                        switch (name)
                        {
                            case Cookie:
                                ParseCookies(value);
                                continue;
                            case Authorization:
                                // The scheme is matched case-insensitively;
                                // ParseBasicAuthorization gets the full line because it skips the
                                // header name by length.
                                if (value.ToLower().StartsWith(Basic))
                                {
                                    ParseBasicAuthorization(line);
                                }

                                continue;
                            case UserAgentText:
                                UserAgent = value;
                                break;
                            case ContentTypeText:
                                // "multipart/form-data; boundary=xyz" gives ContentType
                                // "multipart/form-data" and ContentTypeBoundary "\r\n--xyz"; the
                                // CRLF prefix lets body reading stop at the delimiter together
                                // with the line break before it.
                                var valuer = value.Split(';');
                                ContentType = valuer[0].Trim();

                                for (int i = 1; i < valuer.Length; i++)
                                {
                                    int eq = valuer[i].IndexOf('=');
                                    if (eq > 0 && valuer[i].Substring(0, eq).Trim().ToLower() == "boundary")
                                        ContentTypeBoundary = "\r\n--" + RemoveDoubleQuotes(valuer[i].Substring(eq + 1));
                                }

                                break;
                            case UserLanguageText:
                                ParseUserLanguage(value);
                                continue;
                        }

                        // Headers whose case ends with break, such as user-agent and content-type,
                        // are stored here too; those ending with continue are not.
                        ServerVariables[name] = value;
                    }

                    // Bodies of GET and OPTIONS requests are left unread.
                    if (Verb == VerbType.Post)
                    {
                        ParsePostContent(reader, cns);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(this, "Parse(NetworkStream, IPAddress)", new object[] { baseStream, remoteEndPoint }, ex);
                throw;
            }
        }

        public void ResetCookies()
        {
            // Clears only the request-side cookies; SessionId is not reset.
            Cookies.Clear();
        }

        #endregion
    }
}
