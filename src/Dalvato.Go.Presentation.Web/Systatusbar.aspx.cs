/*
 * Status bar page showing site, acquisition, alarm, warning, user and offline-network state.
 * Unless a reboot parameter is given, it posts back every three minutes. Its action links (home
 * redirect, start/stop acquisition, set landing page) carry a random token that SetLabels stores
 * in the session. On the next request, Page_Load runs an action only when the request's random
 * value equals the stored token, and replaces the token at once so the same link cannot act twice.
 * Page_Load therefore checks tokens before SetLabels issues fresh ones, and every token update
 * happens under a lock on the static Alea.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.Settings;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Presentation.Web.UC;
using System.Web;
using System.Security.Cryptography;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web
{
   public class Systatusbar : WebPage
   {
      #region Properties

      /// <summary>
      /// Rebuilt from the session's serialized navigation info on every read, so each use
      /// deserializes again; the result is null when nothing is stored.
      /// </summary>
      public WebPageNavigationInfo CurrentNavigationInfo
      {
         get
         {
            return WebPageNavigationInfo.Deserialize(Session.CurrentNavigationInfo);
         }
      }

      protected override bool DoesRefreshSession
      {
         get { return false; }
      }

      #endregion

      #region Fields

      private bool _justSet;
      private Business.Users.User _webUser;

      /// <summary>
      /// Tokens come from NextToken; this shared static instance is the object that token updates
      /// lock on across requests.
      /// </summary>
      private static readonly Random Alea = new Random(0);

      #endregion

      protected HtmlHead Head;

      protected HtmlForm form1;
      protected ScriptManager ScriptManager1;
      protected UpdatePanel updateStatusPanel;
      protected Timer updateTimer;

      protected SySmartElement statusbarSiteName;
      protected SySmartElement statusbarDataAcquisitionStatus;
      protected SySmartElement statusbarAlarmStatus;
      protected SySmartElement statusbarWarningMessage;
      protected SySmartElement statusbarOfflineNetworkInfo; //Offline

      #region Handling profile 'Test' panel

      protected SySmartElement syStatusbarProfileUser;
      protected SySmartElement syStatusbarProfileHome;
      protected SySmartElement syStatusbarProfileLogout;
      protected SySmartElement syStatusbarProfileLanding;

      /// <summary>
      /// Session-held token that the home-redirect and start/stop links must echo back in their
      /// random parameter; both actions share it.
      /// </summary>
      private static int ExpectedForRedirect
      {
         get { return ReadToken("ExpectedForRedirect"); }
         set { HttpContext.Current.Session["ExpectedForRedirect"] = value; }
      }

      private static int ExpectedForUpdate
      {
         get { return ReadToken("ExpectedForUpdate"); }
         set { HttpContext.Current.Session["ExpectedForUpdate"] = value; }
      }

      /// <summary>
      /// Returns the stored int, or a fresh token without storing it when the session has none, so
      /// a request cannot match before SetLabels has issued one.
      /// </summary>
      private static int ReadToken(string key)
      {
         object value = HttpContext.Current.Session[key];
         return value is int ? (int)value : NextToken();
      }

      #endregion

      #region Protected methods

      protected bool HasNavigationInfo
      {
         get { return CurrentNavigationInfo != null; }
      }

      /// <summary>
      /// True only when a user exists, navigation info is stored, and its serialized form equals
      /// the user's LandingPageXml in an ordinal comparison.
      /// </summary>
      protected bool IsLandingPage
      {
         get 
         { 
            return User != null && 
               CurrentNavigationInfo != null &&
               String.CompareOrdinal(User.LandingPageXml, WebPageNavigationInfo.Serialize(CurrentNavigationInfo)) == 0;
         }
      }

      #endregion

      /// <summary>
      /// Handles token-guarded actions first, against the tokens issued on the previous render,
      /// then builds the bar, where SetLabels issues new tokens.
      /// </summary>
      protected void Page_Load(object sender, EventArgs e)
      {

         // if there is no user session then open the login page and put this
         // data information into the second frame
         if ((Session == null) ||
             (Session.State == SessionState.Closing) ||
             (Session.State == SessionState.Ended))
         {
            // Without a live session, the operational frame is sent to the login page and nothing
            // else on the bar is built.
            string loginPageUrl = HttpUtility.ToUrlEncodedPath("/Login.aspx");
            ClientScript.RegisterClientScriptBlock(typeof(string), "RedirectToLogin",
                                                   WebHelper.SetOperationalFrame(loginPageUrl));
            return;
         }

         #region random

         string alea = Request["random"] as string;
         // A missing random value gives -1, which never equals a token because NextToken is never
         // negative.
         int expected = String.IsNullOrEmpty(alea) ? -1
                           : Convert.ToInt32(alea);
         WebPageNavigationInfo landingPageInfo =
            User != null ? WebPageNavigationInfo.Deserialize(User.LandingPageXml) : null;

         #endregion

         #region update
         string update = Request["update"] as string;
         // Saves the current page as landing page only when it isn't one already, an update value
         // is present and the token matches. The token is replaced first, so a repeated request
         // with the same value does nothing.
         if (!IsLandingPage && !String.IsNullOrEmpty(update)
             && (ExpectedForUpdate == expected))
         {
            lock (Alea)
            {
               ExpectedForUpdate = NextToken();

               // Stores the serialized current navigation info as the user's landing page and
               // persists the user.
               User.LandingPageXml = WebPageNavigationInfo.Serialize(CurrentNavigationInfo);
               TheSupervisor.Instance.Persistence.SaveUser(User);

               _justSet = true;
            }
         }
         #endregion

         #region Redirect to the personal home page

         string redirect = Request["redirect"] as string;
         // Only redirect=index, with a stored landing page and a matching token, opens the landing
         // page in the operational frame.
         if (!String.IsNullOrEmpty(redirect) && redirect == "index"
             && landingPageInfo != null
             && ExpectedForRedirect == expected)
         {
            lock (Alea)
            {
               ExpectedForRedirect = NextToken();

               string destination = landingPageInfo.GetUrl();
               ClientScript.RegisterClientScriptBlock(
                  typeof(string),
                  "RefreshOperational",
                  WebHelper.SetOperationalFrame(destination)
                  );
            }
         }

         #endregion

         #region StartStop Button Handler

         string cmd = Request["startstop"] as string;
         // Shares ExpectedForRedirect with the home link, so whichever action runs first consumes
         // the token. For example, a render issuing 123 gives both links random=123. Once one link
         // is followed, the stored value changes and the other link no longer matches until the
         // next render issues new links.
         if (!String.IsNullOrEmpty(cmd)
             && ExpectedForRedirect == expected
             )
         {
            lock (Alea)
            {
               ExpectedForRedirect = NextToken();

               bool redirectToTopMenu = false;
               // While acquisition is running, the start/stop popup opens in the operational frame
               // if that setting is on; otherwise acquisitions stop at once. When acquisition is
               // not running, it starts. Only a direct stop or start logs the change and refreshes
               // the operational frame.
               if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
               {
                  if ((bool)GenericSettings.ShowStartStopPopup)
                  {
                     ClientScript.RegisterClientScriptBlock(
                        typeof(string),
                        "StartStop",
                        WebHelper.SetOperationalFrame("/Tools/StartStop.aspx")
                        );
                  }
                  else
                  {
                     TheSupervisor.Instance.StopAcquisitions();
                     redirectToTopMenu = true;
                  }
               }
               else
               {
                  TheSupervisor.Instance.StartAcquisitions();
                  redirectToTopMenu = true;
               }

               // Log
               if (redirectToTopMenu)
               {
                  // The logged status is read after the start or stop call, so it shows the state
                  // that call left.
                  Business.Users.User user = Page.Session["WebUser"] as Business.Users.User;
                  UserAction.Instance.Trace(user,
                                                     UserActivityLoggingType.StateChangeNotification,
                                                     UserActivityLoggingMessages.AcquisitionStartStop,
                                                     new StartStopInfo(TheSupervisor.Instance.LeanDataAcquisitionStatus.ToString(), ""));

                  ClientScript.RegisterClientScriptBlock(
                     typeof(string),
                     "RefreshOperational",
                     WebHelper.RefreshOperationalFrame());
               }
            }
         }

         #endregion

         SetCssLink();
         // _webUser is loaded before SetLabels, which uses it for the user and group text.
         _webUser = (Business.Users.User)Session["WebUser"];

         SetLabels();
         SetImages();

         // Set timer option
         bool asReboot = Request["reboot"] is string;

         // With a reboot parameter, the bar gets no refresh timer and its syStatusbar control is
         // hidden.
         if (!asReboot)
         {
            SetTimer();
         }
         else
         {
            Controls["syStatusbar"].Attributes["style"] = "display:none";
         }

         #region Handling landing page visibility.

         // The set-landing-page item shows only when navigation info exists and is not already the
         // landing page; SetImages and SetLabels apply the same test.
         syStatusbarProfileLanding.Visible = HasNavigationInfo && !IsLandingPage;

         #endregion
      }

      protected override void SetImages()
      {
         statusbarSiteName.ImageURL = SupervisorStatusHelper.ComputerNameWebImagePath;
         statusbarDataAcquisitionStatus.ImageURL = SupervisorStatusHelper.DataAcquisitionStatusWebImagePath;
         statusbarAlarmStatus.ImageURL = SupervisorStatusHelper.AlarmStatusWebImagePath;
         statusbarWarningMessage.ImageURL = SupervisorStatusHelper.WarningMessageImagePath;

         #region Handling profile 'Test' panel

         syStatusbarProfileUser.ImageURL =
            "/media/img/Statusbar/"
            + "User.gif";
         // Uses the same condition as the landing item's visibility; otherwise a small empty image
         // fills the place.
         syStatusbarProfileLanding.ImageURL =
            HasNavigationInfo && !IsLandingPage
               ? "/media/img/Statusbar/"
                 + "SetHome.png"
               : "/media/img/Others/EmptySmall.gif";
         syStatusbarProfileHome.ImageURL =
            IsLandingPage
               ? "/media/img/Statusbar/"
                 + "HomeSweetHome.png"
               : "/media/img/Statusbar/"
                 + "Home.png";
         syStatusbarProfileLogout.ImageURL =
            "/media/img/Statusbar/"
            + "Logout.gif";
         statusbarOfflineNetworkInfo.ImageURL = "/media/img/Statusbar/"
                                                + "OfflineNetwork.png";

         #endregion
      }

      #region SetLabels

      protected override void SetLabels()
      {
         statusbarSiteName.TxtLabel = Translate(DictionaryConstants.SITE);
         statusbarSiteName.TxtDesc = GenericSettings.PlantName.Value;

         string startAcqStr = Translate((short)958);
         if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
         {
            DateTime? toBeStartedAt = TheSupervisor.Instance.GetRestartAcquisitionTime();
            // When acquisition is not running and a restart time is known, that time is appended;
            // a restart at 14:05 adds " [<translated start run> 14:05]".
            if (toBeStartedAt.HasValue)
               startAcqStr += String.Format(" [{0} {1:HH:mm}]",
                                            Translate(DictionaryConstants.START_RUN), toBeStartedAt.Value);
         }
         statusbarDataAcquisitionStatus.TxtLabel = startAcqStr;
         statusbarDataAcquisitionStatus.TxtDesc =
            Translate(SupervisorStatusHelper.DataAcquisitionStatusDictionaryConstant);
         statusbarDataAcquisitionStatus.DivCssClass += SupervisorStatusHelper.DataAcquistionStatusCssClass;

         statusbarAlarmStatus.TxtLabel = Translate((short)736);
         statusbarAlarmStatus.TxtDesc = Translate(SupervisorStatusHelper.AlarmStatusDictionaryConstant);
         statusbarAlarmStatus.DivCssClass += SupervisorStatusHelper.AlarmStatusCssClass;

         statusbarWarningMessage.TxtLabel = Translate(DictionaryConstants.WARNING);
         statusbarWarningMessage.TxtDesc = Translate(SupervisorStatusHelper.WarningMessage);
         statusbarWarningMessage.DivCssClass += SupervisorStatusHelper.WarningMessageCssClass;

         #region Handling profile 'Test' panel

         syStatusbarProfileUser.TxtLabel = Translate(DictionaryConstants.USER) + " (" +
                                           Translate(DictionaryConstants.GROUP) + ")";
         syStatusbarProfileUser.TxtDesc = _webUser != null ?
            _webUser.Name + " (" + _webUser.Group.Name + ")"
               : Translate(DictionaryConstants.UNKNOWN);

         // Mobile sessions get fixed home and logout links with no token; desktop sessions get
         // token links.
         if ((bool)Session["IsMobileApplication"])
         {
            syStatusbarProfileHome.LinkUrl = "/Mobile/AlarmStatusMobile.aspx";
            syStatusbarProfileLogout.LinkUrl = "/Mobile/IndexMobile.aspx?action=logout";
         }
         else
         {
            lock (Alea)
            {
               // One token serves both the home link and the start/stop link. It is stored as
               // ExpectedForRedirect, replacing any earlier value.
               int alea = NextToken();
               ExpectedForRedirect = alea;

               syStatusbarProfileHome.LinkUrl =
                  String.Format("Systatusbar.aspx?redirect=index&random={0}", alea);

               // WEB-436, WEB-186 overview -- security fix for login from URL
               var fcResult = Concurrency.VerifyPermissionAndIfOtherUsersAreLockingFunction(User, BusinessFunctions.StartStopAcquisitions.Id);
               if (fcResult.IsSuccessful)
               {
                  statusbarDataAcquisitionStatus.LinkUrl = String.Format("Systatusbar.aspx?startstop=1&random={0}", alea);
                  statusbarDataAcquisitionStatus.TxtDescTooltip = "";
               }
               else // disable UI button and show message
               {
                  statusbarDataAcquisitionStatus.LinkUrl = "";
                  statusbarDataAcquisitionStatus.TxtDescTooltip = fcResult.GetMessage(CultureInfo);
               }
            }

            syStatusbarProfileLogout.LinkUrl = "/Index.aspx?action=logout";

            syStatusbarProfileHome.TxtDesc =
               Translate((short)201, 0);
            syStatusbarProfileLogout.TxtDesc =
               Translate((short)4);
         }

         #region if has persistance and is valid and not set => landing page is settable

         // A separate token for the set-landing-page link, stored as ExpectedForUpdate only when
         // that link is offered.
         if (HasNavigationInfo
             && !IsLandingPage)
         {
            lock (Alea)
            {
               int alea = NextToken();
               ExpectedForUpdate = alea;

               syStatusbarProfileLanding.LinkUrl
                  = String.Format("Systatusbar.aspx?update=true&random={0}", alea);
            }
         }

         #endregion

         #region Offline network support

         // In offline network mode, the offline site's name is shown, or an empty description when
         // the session has no current offline site.
         if (SessionHelper.IsInOfflineNetworkMode)
         {
            statusbarOfflineNetworkInfo.Visible = true;
            statusbarOfflineNetworkInfo.TxtLabel = Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
            OfflineSite site = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
            statusbarOfflineNetworkInfo.TxtDesc = site != null ? site.OfflineSiteName : "";
         }
         else
         {
            statusbarOfflineNetworkInfo.Visible = false;
         }
         #endregion

         #endregion
      }
      #endregion

      protected override void SetTitle()
      {
      }

      // Set proper css (Mobile or Desktop)
      private void SetCssLink()
      {
         HtmlLink cssLink = new HtmlLink();
         cssLink.Attributes.Add("rel", "stylesheet");
         cssLink.Attributes.Add("type", "text/css");
         // The stylesheet follows the session's mobile flag, which is set at session start.
         cssLink.Href = (bool)Session["IsMobileApplication"]
                           ? "/media/css/stylemobile.css"
                           : "/media/css/style.css";
         Page.Header.Controls.Add(cssLink);
      }

      private void SetTimer()
      {
         // 3 × 60 × 1000 = 180000 ms, so the bar posts back every three minutes.
         int interval = 3 * 60 * 1000; // ms

         string registerStartupScript = WebHelper.PostBackWithTimer(interval);

         RegisterStartupScript("SystatusbarTimer", registerStartupScript);
      }

      /// <summary>
      /// Draws four bytes from the cryptographic generator and converts them to an int.
      /// </summary>
      private static int NextToken()
      {
         var bytes = new byte[4];
         using (var rng = new RNGCryptoServiceProvider())
         {
            rng.GetBytes(bytes);
         }
         // The mask clears the sign bit, so tokens lie in 0..int.MaxValue; bytes that read as -5
         // become 2147483643.
         return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
      }

      protected override void UpdateNavigationInfo()
      {
      }
   }
}
