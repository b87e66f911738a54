/*
 * Describes one protected location: a non-null path fixed at construction, an authentication mode,
 * a log-on page and a table of users. The client's rights check reads these; in Forms mode a
 * failure redirects to LogOnUrl, other modes answer 401 or 403.
 */
using System.Collections.Generic;

namespace System.Web {
    public sealed class RestrictedPath {
        public enum AuthenticationMode {
            Forms = 0,
            None,
            Passport,
            Windows
        }

        AuthenticationMode _mode;
        string _logOnUrl;
        /// <summary>
        /// Maps user name to expected password; an unknown user or mismatched password fails the
        /// check.
        /// </summary>
        internal Dictionary<string, string> Users = new Dictionary<string, string>();

        public AuthenticationMode Mode {
            get { 
                return _mode; 
            }

            set { 
                _mode = value; 
            }
        }

        /// <summary>
        /// Compared with the requested file's name, so an anonymous request for this page passes.
        /// </summary>
        public string LogOnUrl {
            get { 
                return _logOnUrl; 
            }
            
            set { 
                _logOnUrl = value; 
            }
        }

        string _path;

        public RestrictedPath(string path, AuthenticationMode authentication) {
            if (path == null)
                throw new ArgumentNullException("path");

            _path = path;
            _mode = authentication;
        }

        public string Path {
            get {
                return _path;
            }
        }
    }
}
