using System;

namespace System.Web
{
    //
    // Summary:
    //     Exception handling class intended for redirect response creation.
    public class ResponseRedirectException : Exception
    {
        private string _url;

        /// <summary>
        /// Internal, so only this assembly can create it; other code can only catch it and read
        /// Url.
        /// </summary>
        internal ResponseRedirectException(string url)
        {
            // Null is rejected here, so Url never returns null.
            if (url == null)
                throw new ArgumentNullException("url");
            this._url = url;
        }
        //
        // Summary:
        //     Redirection URL
        public string Url
        {
            get
            {
                return this._url;
            }
        }
    }
}
