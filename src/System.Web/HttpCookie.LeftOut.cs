/*
 * Holds one HTTP cookie, either as a raw string or as a parsed name/value collection, and turns it
 * into a Set-Cookie header line. The first read of Values splits the raw string into the
 * collection once and then clears the string, so later reads and writes go through the collection.
 * On the request side a caller sets StringValue and Name and then calls Parse, which copies
 * recognized attribute keys such as comment, max-age, path and port into properties.
 * ToResponseHeaderString later writes the collection's pairs followed by those attributes.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web.Util;

namespace System.Web
{
    public sealed class HttpCookie
    {
        #region Constants

        /// <summary>
        /// Parse lowercases each key before comparing it with these constants, so they must stay
        /// lowercase to match.
        /// </summary>
        private const string COOKIE_COMMENT = "comment";

        private const string COOKIE_COMMENTURL = "commenturl";

        private const string COOKIE_DISCARD = "discard";

        private const string COOKIE_MAXAGE = "max-age";

        private const string COOKIE_PATH = "path";

        private const string COOKIE_PORT = "port";

        /// <summary>
        /// The header name and its trailing space start the StringBuilder in
        /// ToResponseHeaderString, so the returned text is a whole header line without its line
        /// terminator.
        /// </summary>
        private const string SET_COOKIE = "Set-Cookie: ";

        #endregion

        #region Properties

        public string this[string key]
        {
            // Contains walks Values.Keys, so this read can trigger the one-time split of the raw
            // string before the lookup; an absent key yields null.
            get => Contains(key) ? Values[key] : null;
            set => Values[key] = value;
        }

        public string StringValue
        {
            get => _stringValue;
            set => _stringValue = value;
        }

        /// <summary>
        /// Linear scan using string ==, so a match is ordinal and case-sensitive, and a null key
        /// matches only a null keyToFind.
        /// </summary>
        private bool Contains(string keyToFind)
        {
            foreach (var key in Values.Keys)
            {
                if (key == keyToFind)
                    return true;
            }

            return false;
        }

        #endregion

        #region Fields

        private HttpValueCollection _multiValue;
        private string _stringValue;
        private string _name;
        /// <summary>
        /// 60*60*24 = 86400 seconds; Expires adds this to _expires, and ToResponseHeaderString
        /// writes it as Max-Age whenever it is not negative.
        /// </summary>
        private int _maxAge = 60*60*24; // one day is the default value
        private bool _discard;
        private string _comment;
        private string _commentUri;
        private string _path;
        private int _port;
        /// <summary>
        /// Base time captured when the cookie is constructed; the Expires getter adds MaxAge
        /// seconds to it, so a cookie built at 12:00 with the default MaxAge reports Expires as
        /// 12:00 the next day.
        /// </summary>
        private DateTime _expires = DateTime.Now;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves _path and _multiValue null; the request parser fills StringValue and Name itself
        /// and then calls Parse.
        /// </summary>
        internal HttpCookie()
        {
        }

        public HttpCookie(string name)
        {
            _name = name;
            _path = "/";
            // Starting with an empty collection means Values never has a raw string to split for a
            // cookie made this way.
            _multiValue = new HttpValueCollection();
        }

        public HttpCookie(string name, string value)
        {
            _name = name;
            _path = "/";
            // The value stays a raw string until Values is first read.
            _stringValue = value;
        }

        #endregion

        #region Values

        public NameValueCollection Values
        {
            get
            {
                // Conversion runs only while no collection exists and a raw string is present;
                // with both null the getter returns null.
                if (_multiValue == null && _stringValue != null)
                {
                    _stringValue = Preprocess(_stringValue);
                    _multiValue = new HttpValueCollection();
                    // A string with '&' or '=' is read as key=value pairs; a bare token such as
                    // "abc" is stored under a null key, which Parse skips and
                    // ToResponseHeaderString writes without a "key=" prefix.
                    if (_stringValue.IndexOf('&') >= 0 || _stringValue.IndexOf('=') >= 0)
                    {
                        _multiValue.FillFromString(_stringValue);
                    }
                    else
                    {
                        _multiValue.Add(null, _stringValue);
                    }

                    // Clearing the raw string stops a second split and makes the collection the
                    // only source from here on.
                    _stringValue = null;
                }

                return _multiValue;
            }
        }

        /// <summary>
        /// For each '&amp;'-separated token with two or more '=' signs, removes every occurrence of
        /// its first segment plus '=' from the whole string; "a=x&amp;p=k=v" becomes "a=x&amp;k=v",
        /// and tokens with at most one '=' are left as they are.
        /// </summary>
        private string Preprocess(string value)
        {
            var tokens = value.Split('&');
            foreach (var s in tokens)
            {
                var subtokens = s.Split('=');
                if (subtokens.Length > 2)
                {
                    value = value.Replace(subtokens[0] + "=", string.Empty);
                }
            }

            return value;
        }

        public string Value
        {
            // Does not trigger the split: it returns the first collection entry when the
            // collection has any entries, and otherwise the raw string.
            get =>  _multiValue != null && _multiValue.Count > 0 ? _multiValue[0] : _stringValue;

            // Stores the value under the cookie's Name; Set replaces that key's values when the
            // collection has entries, and Add is used when it is empty.
            set
            {
                if (_multiValue == null)
                {
                    _multiValue = new HttpValueCollection();
                }

                if (_multiValue.Count > 0)
                {
                    _multiValue.Set(Name, value);
                }
                else
                {
                    _multiValue.Add(Name, value);
                }
            }
        }

        public string Name
        {
            get => _name;

            set => _name = value;
        }

        public int Port
        {
            get => _port;
            set => _port = value;
        }

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public int MaxAge
        {
            get => _maxAge;
            set => _maxAge = value;
        }

        public string CommentUri
        {
            get => _commentUri;
            set => _commentUri = value;
        }

        public string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        public bool Discard
        {
            get => _discard;
            set => _discard = value;
        }

        #endregion

        public DateTime Expires
        {
            // The getter adds MaxAge to the stored base while the setter stores the base as given,
            // so setting 10:00 with MaxAge 3600 reads back as 11:00.
            get => _expires.AddSeconds(MaxAge);
            set => _expires = value;
        }

        /// <summary>
        /// Applies attribute keys found in the parsed values to properties. Keys are lowercased for
        /// matching and null keys (bare values) are skipped. Unparseable text falls back to Discard
        /// false, MaxAge 0 or Port 80. Only FormatException is caught, so an out-of-range max-age
        /// or port raises OverflowException from here.
        /// </summary>
        internal void Parse()
        {
            foreach (var key in Values.AllKeys)
            {
                if (key == null)
                    continue;

                switch (key.ToLower())
                {
                    case COOKIE_COMMENT:
                        Comment = Values[key];
                        break;
                    case COOKIE_COMMENTURL:
                        CommentUri = Values[key];
                        break;
                    case COOKIE_DISCARD:
                        try
                        {
                            Discard = bool.Parse(Values[key]);
                        }
                        catch (FormatException)
                        {
                            Discard = false;
                        }

                        break;
                    case COOKIE_MAXAGE:
                        try
                        {
                            MaxAge = int.Parse(Values[key]);
                        }
                        catch (FormatException)
                        {
                            MaxAge = 0;
                        }

                        break;
                    case COOKIE_PATH:
                        Path = Values[key];
                        break;
                    case COOKIE_PORT:
                        try
                        {
                            Port = int.Parse(Values[key]);
                        }
                        catch (FormatException)
                        {
                            Port = 80;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        internal string ToResponseHeaderString()
        {
            // Output looks like "Set-Cookie: name=k1=v1&k2=v2; Discard=false;  Max-Age=86400;
            // Path=/; " and has no trailing line break.
            var sb = new StringBuilder(SET_COOKIE);

            sb.Append(_name).Append("=");
            // Enumerating a NameValueCollection yields its keys, including null for a bare value.
            foreach (string key in Values)
            {
                if (key != null)
                {
                    // Concatenating with "" turns a null value into an empty string, so "k=" is
                    // written instead of failing.
                    sb.Append(key + "=" + (Values[key] + "").ToString() + "&");
                }
                else
                {
                    sb.Append((Values[key] + "").ToString() + "&");
                }
            }

            // Drops the last '&'; when the collection has no entries, the character removed is the
            // '=' after the name, which leaves "name;".
            sb = sb.Remove((sb.Length - 1), 1);

            sb.Append(";");
            if (!string.IsNullOrEmpty(Comment))
                sb.Append(" Comment=").Append(Comment).Append("; ");

            if (!string.IsNullOrEmpty(CommentUri))
                sb.Append(" CommentURL=").Append(CommentUri).Append("; ");

            if (Discard)
                sb.Append("Discard=true; ");
            else
                sb.Append("Discard=false; ");

            // Zero is still written as "Max-Age=0"; only a negative MaxAge leaves the attribute
            // out.
            if (MaxAge > -1)
                sb.Append(" Max-Age=").Append(MaxAge).Append("; ");

            if (!string.IsNullOrEmpty(Path))
                sb.Append(" Path=").Append(Path).Append("; ");

            // Port 0, the field's initial value, is never written.
            if (Port > 0)
                sb.Append(" Port=").Append(Port).Append("; ");

            return sb.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
