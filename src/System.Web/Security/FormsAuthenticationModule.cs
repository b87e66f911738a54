/*
 * Implements IHttpModule and declares an Authenticate event. Init and Dispose have empty bodies,
 * and nothing here raises the event.
 */
using System;

namespace System.Web.Security
{
    internal class FormsAuthenticationModule : IHttpModule
    {
        public event EventHandler Authenticate;

        #region IHttpModule Members

        public void Init(HttpContext context)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()         
        {
        }

        #endregion
    }
}
