/*
 * Handles application-wide and session-wide events. Application start, end and unhandled errors
 * are traced. Each new session is traced with its client address, gets its session helper
 * initialized, and is flagged as mobile or desktop from its user agent. The
 * Session["IsMobileApplication"] flag set here is read by pages through a bool cast to choose
 * master pages and stylesheets, so every session needs it. When a session ends, the user stored
 * under "WebUser" is looked up in the supervisor's accounts and logged out.
 */
using System;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Business.Users;

namespace Dalvato.Go.Presentation.Web
{

   public class Global : System.Web.HttpApplication
   {
      #region Protected Methods

      protected void Application_Start(object sender, EventArgs<object> e)
      {
         Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Web), "Web Application started.");
      }

      protected void Application_End(object sender, EventArgs<object> e)
      {
         Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Web), "Web Application ended.");
      }
      /// <summary>
      /// Traces the last server error at Error level, together with the request's file path and the
      /// current time.
      /// </summary>
      protected void Application_Error(object sender, EventArgs e)
      {
         Exception excp = Server.GetLastError();
         string filePath = ((System.Web.HttpApplication)sender).Request.FilePath;
         try
         {
            Tracer.Trace(TraceLevel.Error, this,
                         "Application_Error at " + DateTime.Now.ToString() + " on " + filePath, excp);
         }
         finally
         {
         }
      }

      protected void Application_BeginRequest(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Runs once per new session. The mobile flag set at the end is read by later pages through a
      /// bool cast, so it has to be present for every session.
      /// </summary>
      protected void Session_Start(object sender, EventArgs<object> e)
      {
         String SessionID = Session.SessionId;
         Tracer.Trace(
            TraceLevel.Info.Scope(TraceScopes.Web),
            "Web Session started. ID: {" + SessionID
            + "} at " + DateTime.Now, (Exception)null);

         // It traces also the user IP, so that
         // the connection can be identified in the traces logs.
         string ipaddress = Context.Request.UserHostAddress;
         string hostname = Context.Request.UserHostName;
         string islocal = Convert.ToString(Context.Request.IsLocal);
         Tracer.Trace(
            TraceLevel.Info.Scope(TraceScopes.Web),
            string.Format("Request IP Address: {0}, Request Host Name: '{1}', IsLocal: {2}",
                          ipaddress, hostname, islocal), (Exception)null);

         // Writes the string form of each session item to the trace, one entry per item.
         var sessionEnumerator = Session.GetEnumerator();
         while (sessionEnumerator.MoveNext())
         {
            var sessionItem = sessionEnumerator.Current.ToString();
            Tracer.Trace(
               TraceLevel.Info.Scope(TraceScopes.Web),
               string.Format("Session_Start_sessionItem: {0}", sessionItem), (Exception)null);
         }

         // Initializes the per-session helper state for this context.
         SessionHelper sessionHelper = new SessionHelper(Context);
         sessionHelper.Initialize();

         String cType = Request.UserAgent;
         // A session is mobile only when the user agent contains "Windows CE" and also one of
         // "PPC", "Smartphone" or "IEMobile". For example, "MSIE 6.0; Windows CE; IEMobile 7.11"
         // is mobile, while an agent with "IEMobile" but no "Windows CE" is desktop.
         if ((cType.IndexOf("Windows CE") > -1)
             &&
             ((cType.IndexOf("PPC") > -1) || (cType.IndexOf("Smartphone") > -1)
              || (cType.IndexOf("IEMobile") > -1)))
         {
            Session["IsMobileApplication"] = true;
            Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.Web),
                         string.Format("{{{0}}} is a Mobile web application.", SessionID));
         }
         else
         {
            Session["IsMobileApplication"] = false;
            Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.Web),
                         string.Format("{{{0}}} is a Desktop web application.", SessionID));
         }
      }

      /// <summary>
      /// Logs out the account of the user held under "WebUser" in the ending session, which comes
      /// from e.Value rather than the Session property. If the session user or the supervisor
      /// account is missing, only a warning is traced.
      /// </summary>
      protected void Session_End(object sender, EventArgs<System.Web.HttpSession> e)
      {
         Business.Users.User webUser = null;

         System.Web.HttpSession SessioneWebCorrente = e.Value;

         if (SessioneWebCorrente != null)
         {
            webUser = SessioneWebCorrente["WebUser"] as Business.Users.User;
         }

         if (webUser != null)
         {
            // The account is looked up again by name in the supervisor, and the looked-up account
            // is the one logged out, not the object stored in the session.
            var su = TheSupervisor.Instance.Accounts.GetUser(webUser.Name, false);
            if (su != null)
            {
               su.Logout();
            }
            else
            {
               Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Web),
                            this, "Session_End(Object sender, EventArgs<HttpSession> e)",
                            new Object[] { sender, e },
                            "Cannot find User " + webUser.Name + " for logging him/her out.");
            }
         }
         else
         {
            Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Web),
                         this, "Session_End(Object sender, EventArgs<HttpSession> e)",
                         new Object[] { sender, e },
                         "Cannot find an IUser for logging him/her out.");
         }
      }

      #endregion Protected Methods
   }

}
