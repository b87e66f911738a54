using System.Collections.Generic;

namespace System.Web
{
    /// <summary>
    /// Restricted path (for authentication)
    /// </summary>
    public sealed class RestrictedPath
    {
        private AuthenticationMode _mode;
        private string _logOnUrl;
        private string _path;
        /// <summary>
        /// Users maps each user name to its password. The default string comparer is
        /// case-sensitive, so names must match exactly.
        /// </summary>
        internal Dictionary<string, string> Users = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public AuthenticationMode Mode
        {
            // Client handles Forms separately. Every other mode falls under the 403 rules.
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Gets or sets the log on URL.
        /// </summary>
        /// <value>The log on URL.</value>
        public string LogOnUrl
        {
            // Client compares this value with the requested file's Name, so only a bare file name
            // can match.
            get { return _logOnUrl; }
            set { _logOnUrl = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="System.Web.RestrictedPath"/> class.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="authentication">Authentication.</param>
        public RestrictedPath(string path, AuthenticationMode authentication)
        {
            // Path is required and has no setter. Mode and LogOnUrl can change later.
            if (path == null) throw new ArgumentNullException("path");
            _path = path;
            _mode = authentication;
        }
        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Logon user governance Modes.
        /// </summary>
        public enum AuthenticationMode
        {
            /// <summary>
            /// The forms.
            /// </summary>
            Forms,

            /// <summary>
            /// The none.
            /// </summary>
            None,

            /// <summary>
            /// The passport.
            /// </summary>
            Passport,

            /// <summary>
            /// The windows.
            /// </summary>
            Windows
        }
    }
}
