using System.Security.Cryptography;
using Microsoft.Security.Application;
using System;

namespace System.Web
{
    /// <summary>
    /// Defines some extension methods for agents of type <see cref="System.String"/>.
    /// </summary>
    public static class SanitizationHelper
    {         
        /// <summary>
        /// Sanitizes the agent of type <see cref="String"/>.
        /// </summary>
        public static string Sanitize(this string s)
           => HttpUtility.HtmlEncode(s); 
    }
}
