using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Sockets;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System.Xml;
using Dalvato.Go.Common.Users;

namespace System.Web
{
    /// <summary>
    /// An implementation of HttpApplication.
    /// </summary>
    public class HttpApplication
    {
        /// <summary>
        /// Public, mutable per-application state, filled in by HttpServerUtility.CreateApplication.
        /// </summary>
        public DirectoryInfo RootDirectory;
        public HttpServerUtility Server;
        public HttpRequest Request;
        public HttpSession Session;
        public HttpContext Context;

        /// <summary>
        /// Extensions listed for caching. IsResourceExstensionAvailableForCache currently returns
        /// false for all of them, so the shared cache is never filled.
        /// </summary>
        private static readonly string[] _cacheResourcesExtensions =
        {
            ".jpg", ".gif", ".png", ".js", ".css"
        };
        private static readonly object _cacheResourcesLock = new object();
        /// <summary>
        /// Static and keyed by full file path, so the cache is shared by all applications in the
        /// process. Entries are never evicted.
        /// </summary>
        private static Dictionary<string, byte[]> _cacheResources = new Dictionary<string, byte[]>();

        /// <summary>
        /// Holds the dictionary of error code files with their IO path.
        /// </summary>
        private readonly Dictionary<int, FileInfo> _errorcodes;

        /// <summary>
        /// Holds the dictionary of content types with their associated extension. The key of the dictionary item is the
        /// extension, adn the value of the item, is the content type.
        /// </summary>
        private readonly CompactDictionary<string> _contentTypes;

        /// <summary>
        /// Holds the collection of default documents for the application
        /// </summary>
        private readonly Collection<string> _defaultDocuments;

        /// <summary>
        /// Holds the dictionary of content providers with their associated extension. The key of the dictionary item
        /// is the extension, and the value of the item is the IHttpHandler.
        /// </summary>
        private readonly CompactDictionary<IHttpHandler> _pagecontentproviders;

        /// <summary>
        /// Holds the colection of restricted paths
        /// </summary>
        private readonly Collection<RestrictedPath> _restrictedPaths;

        /// <summary>
        /// Application Log Directory
        /// </summary>
        private DirectoryInfo _logDirectory;

        /// <summary>
        /// Holds the number of seconds a session must remain ahlive. Don't forget to update the sessions on accesses...
        /// </summary>
        private int _sessionTimeout;

        /// <summary>
        /// Holds the .xml application configuration document
        /// </summary>
        private XmlDocument _xml;

        private CompactDictionary<object> _applicationState;

        #region Constructors

        public HttpApplication()
        {
            _xml = null;
            // 0 means "not set". The SessionTimeout getter then falls back to
            // Server.SessionTimeout.
            _sessionTimeout = 0; // default value. Takes the value from HttpServerUtility...
            _logDirectory = null;
            _restrictedPaths = new Collection<RestrictedPath>();
            _pagecontentproviders = new CompactDictionary<IHttpHandler>(new Dictionary<string, IHttpHandler>());
            _defaultDocuments = new Collection<string>();
            _contentTypes = new CompactDictionary<string>(new Dictionary<string, string>());
            _errorcodes = new Dictionary<int, FileInfo>();
        }

        #endregion

        public static bool IsResourceExstensionAvailableForCache(string extension)
        {
            return false;
        }

        public static byte[] GetResourcesFromCache(string key)
        {
            lock (_cacheResourcesLock)
            {
                return _cacheResources.ContainsKey(key) ? _cacheResources[key] : null;
            }
        }

        public static void AddResourcesToCache(string key, byte[] value)
        {
            lock (_cacheResourcesLock)
            {
                // The first value stored for a key wins. Later adds with the same key are ignored,
                // not replaced.
                if (!_cacheResources.ContainsKey(key))
                    _cacheResources.Add(key, value);
            }
        }

        public static bool ExistResourcesOnCache(string key)
        {
            lock (_cacheResourcesLock)
            {
                return _cacheResources.ContainsKey(key);
            }
        }

        #region Events

        public event EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<object>> ApplicationStart;
        public event EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<object>> ApplicationEnd;
        public event EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<object>> SessionStart;
        public event EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<HttpSession>> SessionEnd;

        #endregion

        #region Properties

        public DirectoryInfo logDirectory
        {
            get { return _logDirectory; }
        }

        public object this[string key]
        {
            get
            {
                // Creates the store on first use. This is not synchronized, so concurrent first
                // accesses can each create a store, and one store's writes can be lost.
                return (_applicationState ??
                        (_applicationState =
                         new CompactDictionary<object>(new Dictionary<string, object>())))[key];
            }
            set
            {
                (_applicationState ??
                 (_applicationState =
                  new CompactDictionary<object>(new Dictionary<string, object>())))[key] = value;
            }
        }

        public int SessionTimeout
        {
            // Zero or negative falls back to the server default. Server must be set before this
            // getter is called.
            get { return _sessionTimeout > 0 ? _sessionTimeout : Server.SessionTimeout; }
            set { _sessionTimeout = value; }
        }

        public Collection<string> DefaultDocuments
        {
            get { return _defaultDocuments; }
        }

        public CompactDictionary<IHttpHandler> Pagecontentproviders
        {
            get { return _pagecontentproviders; }
        }

        public Collection<RestrictedPath> RestrictedPaths
        {
            get { return _restrictedPaths; }
        }

        public CompactDictionary<string> ContentTypes
        {
            get { return _contentTypes; }
        }

        #endregion

        #region Methode

        /// <summary>
        /// Raises the event 'OnSessionStart'
        /// </summary>
        public void OnSessionStart()
        {
            if (SessionStart != null)
            {
                SessionStart(this, new Dalvato.Go.Common.DataTypes.EventArgs<object>(null));
            }
        }

        /// <summary>
        /// Gets the content of the error file for the response type
        /// </summary>
        /// <param name="number">Error code number</param>
        /// <returns>The content of the error file at the specified error code number</returns>
        public FileInfo GetErrorCodeFile(int number)
        {
            FileInfo info;
            // Unconfigured codes and configured files that do not exist both return null. The
            // response is then sent without a body file.
            if (!_errorcodes.TryGetValue(number, out info))
                return null;
            if (info.Exists)
                return info;
            return null;
        }

        /// <summary>
        /// Gets the file mime-type for the specified extension
        /// </summary>
        /// <param name="extension">The file extension</param>
        /// <returns>The mime-type</returns>
        public string GetContentType(string extension)
        {
            // Lookup is by lowercased extension, so config keys must be lowercase to match. ".PNG"
            // finds "image/png" only through ".png".
            return _contentTypes[extension.ToLower()] ?? "application/Object";
        }

        /// <summary>
        /// Gets the file or default document for the specified url
        /// </summary>
        /// <param name="url">
        /// [IN] The url of the file
        /// </param>
        /// <returns>
        /// The file.
        /// </returns>
        public FileInfo GetFileOrDefaultDocument(Uri url)
        {
            // The path is decoded and the leading "/" dropped, making it relative to
            // RootDirectory. An unmatched name makes GetFiles return nothing, and
            // FileNotFoundException follows.
            var path = HttpUtility.FromUrlEncodedPath(url.AbsolutePath);
            var relativePath = path.Substring(1);
            if (relativePath.IndexOfAny(new[] { '*', '?' }) >= 0) throw new FileNotFoundException();
            if (url.AbsolutePath.EndsWith("/"))
            {
                // Default documents are tried in config order, and the first existing one wins.
                foreach (var defaultDocument in _defaultDocuments)
                {
                    var files = RootDirectory.GetFiles(relativePath + defaultDocument);
                    if (files.Length != 0 && IsWithinRootDirectory(files[0]))
                    {
                        return files[0];
                    }
                }
            }
            var foundFiles = RootDirectory.GetFiles(relativePath);
            // A resolved file outside the root, for example through "..", counts as not found.
            if (foundFiles.Length == 0 || !IsWithinRootDirectory(foundFiles[0]))
                throw new FileNotFoundException();
            return foundFiles[0];
        }

        private bool IsWithinRootDirectory(FileInfo file)
        {
            // Appends a separator so that a sibling such as "wwwroot2" is not accepted as inside
            // "wwwroot". The comparison ignores case.
            var root = Path.GetFullPath(RootDirectory.FullName)
                           .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file.FullName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the DataTypes.RestrictedPath for the specified file, or null if their isn't
        /// </summary>
        /// <param name="file">The file to search</param>
        /// <returns>DataTypes.RestrictedPath of null</returns>
        public RestrictedPath GetRestrictedPath(FileInfo file)
        {
            if (file == null)
                return null;
            RestrictedPath path = null;
            var directoryName = Path.GetDirectoryName(file.FullName);
            foreach (var path2 in _restrictedPaths)
            {
                // The longest matching path wins, so a nested restricted path overrides its
                // parent. Matching ignores case and needs a whole folder, so "C:\\site\\adm" does
                // not match "C:\\site\\admin2".
                if ((directoryName.Equals(path2.Path, StringComparison.OrdinalIgnoreCase) ||
                     directoryName.StartsWith(path2.Path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)) &&
                    ((path == null) || (path2.Path.Length > path.Path.Length)))
                {
                    path = path2;
                }
            }
            return path;
        }

        /// <summary>
        /// Loads and parses the application configuration .xml file
        /// </summary>
        /// <param name="file">[IN] The configuration .xml file of the application</param>
        public void Load(FileInfo file)
        {
            _xml = new XmlDocument();
            // With no resolver, external DTDs and entities in Web.config are not fetched.
            _xml.XmlResolver = null;
            // The reader returned by OpenText is not disposed here.
            _xml.Load(file.OpenText());
            ParseSettings();
        }

        /// <summary>
        /// Gets the content page provider for the referenced extension
        /// </summary>
        /// <param name="extension">The extension</param>
        /// <returns>The content page provider associated to the specified extension</returns>
        internal IHttpHandler GetPageContentProvider(string extension)
        {
            return _pagecontentproviders[extension];
        }

        /// <summary>
        /// Called when ApplicationStart Event has been raised. Overrides implementation to catch the event.
        /// </summary>
        protected internal void OnApplicationStart()
        {
            if (ApplicationStart != null)
            {
                ApplicationStart(this, new Dalvato.Go.Common.DataTypes.EventArgs<object>(null));
            }
        }

        /// <summary>
        /// Called when ApplicationEnd Event has been raised. Overrides implementation to catch the event.
        /// </summary>
        protected internal void OnApplicationEnd()
        {
            if (ApplicationEnd != null)
            {
                ApplicationEnd(this, new Dalvato.Go.Common.DataTypes.EventArgs<object>(null));
            }
        }

        /// <summary>
        /// Called when SessionEnd Event has been raised. Overrides implementation to catch the event.
        /// </summary>
        /// <param name="httpSession"></param>
        protected internal void OnSessionEnd(HttpSession httpSession)
        {
            if (SessionEnd != null)
            {
                SessionEnd(this, new Dalvato.Go.Common.DataTypes.EventArgs<HttpSession>(httpSession));
            }
        }

        public HttpSession CreateSession(string sessionID)
        {
            var session = new HttpSession(sessionID, this, SessionTimeout);
            Sessioneer.Instance.AddSession(session);
            return session;
        }

        public HttpSession GetSession(string sessionID)
        {
            var session = Sessioneer.Instance.GetSession<HttpSession>(sessionID);
            if (session == null)
            {
                session = CreateSession(sessionID);
            }
            else
            {
                session.IsNew = false;
            }
            return session;
        }

        private void ParseSettings()
        {
            // A Web.config without a sessionState element keeps the existing timeout.
            var sessionState = _xml.SelectSingleNode("//sessionState");
            var timeout = sessionState == null ? null : sessionState.Attributes["timeout"];
            if (timeout != null && !string.IsNullOrEmpty(timeout.Value))
            {
                var tmp = timeout.Value.TryParse<int>();
                // A non-numeric timeout is ignored, and the existing value stays.
                if (tmp!=null) SessionTimeout = (int) tmp;
            }

            ParseErrorCodes();
            ParseContentTypes();
            ParseDefaultDocuments();
            ParseContentPageProviders();
            ParseRestrictedPaths();
        }

        private void ParseErrorCodes()
        {
            if (_xml == null)
                return;
            var elements = _xml.SelectNodes("//customErrors/error");
            if (elements == null)
                return;
            foreach (XmlNode node in elements)
            {
                var file = new FileInfo(Path.Combine(RootDirectory.FullName, node.Attributes["redirect"].Value));
                // A duplicate statusCode makes Dictionary.Add throw, which aborts the rest of the
                // parsing. A non-numeric code throws FormatException.
                _errorcodes.Add(int.Parse(node.Attributes["statusCode"].Value), file);
            }
        }

        private void ParseContentTypes()
        {
            if (_xml == null)
                return;
            var elements = _xml.SelectNodes("//contenttypes/contenttype");
            if (elements == null)
                return;
            foreach (XmlNode node in elements)
            {
                _contentTypes.Add(node.Attributes["extension"].Value, node.Attributes["type"].Value);
            }
        }

        private void ParseDefaultDocuments()
        {
            if (_xml == null)
                return;
            var elements = _xml.SelectNodes("//defaultDocument/files/add");
            if (elements == null)
                return;
            foreach (XmlNode node in elements)
            {
                DefaultDocuments.Add(node.Attributes["value"].Value);
            }
        }

        private void ParseContentPageProviders()
        {
            if (_xml == null)
                return;
            var elements = _xml.SelectNodes("//httpHandlers/add");
            if (elements == null)
                return;
            foreach (XmlNode node in elements)
            {
                // Throws if the type cannot be resolved. A type that is not an IHttpHandler is
                // registered as null.
                var sType = Type.GetType(node.Attributes["type"].Value, true);
                var httpHandler = ReflectionHelper.CreateInstance(sType) as IHttpHandler;
                _pagecontentproviders.Add(node.Attributes["path"].Value, httpHandler);
            }
        }

        /// <summary>
        /// Parses the «forms» authentication.
        /// </summary>
        private void ParseRestrictedPaths()
        {
            if (_xml == null)
                return;
            var elements = _xml.SelectNodes("//authentication[@mode=\"Forms\"]/forms");
            if (elements == null)
                return;
            foreach (XmlNode node in elements)
            {
                var path = node.Attributes["path"].Value;
                if (!path.StartsWith("/"))
                {
                    path = "/" + path;
                }
                // Stores the directory part of root + path, so a trailing file name in "path" is
                // dropped. For "admin/login.aspx", the restricted directory is ROOT/admin.
                var item = new RestrictedPath(Path.GetDirectoryName(RootDirectory + path),
                                              RestrictedPath.AuthenticationMode.Forms)
                               {
                                   LogOnUrl = node.Attributes["loginUrl"].Value
                               };
                // Reads users from the first child of <forms> only, which is expected to be the
                // credentials list.
                foreach (XmlNode node2 in node.ChildNodes[0].ChildNodes)
                {
                    item.Users.Add(node2.Attributes["name"].Value, node2.Attributes["password"].Value);
                }
                RestrictedPaths.Add(item);
            }
        }

        #endregion
    }
}
