/*
 * Turns one raw HTTP request read from a network stream into a request object that exposes verb,
 * URL, headers, cookies, credentials, query and form arguments, and uploaded files. Parse is the
 * entry point: it reads the status line, then header lines up to the first empty line, and reads a
 * POST body as either URL-encoded form data or multipart MIME. The query and form arguments are
 * decoded from percent escapes and UTF-8 bytes into the same kind of dictionaries. CreateContext
 * links the request to an HttpContext, which the indexer, PhysicalApplicationPath and
 * IsFileInWebDirectory read from, so it must run before those members are used.
 */
using System;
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
    /// Implements a custom HttpRequest.
    /// </summary>
    public sealed class HttpRequest
    {
        #region --- CONSTANTS

        /// <summary>
        /// Header names are lowercased before the switch in Parse, so these keys are written in
        /// lowercase to match.
        /// </summary>
        private const string AUTHORIZATION = "authorization";
        /// <summary>
        /// Includes the trailing space and is compared against the lowercased header value, so
        /// "Basic xyz" and "BASIC xyz" both match.
        /// </summary>
        private const string BASIC = "basic ";
        private const string CONTENT_LENGTH = "content-length";
        private const string CONTENT_TYPE = "content-type";
        private const string COOKIE = "cookie";
        private const string GET = "GET";
        private const string HTTP_VERSION_PREFIX = "HTTP/";
        private const string OPTIONS = "OPTIONS";
        private const string POST = "POST";
        private const string USER_AGENT = "user-agent";
        private const string USER_LANGUAGE = "accept-language";

        /// <summary>
        /// Lock shared by all instances. ParseMime takes it, so only one request at a time, across
        /// the whole process, parses multipart content.
        /// </summary>
        private static object Synch = new object();

        #endregion

        #region --- FIELDS

        /// <summary>
        /// The three argument dictionaries are created once per request and filled during parsing;
        /// callers read them through Form, QueryString and Files.
        /// </summary>
        private readonly CompactDictionary<string> _formArguments = new CompactDictionary<string>(new Dictionary<string,string>());
        private readonly CompactDictionary<string> _queryStringArguments = new CompactDictionary<string>(new Dictionary<string,string>());
        private readonly CompactDictionary<Stream> _uploadedFiles = new CompactDictionary<Stream>(new Dictionary<string,Stream>());

        private string _contentType;
        private string _contentTypeBoundary;
        private HttpContext _context;
        private CompactDictionary<HttpCookie> _cookies;
        /// <summary>
        /// Holds the parsed content-length header of a POST; it also caps how many characters the
        /// body reader reads.
        /// </summary>
        private int _contentLength;
        private long _fileLengthInBytes;
        private FileInfo _filename;
        private string _filePath;
        private string _httpVersion;
        private string _password;
        private string _rawQueryString;
        private string _rawUrl;
        private IPAddress _remoteEndPoint;
        private Dictionary<string, string> _serverVariables;
        private string _sessionId;
        private string _sourceName;
        private string _userAgent;
        private string _userName;
        private VerbType _verb;

        #endregion

        #region --- PUBLIC PROPERTIES
        
        /// <summary>
        /// Gets the name of the output content's type.
        /// </summary>
        public string ContentType
        {
	        get { return _contentType; }
            private set { _contentType = value; }
        }

        /// <summary>
        /// Gets the multipart content's boundary value.
        /// </summary>
        public string ContentTypeBoundary
        {
            get { return _contentTypeBoundary; }
            private set { _contentTypeBoundary = value; }
        }

        /// <summary>
        /// Gets the current HttpContext object.
        /// </summary>
        public HttpContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Contains the received or set cookies.
        /// </summary>
        public CompactDictionary<HttpCookie> Cookies
        {
            get { return _cookies; }
            private set { _cookies = value; }
        }

        /// <summary>
        /// Gets or sets the request download's file size.
        /// </summary>
        public long FileLengthInBytes
        {
            get { return _fileLengthInBytes; }
            set { _fileLengthInBytes = value; }
        }

        /// <summary>
        /// Gets the downloaded file defined from the client request.
        /// </summary>
        public FileInfo Filename
        {
            get { return _filename; }
            internal set { _filename = value; }
        }

        /// <summary>
        /// Gets the client file path as reading from the incoming request.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Contains the uploaded files.
        /// </summary>
        public CompactDictionary<Stream> Files
        {
            get
            {
                return _uploadedFiles;
            }
        }

        /// <summary>
        /// Contains the form's arguments.
        /// </summary>
        public CompactDictionary<string> Form
        {
            get
            {
                return _formArguments;
            }
        }

        /// <summary>
        /// Gets the HyperText Transfer Protocol version.
        /// </summary>
        public string HttpVersion
        {
            get { return _httpVersion; }
            private set { _httpVersion = value; }
        }

        /// <summary>
        /// Gets a true value when the request is coming from the local machine.
        /// </summary>
        public bool IsLocal
        {
            get
            {
                // Always returns false, whatever the remote address is.
                return false;
            }
        }

        /// <summary>
        /// Gets the client password got from the client request.
        /// </summary>
        public string Password
        {
            get { return _password; }
            private set { _password = value; }
        }

        /// <summary>
        /// Gets the physical/logical file system information about the web.
        /// </summary>
        public string PhysicalApplicationPath
        {
            get
            {
                // Reads through Context, so it needs CreateContext to have run and an application
                // to have been assigned.
                return Context.Application.RootDirectory.FullName;
            }
            set
            {
                Context.Application.RootDirectory = new DirectoryInfo(value);
            }
        }

        /// <summary>
        /// Contains the query string's arguments.
        /// </summary>
        public CompactDictionary<string> QueryString
        {
            get
            {
                return _queryStringArguments;
            }
        }

        /// <summary>
        /// Gets the whole query string.
        /// </summary>
        public string RawQueryString
        {
            get { return _rawQueryString; }
            private set { _rawQueryString = value; }
        }

        /// <summary>
        /// Gets the raw url as incoming from the client request.
        /// </summary>
        public string RawUrl
        {
            get { return _rawUrl; }
            private set { _rawUrl = value; }
        }

        /// <summary>
        /// Gets the remote IP endpoint.
        /// </summary>
        public IPAddress RemoteEndPoint
        {
            get { return _remoteEndPoint; }
            private set { _remoteEndPoint = value; }
        }

        /// <summary>
        /// Gets all the client server variables as incoming from the request.
        /// </summary>
        public Dictionary<string, string> ServerVariables 
        {
            get { return _serverVariables; }
            private set { _serverVariables = value; }
        }

        /// <summary>
        /// Gets the current client session identifier.
        /// </summary>
        public string SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        /// <summary>
        /// Gets the request's source name.
        /// </summary>
        public string SourceName
        {
	        get { return _sourceName; }
            set { _sourceName = value; }
        }
	
        /// <summary>
        /// Gets the client's request Url.
        /// </summary>
        public Uri Url
        {
            get
            {
                try
                {
                    return ServerVariables.ContainsKey("host") ? new Uri("http://" + ServerVariables["host"] + RawUrl) : null;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the client's UserAgent.
        /// </summary>
        public string UserAgent
        {
            get { return _userAgent; }
            private set { _userAgent = value; }
        }

        /// <summary>
        /// Gets the client's user host address.
        /// </summary>
        public string UserHostAddress
        {
            get 
            { 
                // RemoteEndPoint is set only by Parse, so this property reflects the address
                // passed to it.
                return RemoteEndPoint.ToString(); 
            }
        }

        /// <summary>
        /// Gets the client's user host name.
        /// </summary>
        public string UserHostName
        {
            get 
            { 
                // Always returns an empty string; no host-name lookup is made.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the client's acceptable user languages.
        /// </summary>
        public Collection<string> UserLanguages = new Collection<string>();

        /// <summary>
        /// Gets the client's username.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            private set { _userName = value; }
        }

        /// <summary>
        /// Gets the request verb type.
        /// </summary>
        public VerbType Verb
        {
            get { return _verb; }
            private set { _verb = value; }
        }

        /// <summary>
        /// Gets the HttpRequest's stored object using the specified key.
        /// </summary>
        public object this[string key]
        {
            get
            {
                // Looks in the query string first, then the form, then the session, then the
                // application. A later source is consulted only when every earlier one yields
                // null, so a query argument hides a form field with the same key.
                return _queryStringArguments[key] ?? _formArguments[key] ?? Context.Session[key] ?? Context.Application[key];
            }
        }

        #endregion

        #region --- CONSTRUCTORS

        /// <summary>
        /// Instanciates an HttpRequest object.
        /// </summary>
        public HttpRequest()
        {
            // Starts with empty but non-null values, so header lookups and query-string reads work
            // before, or without, a successful Parse.
            ServerVariables = new Dictionary<string, string>();
            RawQueryString = string.Empty;
            Cookies = new CompactDictionary<HttpCookie>(new Dictionary<string,HttpCookie>());
            FilePath = string.Empty;
        }

        #endregion

        #region --- PUBLIC METHODS

        /// <summary>
        /// Creates an Http Context.
        /// </summary>
        /// <param name="caller">HttpServerUtility object.</param>
        public void CreateContext(HttpServerUtility caller)
        {
            try
            {
                // Also publishes the new context through the static HttpContext.Current, so it
                // becomes the current context for code that reads that property.
                Context = new HttpContext();
                HttpContext.Current = Context;
                Context.Server = caller;
                Context.Request = this;

                // Only the first registered application and its session are attached. With no
                // applications, Application and Session stay unset, and members that read them
                // will fail.
                if (Context.Server.Applications.Count > 0)
                {
                    Context.Application = Context.Server.Applications[0];
                    Context.Session = caller.Applications[0].Session;
                }
            }
            catch(Exception e)
            {
                // Exceptions are traced and swallowed, so the context may be left partly built.
                Tracer.TraceException(this, "CreateContext(HttpServerUtility)", new object[] { caller }, e);
            }
        }

        /// <summary>
        /// Fills in the specified client cookies collection.
        /// </summary>
        /// <param name="cookieCollection">HttpCookieCollection object.</param>
        /// <param name="includeResponse">Include cookies sent from server to client.</param>
        public void FillInCookiesCollection(HttpCookieCollection cookieCollection, bool includeResponse)
        {
            HttpResponse response = Context.Response;

            // Only the response's cookies are copied; this request's own Cookies collection is not
            // added to cookieCollection.
            if(includeResponse && (response != null))
            {
                HttpCookieCollection serverCookies = response.Cookies;

                if(serverCookies.Count > 0)
                {
                    // The cookies are first copied into an array, and each one is then passed to
                    // AddCookie in order.
                    HttpCookie[] 
                        cookies = new HttpCookie[serverCookies.Count];

                    serverCookies.CopyTo(cookies, 0);

                    for(int i = 0; i < cookies.Length; i++)
                    {
                        cookieCollection.AddCookie(cookies[i], true);
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether the incoming file is in the web directory.
        /// </summary>
        public bool IsFileInWebDirectory()
        {
            // Uses the directory of the resolved Filename, which must already be set.
            string directory = Path.GetDirectoryName(Context.Request.Filename.FullName);
            // Trailing separators are trimmed from the root, so "C:\web\" and "C:\web" compare the
            // same.
            string root = Context.Application.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Requires a separator after the root, so that a sibling folder is not counted as
            // inside. With root "C:\web", the directory "C:\web\img" is inside, but "C:\webx"
            // fails the StartsWith check.
            return directory == root || directory.StartsWith(root + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Resets this request cookies.
        /// </summary>
        public void ResetCookies()
        {
            Cookies.Clear();
        }

        #endregion

        #region --- INTERNAL METHODS

        /// <summary>
        /// Parses the incoming request.
        /// </summary>
        /// <param name="baseStream">The network stream.</param>
        /// <param name="remoteEndPoint">The looking remote end point.</param>
        /// <param name="cns">The incoming CompactNetworkStream.</param>
        /// <returns>This httprequest.</returns>
        internal HttpRequest Parse(NetworkStream baseStream, IPAddress remoteEndPoint, CompactNetworkStream cns)
        {
            try
            {
                // The reader is disposed when parsing ends, including the POST body read inside
                // this block.
                using (CompactStream reader = new CompactStream(baseStream))
                {
                    RemoteEndPoint = remoteEndPoint;

                    // Gets the status line.
                    string line = reader.ReadLine();
                    // An empty first read gets one retry after a 30-second blocking wait on this
                    // thread. A second empty read makes Parse return null instead of this request.
                    if (string.IsNullOrEmpty(line))
                    {
                        Tracer.Trace(TraceLevel.WarningLevel, this, "Parse(NetworkStream baseStream, IPAddress remoteEndPoint)", null, "Request's status line could not be retrieved at first attempt. Waiting 30 seconds.");
                        Thread.Sleep(TimeSpan.FromSeconds(30.0));
                        line = reader.ReadLine();
                    }

                    if (string.IsNullOrEmpty(line))
                    {
                        Tracer.Trace(TraceLevel.WarningLevel, this, "Parse(NetworkStream baseStream, IPAddress remoteEndPoint)", new object[] { baseStream, remoteEndPoint }, "Request's status line could not be retrieved: CompactStream.ReadLine() timed out.");
                        return null;
                    }

                    // Throws for a malformed status line or an unsupported verb. The catch below
                    // traces the exception and rethrows it to the caller.
                    ParseStatusLine(line);
                    
                    // Header lines are read until the first empty line, which ends the header
                    // block in HTTP.
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        // Only "name: value" with a colon followed by a space is recognised; other
                        // lines are skipped. The key is lowercased so it can match the constants
                        // and be looked up case-insensitively in ServerVariables.
                        int pos = line.IndexOf(": ", StringComparison.Ordinal);

                        if (pos == -1) continue;

                        string key = line.Substring(0, pos).ToLower();
                        string value = line.Substring(pos + 2);

                        switch (key)
                        {
                            case CONTENT_TYPE:
                                {
                                    // For "multipart/form-data; boundary=abc", ContentType becomes
                                    // "multipart/form-data" and ContentTypeBoundary becomes
                                    // "\r\n--abc". That boundary string is the marker ParseMime
                                    // reads file data up to.
                                    string[] temp = value.Split(';');

                                    ContentType = temp[0].Trim();

                                    for (int i = 1; i < temp.Length; i++)
                                    {
                                        int eq = temp[i].IndexOf('=');
                                        if (eq > 0 && temp[i].Substring(0, eq).Trim().ToLower() == "boundary")
                                            ContentTypeBoundary = "\r\n--" + RemoveDoubleQuotes(temp[i].Substring(eq + 1));
                                    }
                                    break;
                                }
                            // The cookie, authorization and accept-language headers end with
                            // continue, so they are consumed here and never stored in
                            // ServerVariables. Content-type and user-agent use break, so they are
                            // stored as well.
                            case COOKIE:
                                {
                                    ParseCookies(value);
                                    continue;
                                }
                            case AUTHORIZATION:
                                {
                                    if (value.ToLower().StartsWith(BASIC)) 
                                        ParseBasicAuthorization(line);
                                    continue;
                                }
                            case USER_AGENT:
                                {
                                    UserAgent = value;
                                    break;
                                }
                            case USER_LANGUAGE:
                                {
                                    ParseUserLanguage(value);
                                    continue;
                                }
                        }

                        // A repeated header overwrites the earlier value, so the last occurrence
                        // wins.
                        ServerVariables[key] = value;
                    }

                    // Only POST requests have a body read. GET and OPTIONS bodies are left unread.
                    if (Verb == VerbType.Post)
                    {
                        ParsePostContent(reader, cns);
                    }
                }
            }
            catch(Exception e)
            {
                Tracer.TraceException(this, "Parse(NetworkStream, IPAddress)", new object[] { baseStream, remoteEndPoint }, e);
                throw;
            }
		    
		    return this;
        }

        /// <summary>
        /// Replaces percent based characters keywords with their real characters.
        /// </summary>
        internal static string ReplaceQueryArgumentEscapeCodes(string value)
        {
            // Any escape that fails to decode makes the whole result an empty string, not a partly
            // decoded one.
            if (value.Length == 0)
            {
                return value;
            }

            char[] array = value.ToCharArray();
            int length = array.Length;
            int idx= 0;

            List<char> retVal= new List<char>();

            while(idx < length)
            {
                // Each call consumes one character, or three for a percent escape, and moves idx
                // past them.
                char? c = PercentDecode(array, ref idx);
                if (c != null)
                {
                    // If MSB set, there may be more byte coming
                    if ((c & 0x80) != 0)
                    {
                        // A four-byte sequence gives two chars (a surrogate pair)
                        string chars = UTF8Management(array, ref idx, c.Value);
                        if (chars == null)
                            return string.Empty;
                        // A sequence of four bytes adds two chars, a surrogate pair; shorter
                        // sequences add one.
                        retVal.AddRange(chars);
                        continue;
                    }
                }

                if (c.HasValue)
                {
                    retVal.Add(c.Value);
                }
                else
                {
                    return string.Empty;
                }
            }

            array = retVal.ToArray();
            
            return new string(array);
        }

        //This method handle a potential % sequence in value, and decode this sequence.
        //ref param idx is incremented by the number of consummated characters
        private static char? PercentDecode(char[] array, ref int idx)
        {
            // A '+' becomes a space, as in form encoding. "%41" becomes 'A' and moves idx by 3.
            // Any other character is returned unchanged.
            char c = array[idx++];

            if (c == '+')
            {
                return ' ';
            }

            if (c == '%')
            {
                // Needs two characters after '%'. "%4" at the end of the input, or non-hex digits,
                // yields null, which the callers treat as a decoding failure.
                if (idx + 1 < array.Length)
                {
                    // idx advances past both hex digits even when the conversion then fails.
                    string toConvert=new string(new char[] { array[idx++], array[idx++] });
                    
                    uint? intResult = StringConversions.FromHexToUInt32NoPreambleAllowed(toConvert);

                    if(intResult!=null)
                    {
                        return (char)intResult.Value;
                    }

                    return default(char?);
                }
                return default(char?);
            }

            return c;
        }

        private static string UTF8Management(char[] array, ref int idx, char firstChar)
        {
            //The number of byte to decode depend of the first character
            int decodageSize=0;
            // The lead byte's high bits give the sequence length; a continuation byte (10xxxxxx)
            // or an invalid lead byte returns null.
            byte firstByte=(byte)firstChar;

            if ((firstByte & 224) == 192) //110xxxxx => 2 bytes
            {
                decodageSize = 2;
            }
            else if ((firstByte & 240) == 224) //1110xxxx => 3 bytes
            {
                decodageSize = 3;
            }
            else if ((firstByte & 248) == 240) //11110xxx => 4 bytes
            {
                decodageSize = 4;
            }
            else
            {
                return null;
            }

            byte[] bytes=new byte[decodageSize];

            bytes[0]=firstByte;

            // The continuation bytes are read through PercentDecode, so each of them may be
            // escaped or literal.
            for(int i=1;i<decodageSize;i++)
            {
                char? c=PercentDecode(array,ref idx);

                if(c!=null)
                    bytes[i]=(byte)c.Value;
                else
                    //Error
                    return null;
            }

            // Two chars are enough because one UTF-8 sequence of at most four bytes decodes to at
            // most one surrogate pair.
            char[] decodeCharArray=new char [2];
            int bytesConverted,charsConverted;
            bool istExhausted;

            Decoder utf8Decoder=Encoding.UTF8.GetDecoder();
            // flush is false, so an incomplete sequence stays buffered in the decoder instead of
            // producing a replacement char; the checks below then reject it.
            utf8Decoder.Convert(bytes, 0, decodageSize, decodeCharArray, 0, 2, false, out bytesConverted, out charsConverted, out istExhausted);

            // Accepts the result only if every byte was used and the decoder emitted exactly one
            // char, or two when the first is a high surrogate. Anything else, such as a truncated
            // or overlong sequence, returns null.
            if(!istExhausted || bytesConverted!=decodageSize || charsConverted!=(char.IsHighSurrogate(decodeCharArray[0]) ? 2 : 1)) 
                return null;

            return new string(decodeCharArray, 0, charsConverted);
        }

        private void ParseArguments(string[] stringArgs, CompactDictionary<string> dictionary)
        {
        	foreach (string value in stringArgs)
            {
                // Only pairs that split into exactly two parts are kept. "flag" and "a=b=c" are
                // ignored.
                string[] keyValue = value.Split('=');

                if(keyValue.Length == 2)
                {
                    // The key is decoded before the duplicate check, so "a+b" and "a%20b" count as
                    // the same key.
                    string key = ReplaceQueryArgumentEscapeCodes(keyValue[0]);

                    // When a key repeats, the first value is kept and later ones are dropped.
                    if(!dictionary.ContainsKey(key))
                    {
                        string theValue = ReplaceQueryArgumentEscapeCodes(keyValue[1]);

                        dictionary[key] = theValue;
                    }
                }
            }
        }

        private void ParseBasicAuthorization(string line)
        {
            // Skips "authorization" (13 chars), ": " (2) and "basic " (6), 21 chars in all, so
            // this assumes a single space after the colon and after "Basic". What remains is the
            // Base64 credential.
            line = line.Substring(AUTHORIZATION.Length + BASIC.Length + 2);

            // Invalid Base64 throws FormatException, which propagates out of Parse.
            byte[] bytes = Convert.FromBase64String(line);

            // The decoded text must contain exactly one ':'. A password that itself contains ':'
            // gives three parts, and no credentials are set.
            string[] temp = Encoding.UTF8.GetString(bytes, 0, bytes.Length).Split(':');

            if(temp.Length == 2)
            {
                UserName = temp[0];
                Password = temp[1];
            }
        }

        private void ParseCookies(string value)
        {
            // Each ';'-separated entry becomes its own HttpCookie, named after the text before its
            // first '='.
            string[] temp = value.Split(';');

            foreach (string cookieLine in temp)
            {
                HttpCookie cookie = new HttpCookie { StringValue = cookieLine, Name= cookieLine.Split('=')[0].Trim()};
                cookie.Parse();

                Cookies.Add(cookie);

                // Only the first cookie that carries a SessionId value sets SessionId; later ones
                // are ignored.
                if (SessionId == null)
                {
                    string sessionIdValue = cookie.Values["SessionId"];

                    // Keeps the first 36 characters of the value; a shorter value makes Substring
                    // throw.
                    if (sessionIdValue != null) SessionId = sessionIdValue.Substring(0, 36);
                }
            }
        }

        private void ParseMime(CompactStream reader)
        {
            lock (Synch)
            {
                string line = reader.ReadLine();
                string filename = string.Empty;
                short nbProcessed = 0;

                // Each pass of this loop handles one MIME part: header lines, then either file
                // data or one line of field value.
                while (!reader.EndOfStream)
                {
                    // Any line that contains the boundary marker after its first character causes
                    // the next line to be read before the part's headers are scanned.
                    if (line.IndexOf(ContentTypeBoundary, 0, StringComparison.Ordinal) > 0)
                    {
                        line = reader.ReadLine();
                    }

                    var name = string.Empty;

                    // Reads the part's header lines up to the blank line that separates them from
                    // the part body, picking name and filename out of the ';'-separated
                    // parameters.
                    do
                    {
                        // A null line means the stream ended inside a part header, and parsing
                        // stops there.
                        if (line == null)
                            return;

                        var keyValue = line.Split(';');
                        var colonIndex = keyValue[0].IndexOf(':');

                        // In a do-while, continue jumps to the loop condition, so a line without a
                        // ':' is skipped and the next line is read.
                        if (colonIndex == -1) continue;

                        for (int i = 1; i < keyValue.Length; i++)
                        {
                            var value = keyValue[i];
                            int equalsIndex = value.IndexOf('=');

                            if (equalsIndex == -1) continue;

                            switch (value.Substring(0, equalsIndex).Trim().ToLower())
                            {
                                case "name":
                                    name = RemoveDoubleQuotes(value.Substring(equalsIndex + 1));
                                    break;
                                case "filename":
                                    filename =
                                        RemoveDoubleQuotes(value.Substring(equalsIndex + 1));
                                    break;
                            }
                        }
                    }
                    while (!reader.EndOfStream && (line = reader.ReadLine()) != string.Empty);

                    // filename is declared outside the part loop and is not cleared between parts.
                    // nbProcessed counts saved files, so only the first file part is stored.
                    if (filename != string.Empty && name.Equals("fuParameters") && nbProcessed == 0)
                    {
                        var output = new MemoryStream();

                        // A part named "fuParameters" is buffered in memory up to the next
                        // boundary and exposed through Files under its decoded name.
                        reader.ReadStream(new ASCIIEncoding().GetBytes(ContentTypeBoundary), output);

                        _uploadedFiles[ReplaceQueryArgumentEscapeCodes(name)] = output;
                        FilePath = filename;
                        nbProcessed++;
                    }
                    else if (filename != string.Empty && nbProcessed == 0)
                    {
                        if (!Directory.Exists(HttpServerUtility.FileUploadTemporaryFolder))
                            Directory.CreateDirectory(HttpServerUtility.FileUploadTemporaryFolder);
                        // Path.GetFileName keeps only the client file's name, so the file is
                        // written directly inside the temporary upload folder. An existing file
                        // with the same name is overwritten by FileMode.Create.
                        FilePath = Path.Combine(HttpServerUtility.FileUploadTemporaryFolder,
                                                Path.GetFileName(filename));

                        using (var output = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite))
                        {
                            // The file is copied from the stream up to the boundary marker, and
                            // FileLengthInBytes records its final size.
                            reader.ReadStream(new ASCIIEncoding().GetBytes(ContentTypeBoundary), output);
                            output.Flush();

                            nbProcessed++;
                            FileLengthInBytes = output.Length;
                        }

                    }
                    else
                    {
                        // A plain field's value is taken as the single line after its headers and
                        // is not percent-decoded; only the name is decoded.
                        if (!reader.EndOfStream)
                        {
                            _formArguments[ReplaceQueryArgumentEscapeCodes(name)] =  reader.ReadLine();
                        }
                    }
                }
            }
        }

        private void ParsePostContent(CompactStream stream, CompactNetworkStream cns)
        {
            string contentLength;
            // A POST without a usable content-length header leaves its body unread.
            if (!ServerVariables.TryGetValue(CONTENT_LENGTH, out contentLength) || string.IsNullOrEmpty(contentLength))
                return;
            
            // A non-numeric length throws, and the exception leaves Parse through its rethrow.
            _contentLength = int.Parse(contentLength);
            // Limits the reader to the declared body length, so reads do not run on into the
            // socket beyond this request.
            stream.SetLength(_contentLength);

            if (_contentLength > 0)
            {
                // The match is exact and case-sensitive against the media type stripped of its
                // parameters. Only multipart goes to ParseMime, which gets the network stream as
                // well.
                if (ContentType == "multipart/form-data")
                {
                    stream.TheCompactNetworkStream = cns;
                    ParseMime(stream);
                }
                else
                {
                    var content = new StringBuilder();
                    // Reads in blocks of up to 4096 chars; the buffer has one spare slot. For
                    // content-length 10000 the buffer is 4097, and the reads ask for 4096, 4096
                    // and then 1808.
                    var buffer = new char[Math.Min(_contentLength, 4096) + 1];
                    int remaining = _contentLength;

                    while (remaining > 0)
                    {
                        int count = Math.Min(buffer.Length - 1, remaining);
                        int read = stream.ReadBlock(buffer, 0, count);
                        // Stops early if the stream returns nothing, so a short body is parsed as
                        // whatever arrived.
                        if (read <= 0) break;

                        content.Append(buffer, 0, read);
                        remaining -= count;
                    }

                    // The body is treated as URL-encoded "a=1&b=2" pairs and merged into Form.
                    ParseArguments(content.ToString().Split('&'), _formArguments);
                }
            }
        }

        private string ParseQueryString()
        {
            // Without a '?', RawQueryString keeps its empty default and no query arguments are
            // added.
            int pos = RawUrl.IndexOf("?", StringComparison.Ordinal);

            if (pos == -1) return RawUrl;

            RawQueryString = RawUrl.Substring(pos + 1);

            ParseArguments(RawQueryString.Split('&'), _queryStringArguments);

            return RawQueryString;
        }

        private void ParseStatusLine(string line)
        {
            // Must split into exactly three items on single spaces. For "GET /x?y=1 HTTP/1.1" this
            // gives Verb Get, RawUrl "/x?y=1", QueryString y=1 and HttpVersion "1.1".
            string[] items = line.Split(' ');
            
            if (items.Length != 3)
            {
                throw new BadRequestException();
            }

            // The verb is compared case-insensitively. Any verb other than GET, POST or OPTIONS
            // throws NotImplementedRequestException.
            switch (items[0].Trim().ToUpper())
            {
                case GET: 
                    Verb = VerbType.Get;
                    break;
                case POST: 
                    Verb = VerbType.Post;
                    break;
                case OPTIONS:
                    Verb = VerbType.Options;
                    break;
                default: 
                    throw new NotImplementedRequestException();
            }

            RawUrl = items[1].Trim();
            ParseQueryString();

            HttpVersion = items[2].Trim().Replace(HTTP_VERSION_PREFIX, string.Empty);
        }

        private void ParseUserLanguage(string line)
        {
            // For "en-US,en;q=0.9,fr;q=0.8" the pieces are "en-US,en", "q=0.9,fr" and "q=0.8".
            // Dropping entries that start with "q" leaves en-US, en and fr, in header order.
            // Entries are not trimmed.
            string[] temp = line.Split(';');

            foreach (string split in temp)
            {
                string[] keys = split.Split(',');

                foreach (string key in keys)
                {
                    if (!key.StartsWith("q"))
                    {
                        UserLanguages.Add(key);
                    }
                }
            }
        }

        private string RemoveDoubleQuotes(string value)
        {
            value = value.Trim();

            // Drops the first and last characters when the trimmed value starts with a quote, so
            // "\"a.txt\"" becomes a.txt. The last character is dropped whether or not it is a
            // quote.
            if(value.StartsWith("\""))
            {
                return value.Substring(1, value.Length - 2);
            }

            return value;
        }

        #endregion

        #region --- PUBLIC ENUM

        /// <summary>
        /// Defines possible request types for REST.
        /// </summary>
        public enum VerbType
        {
            /// <summary>
            /// The request wants to get some data.
            /// </summary>
            Get,
            /// <summary>
            /// The request wants to post data.
            /// </summary>
            Post,
            /// <summary>
            /// The request wants to ask for available
            /// commands on the server.
            /// </summary>
            Options
        }

        #endregion
    }
}
