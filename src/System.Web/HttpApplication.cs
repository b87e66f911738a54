/*
 * Holds one web application's configuration and runtime state. It reads a settings XML file into
 * tables of error pages, content types, default documents, handler instances and forms-protected
 * folders, and answers lookups from those tables while requests are served. RootDirectory must be
 * set before Load, because error page and restricted folder paths are resolved against it.
 * Sessions are looked up in or added to the shared Sessioneer registry, and the lifecycle events
 * are raised through the On methods. A static, lock-guarded byte cache keyed by string is shared
 * by every instance in the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using Dalvato.Go.Common.DataTypes;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;

namespace System.Web
{
    public class HttpApplication
    {
        #region PRIVATE CONSTANTS

        private static readonly string[] _cacheResourcesExtensions = new string[] 
        {".jpg", ".gif", ".png", ".js", ".css" };

        /// <summary>
        /// Guards every read and write of _cacheResources, since that dictionary is static and
        /// shared across threads and instances.
        /// </summary>
        private static readonly object _cacheResourcesLock = new object();
        private static Dictionary<string, byte[]> _cacheResources = new Dictionary<string, byte[]>();
        #endregion

        #region STATIC

        public static bool IsResourceExstensionAvailableForCache(string extension)
        {
            return false;
            
        }

        /// <summary>
        /// Returns null for a key never added, so a caller can't tell that case from a stored null
        /// value.
        /// </summary>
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
                // The first value stored for a key wins; later adds for the same key are ignored
                // rather than replacing it or throwing.
                if (!_cacheResources.ContainsKey(key)) _cacheResources.Add(key, value);
            }
        }

        public static bool ExistResourcesOnCache(string key)
        {
            lock (_cacheResourcesLock)
            {
                return _cacheResources.ContainsKey(key);
            }
        }

        #endregion

        #region EVENTS

        public event EventHandler<EventArgs<object>> ApplicationStart;
        public event EventHandler<EventArgs<object>> ApplicationEnd;
        public event EventHandler<EventArgs<object>> SessionStart;
        public event EventHandler<EventArgs<HttpSession>> SessionEnd;

        #endregion

        #region FIELDS

        public DirectoryInfo RootDirectory;
        public HttpServerUtility Server;
        public HttpRequest Request;
        public HttpSession Session;
        public HttpContext Context;

        /// <summary>
        /// Maps a status code to its error page file, filled from customErrors; whether the file
        /// exists is checked only when it is looked up.
        /// </summary>
        private readonly Dictionary<int, FileInfo> _errorcodes;
        private readonly CompactDictionary<string> _contentTypes;
        private readonly Collection<string> _defaultDocuments;
        /// <summary>
        /// Handler instances keyed by the path attribute of each httpHandlers entry;
        /// GetPageContentProvider looks them up by extension.
        /// </summary>
        private readonly CompactDictionary<IHttpHandler> _pagecontentproviders;
        private readonly Collection<RestrictedPath> _restrictedPaths;

        private DirectoryInfo _logDirectory;
        private int _sessionTimeout;
        private XmlDocument _xml;
        /// <summary>
        /// Application-wide values behind the string indexer; it stays null until the indexer is
        /// first used.
        /// </summary>
        private CompactDictionary<object> _applicationState;

        #endregion
        #region Properties
        /// <summary>
        /// Get the logger directory of this application instance
        /// </summary>
        public DirectoryInfo logDirectory
        {
            get
            {
                return _logDirectory;
            }
        }
        #endregion

        #region PROPERTIES

        public object this[string key]
        {
            // The getter and the setter both create the store on first use.
            get { return (_applicationState ?? (_applicationState = 
                        new CompactDictionary<object>(new Dictionary<string, object>())))[key]; }
            set { (_applicationState ?? (_applicationState = 
                        new CompactDictionary<object>(new Dictionary<string, object>())))[key] = value; }
        }

        public int SessionTimeout
        {
            // A timeout of zero or below means unset and defers to the server's value. With no
            // sessionState setting and Server.SessionTimeout of 20, this returns 20, so Server
            // must be assigned before reading it in that case.
            get { return _sessionTimeout > 0 ? _sessionTimeout : Server.SessionTimeout; }
            set { _sessionTimeout = value; }
        }

        public Collection<string> DefaultDocuments { get { return _defaultDocuments; } }

        public CompactDictionary<IHttpHandler> Pagecontentproviders { get { return _pagecontentproviders; } }

        public Collection<RestrictedPath> RestrictedPaths { get { return _restrictedPaths; } }

        public CompactDictionary<string> ContentTypes
        {
            get { return _contentTypes; }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Every lookup collection is created empty here, so the properties never return null even
        /// before Load.
        /// </summary>
        public HttpApplication()
        {
            _xml = null;
            _sessionTimeout = 0;
            _logDirectory = null;

            _restrictedPaths = new Collection<RestrictedPath>();
            _pagecontentproviders = new CompactDictionary<IHttpHandler>(new Dictionary<string, IHttpHandler>());
            _defaultDocuments = new Collection<string>();
            _contentTypes = new CompactDictionary<string>(new Dictionary<string, string>());
            _errorcodes = new Dictionary<int, FileInfo>();
        }

        #endregion

        #region PUBLIC METHODS

        public void OnSessionStart()
        {
            if (SessionStart != null)
            {
                // Handlers receive null as the event payload.
                SessionStart(this, new EventArgs<object>(null));
            }
        }

        public FileInfo GetErrorCodeFile(int number)
        {
            FileInfo result;

            // Yields null both for an unconfigured status code and for a configured page whose
            // file is missing on disk, so callers handle both the same way.
            if (!_errorcodes.TryGetValue(number, out result)) return null;
            else if (result.Exists) return result;
            else return null;
        }

        public string GetContentType(string extension)
        {
            // The extension is lower-cased before lookup, and any lookup that yields null falls
            // back to the generic type string.
            return _contentTypes[extension.ToLower()] ?? "application/Object";
        }

        public FileInfo GetFileOrDefaultDocument(Uri url)
        {
            // The URL path is decoded first, so an escaped name such as one with %20 is matched
            // against the real file name.
            string filePath = HttpUtility.FromUrlEncodedPath(url.AbsolutePath);
            string filePathWithoutSlashAtStart = filePath.Substring(1);
            // Directory.GetFiles treats * and ? as wildcards, so such characters are rejected to
            // keep one URL from matching files by pattern.
            if (filePathWithoutSlashAtStart.IndexOfAny(new[] { '*', '?' }) >= 0) throw new FileNotFoundException();

            FileInfo[] fileInfo;
            // A path ending in a slash names a folder. Each default document is tried in
            // configured order, and the first existing one inside the root is served; for example,
            // /docs/ with index.html listed probes docs/index.html.
            if (url.AbsolutePath.EndsWith("/"))
            {
                foreach (string documentFileName in _defaultDocuments)
                {
                    fileInfo = RootDirectory.GetFiles(filePathWithoutSlashAtStart + documentFileName);
                    if (fileInfo.Length > 0 && IsInsideRootDirectory(fileInfo[0]))
                    {
                        return fileInfo[0];
                    }
                }
            }

            // Otherwise, or when no default document exists, the path itself is looked up. Finding
            // nothing and finding a match outside the root both give FileNotFoundException.
            fileInfo = RootDirectory.GetFiles(filePathWithoutSlashAtStart);
            if (fileInfo.Length == 0 || !IsInsideRootDirectory(fileInfo[0])) throw new FileNotFoundException();
            return fileInfo[0];
        }

        private bool IsInsideRootDirectory(FileInfo file)
        {
            // GetFullPath resolves .. segments before comparing, so a path that climbs out of the
            // root is caught.
            string root = Path.GetFullPath(RootDirectory.FullName);
            // Ending the root with a separator keeps C:\site from counting as a prefix of
            // C:\site2\page.html.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(file.FullName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public RestrictedPath GetRestrictedPath(FileInfo file)
        {
            if (file == null) return null;

            RestrictedPath found = null;
            // Only the file's folder is compared, not the file name.
            string filePath = Path.GetDirectoryName(file.FullName);
            foreach (RestrictedPath restrictedPath in _restrictedPaths)
            {
                // Match ignores letter case and needs a whole folder boundary, so a sibling folder
                // sharing the prefix does not match.
                if (filePath.Equals(restrictedPath.Path, StringComparison.OrdinalIgnoreCase) ||
                    filePath.StartsWith(restrictedPath.Path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    if (found == null || restrictedPath.Path.Length > found.Path.Length)
                    {
                        found = restrictedPath;
                    }
                }
            }

            return found;
        }

        public void Load(FileInfo file)
        {
            _xml = new XmlDocument();
            // With no resolver, references in the document to external DTDs or entities are not
            // fetched while loading.
            _xml.XmlResolver = null;
            _xml.Load(file.OpenText());
            // Settings are parsed straight after loading. Calling Load again adds to the existing
            // tables, and a status code already present makes the error code Dictionary.Add throw
            // ArgumentException.
            ParseSettings();
        }
        #endregion

        #region INTERNAL METHODS

        internal IHttpHandler GetPageContentProvider(string extension)
        {
            // The extension is used as the key exactly as given, with no lower-casing, unlike
            // GetContentType.
            return _pagecontentproviders[extension];
        }

        #endregion

        #region PROTECTED METHODS

        protected internal void OnApplicationStart()
        {
            if (ApplicationStart != null)
            {
                ApplicationStart(this, new EventArgs<object>(null));
            }
        }

        protected internal void OnApplicationEnd()
        {
            if (ApplicationEnd != null)
            {
                ApplicationEnd(this, new EventArgs<object>(null));
            }
        }

        protected internal void OnSessionEnd(HttpSession httpSession)
        {
            if (SessionEnd != null)
            {
                SessionEnd(this, new EventArgs<HttpSession>(httpSession));
            }
        }

        /// <summary>
        /// Creates a new session
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public HttpSession CreateSession(string sessionID)
        {
            // The new session takes the effective SessionTimeout and is registered in the shared
            // Sessioneer, so later GetSession calls with the same ID find it.
            HttpSession session = new HttpSession(sessionID, this, SessionTimeout);
            Sessioneer.Instance.AddSession(session);
            
            return session;
        }

        /// <summary>
        /// Try to obtain the session and if it fails, creates a new one
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public HttpSession GetSession(string sessionID)
        {
            // A session already in the registry is marked as not new; a missing one is created and
            // registered under the requested ID.
            HttpSession session = Sessioneer.Instance.GetSession<HttpSession>(sessionID);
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

        #endregion

        #region PRIVATE METHODS

        private void ParseSettings()
        {
            // A settings file without a sessionState element keeps the existing timeout.
            XmlNode sessionState = _xml.SelectSingleNode("//sessionState");
            XmlAttribute timeoutAttribute = sessionState == null ? null : sessionState.Attributes["timeout"];
            if (timeoutAttribute != null && !string.IsNullOrEmpty(timeoutAttribute.Value))
            {
                // A value that does not parse as an integer is ignored, leaving the timeout
                // unchanged.
                int? timeout = timeoutAttribute.Value.TryParse<int>();
                if (timeout.HasValue) SessionTimeout = timeout.Value;
            }

            // Each section parser reads from _xml independently; error codes and restricted paths
            // also need RootDirectory to be set.
            ParseErrorCodes();
            ParseContentTypes();
            ParseDefaultDocuments();
            ParseContentPageProviders();
            ParseRestrictedPaths();
        }

        private void ParseErrorCodes()
        {
            if (_xml == null) return;

            XmlNodeList nodeList = _xml.SelectNodes("//customErrors/error");
            if (nodeList == null) return;
            FileInfo file;
            foreach (XmlNode node in nodeList)
            {
                // The redirect value is combined with the root folder, so redirect 404.html under
                // C:\site gives C:\site\404.html. A missing redirect or statusCode attribute
                // throws, as does a non-numeric status code.
                file = new FileInfo(Path.Combine(RootDirectory.FullName, node.Attributes["redirect"].Value));
                _errorcodes.Add(int.Parse(node.Attributes["statusCode"].Value), file);
            }
        }

        private void ParseContentTypes()
        {
            if (_xml == null) return;

            XmlNodeList nodeList = _xml.SelectNodes("//contenttypes/contenttype");
            if (nodeList == null) return;

            foreach (XmlNode node in nodeList)
            {
                _contentTypes.Add(node.Attributes["extension"].Value, node.Attributes["type"].Value);
            }
        }

        private void ParseDefaultDocuments()
        {
            if (_xml == null) return;

            XmlNodeList nodeList = _xml.SelectNodes("//defaultDocument/files/add");
            if (nodeList == null) return;

            foreach (XmlNode node in nodeList)
            {
                DefaultDocuments.Add(node.Attributes["value"].Value);
            }
        }

        private void ParseContentPageProviders()
        {   
            if (_xml == null) return;

            XmlNodeList nodeList = _xml.SelectNodes("//httpHandlers/add");
            if (nodeList == null) return;

            Type type;
            IHttpHandler handler;
            foreach (XmlNode node in nodeList)
            {
                // throwOnError is true, so an unknown type name stops parsing with an exception. A
                // type that doesn't implement IHttpHandler becomes a null handler through the as
                // cast.
                type = Type.GetType(node.Attributes["type"].Value, true);
                handler = ReflectionHelper.CreateInstance(type) as IHttpHandler;
                _pagecontentproviders.Add(node.Attributes["path"].Value, handler);
            }
        }

        private void ParseRestrictedPaths()
        {
            if (_xml == null) return;

            XmlNodeList nodeList = _xml.SelectNodes("//authentication[@mode=\"Forms\"]/forms");
            if (nodeList == null) return;

            string path;
            RestrictedPath item;
            foreach (XmlNode node in nodeList)
            {
                path = node.Attributes["path"].Value;
                // The path is forced to start with a slash before being appended to the root
                // folder.
                if (!path.StartsWith("/"))
                {
                    path = "/" + path;
                }

                // Path.GetDirectoryName drops whatever follows the final separator, so the stored
                // folder is the one holding the named path; GetRestrictedPath compares file
                // folders against this form.
                item = new RestrictedPath(Path.GetDirectoryName(RootDirectory + path),
                    RestrictedPath.AuthenticationMode.Forms);

                item.LogOnUrl = node.Attributes["loginUrl"].Value;
                // Users come from the children of the forms element's first child node, each
                // supplying name and password attributes; a forms element with no child nodes
                // throws here.
                foreach (XmlNode userNode in node.ChildNodes[0].ChildNodes)
                {
                    item.Users.Add(userNode.Attributes["name"].Value, userNode.Attributes["password"].Value);
                }
                _restrictedPaths.Add(item);
            }
        }
        #endregion
    }
}
