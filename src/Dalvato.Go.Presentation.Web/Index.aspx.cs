/*
 * Frame-host entry page that fills a frameset literal, whose markup acts as a format string, with
 * the start URL of the operational frame. The query action=logout signs the session user out and
 * redirects to the login page. A user parameter triggers auto-login: ProcessFunctions
 * authenticates the request's credentials, sets the session language, and picks as target either
 * the user's landing page or a historical chart for a named device. Without that parameter, the
 * start page comes from the session user's stored landing page. A failed auto-login logs out with
 * one error entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Xml;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.Settings;
using Dalvato.Go.Presentation.Web.Settings.Accounts;
using Dalvato.Go.Supervisor;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;

#endregion

namespace Dalvato.Go.Presentation.Web
{
   public class Index : WebPage
   {
      protected Literal frmset;
      protected Literal litPlantNameTitle2;

      protected override void UpdateNavigationInfo()
      {
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         // The plant name is sanitized before being assigned to the unsanitized text property.
         litPlantNameTitle2.TextUnsanitized = SanitizationHelper.Sanitize(GenericSettings.PlantName.Value);

         // REDIRECT ?
         string actionParameter = Request.QueryString["action"];
         // Reloads generic settings and logs out with an empty error list, so the redirect goes to
         // the plain login page.
         if (actionParameter == "logout")
         {
            GenericSettings.Reload();
            Logout(new int[0]);
         }

         // AUTO-LOGIN ?
         if (Request["user"] is string)
         {
            // ProcessFunctions returns the start URL, or null when authentication or the
            // parameters fail.
            string start = ProcessFunctions();
            if (string.IsNullOrEmpty(start))
            {
               // new int[1] holds one zero entry, so Logout appends an errors query built from
               // that single value.
               Logout(new int[1]);
            }
            else
            {
               // frmset.Text serves as the format string, and its {0} placeholder receives the
               // start URL.
               frmset.TextUnsanitized = string.Format(frmset.Text, start);
            }
         }
         else
         {
            frmset.TextUnsanitized = string.Format(frmset.Text, GetStartPage());
         }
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

      private string GetStartPage()
      {
         // Falls back to the login page when the session has no user, or when that user's name is
         // not found in the accounts store.
         var user = (Business.Users.User)Session["WebUser"];
         if (user == null)
         {
            return "/Login.aspx";
         }

         UserDTO userDto = AccountsManager.LoadUserByName(user.Name);
         if (userDto == null)
         {
            return "/Login.aspx";
         }

         // When the stored landing page XML deserializes to null, the default overview page is
         // used.
         WebPageNavigationInfo landingPageInfo = WebPageNavigationInfo.Deserialize(user.LandingPageXml);
         return landingPageInfo == null ? "/Data/Overview.aspx" : landingPageInfo.GetUrl();
      }

      private void Logout(IEnumerable<int> errors)
      {
         // Materialized once so that Count and the listing work from the same sequence.
         var errorList = errors.ToList();

         var user = Session["WebUser"] as Business.Users.User;
         if (user != null)
         {
             user.Logout();
             UserAction.Instance.Trace(user,
                                                UserActivityLoggingType.ClientDiagnostic,
                                                UserActivityLoggingMessages.Login,
                                                new LoginInfo(SessionHelper.CultureCode, null));
         }

         FormsAuthentication.SignOut();

         // An empty list gives a bare /Login.aspx. Otherwise "?errors=" is appended, followed by
         // the listing of the entries with "_" as separator.
         string params_ = (errorList.Count == 0)
                             ? ""
                             : "?errors=" + StringHelper.Listing(errorList, "_");
         Response.Redirect("/Login.aspx" + params_);
      }

      private string ProcessFunctions()
      {
         // Try to access first mandatory params
         var user = Request["user"] as string;
         var password = Request["password"] as string;
         var language = Request["language"] as string;
         var function = Request["function"] as string;

         // users mandatory
         if (string.IsNullOrEmpty(user)) return null;

         // password not mandatory
         if (password == null) password = string.Empty;

         ///////////////////////////////////////
         // Authenticate and play the function
         AuthenticationResults result;
         Dalvato.Go.Business.Users.User webUser;
         result = ValidateUserFromAutoLogin(user, password, out webUser);
         // Only a zero result continues; any other authentication outcome makes the auto-login
         // fail.
         if (result != 0) return null;

         // load and prepare language
         language = string.IsNullOrEmpty(language) ? (string)GenericSettings.SystemLanguage : language;
         // An empty language falls back to the system language. The culture is mapped to a
         // language ID, and the session culture code is then rebuilt from that ID.
         var id = DictionaryFacade.GetLanguageIDFromCulture(language);
         SessionHelper.LanguageId = id;
         SessionHelper.CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(SessionHelper.LanguageId.Value);

         // Method?
         if (string.IsNullOrEmpty(function)) function = "autoLogin";
         // Function names are matched case-insensitively after trimming, so " Graph " selects the
         // graph case. Any name not listed falls through to return null.
         function = function.ToLowerInvariant().Trim();

         switch (function)
         {
            case "autologin":
               return GetStartPage();

            case "graph":
               var device = Request["device"] as string;
               var window = Request["timeWindow"] as string;
               var profile = Request["profile"] as string;

               // Check access and defaults
               if (string.IsNullOrEmpty(device)) return null;
               // A missing timeWindow defaults to PT1H, an XML duration of one hour, and a missing
               // profile defaults to DefaultGraph.
               if (string.IsNullOrEmpty(window)) window = "PT1H";
               if (string.IsNullOrEmpty(profile)) profile = "DefaultGraph";

               // Check parameters
               try
               {
                  // The window must parse as an XML duration and pass DateTimeHelper.Abs. Any
                  // exception resets it, so "1h" becomes "PT1H".
                  TimeSpan dummy = XmlConvert.ToTimeSpan(window);
                  DateTimeHelper.Abs(dummy);
               }
               catch
               {
                  window = "PT1H";
               }

               // The device must parse as coordinates and exist in the current site; otherwise
               // auto-login fails.
               DeviceCoordinates cntxtDevice = DeviceCoordinates.TryParse(device);
               if (cntxtDevice == null) return null;

               IGeneralDevice saisisonDevice = TheSupervisor.Instance.CurrentSite[cntxtDevice];
               if (saisisonDevice == null) return null;

               // Builds the chart URL with each value URL-encoded; the device text from the
               // request is passed on, not the parsed coordinates.
               return string.Format("{0}?device={1}&timeWindow={2}&profile={3}",
                                    "/Data/HistoricalChart_03.aspx",
                                    HttpUtility.ToUrlEncoded(device),
                                    HttpUtility.ToUrlEncoded(window),
                                    HttpUtility.ToUrlEncoded(profile)
                                   );
         }

         // return address to redirect to
         return null;
      }

      /// <summary>
      /// Subscribed when auto-login succeeds. It logs the sender out and unsubscribes, so it runs
      /// at most once per subscription.
      /// </summary>
      private void User_ForcedToLogout(object sender, EventArgs<IActor> e)
      {
         var user = sender as Business.Users.User;
         if (user == null) return;

         user.Logout();
         user.ForcedToLogout -= User_ForcedToLogout;
      }

      private AuthenticationResults ValidateUserFromAutoLogin(
         string userName,
         string password,
         out Business.Users.User user)
      {
         AuthenticationResults result;

         UserCore userCore = null;
         // Retries authentication while the result carries the TooManyUsers flag, force-logging
         // out the returned user core before the next attempt. An exception is traced and turned
         // into MiscError.
         do
         {
            try
            {
               result = Sessioneer.Instance.AuthenticateSession(
                  userName, password, Session, null, ref userCore);

            }
            catch (Exception excp)
            {
               Tracer.Trace(TraceLevel.Error,
                            string.Format("Error while logging in user {0} from the web hub.", userName),
                            excp);
               result = AuthenticationResults.MiscError;
            }

            if (userCore != null &&
                ((result & AuthenticationResults.TooManyUsers) == AuthenticationResults.TooManyUsers))
            {
               userCore.ForceLogout(userCore as IActor);
            }
         } while ((result & AuthenticationResults.TooManyUsers) ==
                  AuthenticationResults.TooManyUsers);

         // Only Passed stores the user core in the session under "WebUser" and hooks the
         // forced-logout handler; every other result returns a null user.
         if (AuthenticationResults.Passed == result)
         {
            Tracer.Trace(TraceLevel.Info,
                         string.Format("User {0} logged in from the web hub.", userName));

            Session["WebUser"] = userCore;
            if (userCore != null) userCore.ForcedToLogout += User_ForcedToLogout;

            user = userCore as Business.Users.User;

            return result;
         }
         user = null;

         return result;
      }
   }
}
