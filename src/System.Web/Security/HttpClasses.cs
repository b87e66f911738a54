/*
 * Declares forms authentication types for the web stack: FormsAuthentication, whose static members
 * take arguments but have empty bodies, and FormsAuthenticationModule, an IHttpModule with an
 * Authenticate event and empty Init and Dispose. It also declares the abstract
 * JavaScriptConverter.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Web.Script.Serialization;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System.Web.Responses;

namespace System.Web.Security
{
    /// <summary>
    /// Forms authentication class
    /// </summary>
    public class FormsAuthentication
    {
        /// <summary>
        /// The internal constructor keeps outside code from creating instances, so callers use the
        /// static members.
        /// </summary>
        internal FormsAuthentication() {}

        public static void SignOut()
        {
        }

        public static void SetAuthCookie(string text, bool value)
        {
        }
    }

    internal class FormsAuthenticationModule : IHttpModule
    {
        public event EventHandler Authenticate;

        public void Init(HttpContext context)
        {
        }

        public void Dispose()
        {
        }
    }

}

namespace System.Web.Script.Serialization
{
    /// <summary>
    /// Converts a type to and from a JSON-compatible format.
    /// </summary>
    public abstract class JavaScriptConverter
    {
        /// <summary>
        /// Gets the dictionary form of an object together with the target type, and returns the
        /// rebuilt object.
        /// </summary>
        public abstract object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer);

        public abstract System.Collections.Generic.IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer);

        /// <summary>
        /// Lists the types this converter handles.
        /// </summary>
        public abstract System.Collections.Generic.IEnumerable<Type> SupportedTypes {
            get;
        }
    }
}
