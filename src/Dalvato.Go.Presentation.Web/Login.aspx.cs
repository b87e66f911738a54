#region Using Directives

using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.Helpers;

#endregion

namespace Dalvato.Go.Presentation.Web
{
   public class Login : WebPage
   {
      protected Presentation.Web.UC.UC_Login LgnSubContent;

      private Literal literalVersion;

      protected void Page_Load(object sender, EventArgs e)
      {
         // May be not necessary because it is ensured by user actor management
         // WEB-326: logout from the web client in case of LOGIN page.
         // Because the password for the same user on console client 
         // probably was changed and we can accept the login from new users.
         if (!IsPostBack)
         {
            Business.Users.User webUser = Session["WebUser"] as Business.Users.User;
            if (webUser != null)
            {
               // preserve session id before force logout call because force logout also ends the session.
               string sessionId = Session.SessionId;
               webUser.ForceLogout(webUser);
               // fix for WEB-326
               // because logout has killed the session, then we need restore it here.
               // This scenario takes place when the new user trying to logon on the website,
               // but already logged in user is logged in on console.
               // If we already logged in on website and also trying to log in from login page, the 
               // code will work a bit differently.
               HttpSession session = Application.GetSession(sessionId);
               if (session.IsNew)
               {
                  Application.Session = session;
                  Context.Session = session;
                  Application.OnSessionStart();
               }
            }
         }

         if (!(bool)Session["IsMobileApplication"])
         {
            ((WorkingArea)Master).MenuVisible(false);
         }

         //Trace Current Version
         literalVersion.TextUnsanitized = "<!-- " + SanitizationHelper.Sanitize(VersionInfo.TrueApplicationVersion) + " -->";
      }

      protected void Page_PreInit(object sender, EventArgs e)
      {
         MasterPageFile = (bool)Session["IsMobileApplication"]
                             ? "/Mobile/WorkingAreaMobile.master"
                             : "/WorkingArea.master";
      }

      protected override void SetImages()
      {
      }

      protected override void SetLabels()
      {
      }

      protected override void SetTitle()
      {
      }
   }
}
