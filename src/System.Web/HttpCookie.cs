using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace System.Web {
    public sealed class HttpCookie {
        private const string COOKIE_COMMENT = "comment";
        private const string COOKIE_COMMENTURL = "commenturl";
        private const string COOKIE_DISCARD = "discard";
        private const string COOKIE_MAXAGE = "max-age";
        private const string COOKIE_PATH = "path";
        private const string COOKIE_PORT = "port";
        private const string SET_COOKIE = "Set-Cookie: ";
        private HttpValueCollection _multiValue;
        private int _maxAge = 86400;
        private string _stringValue;
        private string _name;
        private bool _discard;
        private string _comment;
        private string _commentUri;
        private string _path;
        private int _port;
        private DateTime _expires = DateTime.Now;

        ///<summary>
        /// Initializes an empty cookie for parsing the request string
        ///</summary>
        internal HttpCookie() {

        }

        ///<summary>
        /// Initializes a new named cookie that will hold multiple name/value pairs
        ///</summary>
        public HttpCookie(string name) {
            _name = name;
            _path = "/";
            _multiValue = new HttpValueCollection();
        }


        ///<summary>
        /// Initializes a new named cookie that will hold a single value
        ///</summary>
        public HttpCookie(string name, string value) {
            _name = name;
            _path = "/";
            _stringValue = value;
        }

        ///<summary>
        /// Gets the value(s) assigned to the provided key
        ///</summary>
        public string this [string key] {
            get {
                return (this.Contains(key)) ? this.Values[key] : null;
            }

            set { this.Values[key] = value; }
        }

        public string StringValue {
            get {
                return _stringValue;
            }
            set {
                _stringValue = value;
            }
        }

        private bool Contains(string keyToFind) {
            foreach (string key in this.Values.Keys) {
                if (key == keyToFind)
                    return true;
            }

            return false;
        }

        ///<summary>
        /// String value when set, otherwise a collection of the multiple values assigned to the cookie
        ///</summary>
        public NameValueCollection Values {
            get {
                if (_multiValue == null && _stringValue != null) {
                    _stringValue = Preprocess(_stringValue);

                    _multiValue = new HttpValueCollection();
                    if (_stringValue.IndexOf('&') >= 0 || _stringValue.IndexOf('=') >= 0) {
                        _multiValue.FillFromString(_stringValue);
                    } else {
                        _multiValue.Add(null, _stringValue);
                    }
                    _stringValue = null;
                }
                return _multiValue;
            }
        }

        private string Preprocess(string value) {
            var keys = from k in value.Split('&')
                   let k1 = k.Split('=')
                   where k1.Length > 2
                   select k1[0];

            string key;
            foreach (string item in keys) {
                key = item + "=";
                value = value.Replace(key, string.Empty);
            }

            return value;
        }

        ///<summary>
        /// Gets the value assigned to the Name of the cookie -- provided as a 'shortcut' in case
        /// only the first value of a multiple value cookie should be read
        ///</summary>
        public string Value
        {
            get {
                if (_multiValue != null && _multiValue.Count > 0)
                    return _multiValue[0];
                else
                    return _stringValue;
            }

            set {
                // The cookie's one value stands under the null key, as the header writes it.
                if (_multiValue != null) {
                    _multiValue.Clear();
                    _multiValue.Add(null, value);
                } else {
                    _stringValue = value;
                }
            }
        }

        public string Name
        {
            get {
                return _name;
            }

            set {
                _name = value;
            }
        }

        public int Port
        {
            get {
                return _port;
            }
            
            set {
                _port = value;
            }
        }

        public string Path
        {
            get {
                return _path;
            }
            
            set {
                _path = value;
            }
        }

        public int MaxAge
        {
            get {
                return _maxAge;
            }
            
            set {
                _maxAge = value;
            }
        }

        public string CommentUri
        {
            get {
                return _commentUri;
            }
            
            set {
                _commentUri = value;
            }
        }

        public string Comment
        {
            get {
                return _comment;
            }
            
            set {
                _comment = value;
            }
        }

        public bool Discard
        {
            get {
                return _discard;
            }
            
            set {
                _discard = value;
            }
        }

        /// <summary>
        /// When set, the browser keeps the cookie from the page's scripts.
        /// </summary>
        public bool HttpOnly { get; set; }

        public DateTime Expires
        {
            get {
                return _expires.AddSeconds(this.MaxAge);
            }
            
            set {
                _expires = value;
            }
        }

        ///<summary>
        /// This method is called after the cookie has been constructed from parsing the
        /// http request. Consequently, there is no 'map back' (from cookie to request string)
        /// and the constructors are private, thus hiding this method until the instance is
        /// created and the HttpRequest instance gets it from it's Cookies collection.
        ///</summary>
        internal void Parse() {
            foreach (string key in this.Values.AllKeys) {
                if (key == null)
                    continue;

                switch (key.ToLower()) {
                    case COOKIE_COMMENT:
                        this.Comment = this.Values[key];
                        break;

                    case COOKIE_COMMENTURL:
                        this.CommentUri = this.Values[key];
                        break;

                    case COOKIE_DISCARD:
                        try {
                            this.Discard = Boolean.Parse(this.Values[key]);
                        }
                        catch (FormatException) {
                            // Default to false
                            this.Discard = false;
                        }
                        break;

                    case COOKIE_MAXAGE:
                        try {
                            this.MaxAge = Int32.Parse(this.Values[key]);
                        }
                        catch (FormatException) {
                            this.MaxAge = 0;
                        }
                        break;

                    case COOKIE_PATH:
                        this.Path = this.Values[key];
                        break;

                    case COOKIE_PORT:
                        try {
                            this.Port = Int32.Parse(this.Values[key]);
                        }
                        catch (FormatException) {
                            this.Port = 80;
                        }
                        break;
                }
            }

        }

        ///<summary>
        /// Returns just the 'SetCookie' portion of the response header for this cookie,
        /// Used in constructing the HttpResponse during transmission of the response.
        /// No reverse method provided as this is only used 'one way' (ie: from instance
        /// constructed by application and accessed during response contruction) and
        /// usually during Session management.
        ///</summary>
        internal string ToResponseHeaderString() {
            var sb = new StringBuilder(SET_COOKIE);
            sb.Append(_name).Append("=");
            foreach (string key in this.Values) {
                if (key != null) {
                    sb.Append(key.ToString() + "=" + (this.Values[key] ?? "").ToString() + "&");
                } else {
                    // A single-valued cookie keeps its value under the null key.
                    sb.Append((this.Values[key] ?? "").ToString() + "&");
                }
            }

            // Remove trailing ampersand '&'
            sb = sb.Remove(sb.Length - 1, 1);
            sb.Append(";");

            if (!string.IsNullOrEmpty(this.Comment))
                sb.Append( " Comment=" ).Append(this.Comment ).Append( "; ");

            if (!string.IsNullOrEmpty(this.CommentUri))
                sb.Append( " CommentURL=" ).Append(this.CommentUri ).Append( "; ");

            if (this.Discard)
                sb.Append("Discard=true; ");
            else
                sb.Append("Discard=false; ");

            if (this.MaxAge > -1)
                sb.Append( " Max-Age=" ).Append(this.MaxAge ).Append( "; ");

            if (!string.IsNullOrEmpty(this.Path))
                sb.Append( " Path=" ).Append(this.Path ).Append( "; "); 

            if (this.Port > 0)
                sb.Append( " Port=" ).Append(this.Port ).Append( "; ");

            if (this.HttpOnly)
                sb.Append(" HttpOnly; ");

            return sb.ToString();
        }

        public override string ToString() {
            return Name;
        }
    }
}
