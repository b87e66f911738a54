/*
 * Renders a status bar page that shows the supervisor's site, data-acquisition, alarm, warning,
 * user and offline-network state, fetched from the backend overview endpoint. Page_Load first acts
 * on one-shot query links (save the current page as landing page, jump to the landing page, start
 * or stop acquisition), then SetLabels and SetImages fill the controls from the same overview
 * data. Each action link carries a random number that must equal a value kept in the session, and
 * SetLabels issues fresh numbers on every rendering. A timer script posts back at a configured
 * interval.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Settings;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using RestSharp;
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web {
    public partial class Systatusbar : WebPage {
        /// <summary>
        /// Overview response stored by Page_Load and read by SetLabels and SetImages, which both
        /// return early when it is null or the supervisor is not ready.
        /// </summary>
        private Dto<SysStatusOverviewDto> _dto;

        private static readonly RandomNumberGenerator RandomGenerator = RandomNumberGenerator.Create();

        /// <summary>
        /// Deserialized from the session value on every access, so callers within one request each
        /// get a separate instance.
        /// </summary>
        public WebPageNavigationInfo CurrentNavigationInfo => WebPageNavigationInfo.Deserialize(SessionCurrentNavigationInfo);

        protected override bool DoesRefreshSession => false;

        private bool _justSet;

        private User _webUser;

        /// <summary>
        /// Kept in the session. A redirect or start/stop link works only while its random number
        /// is still the latest one issued to that session, because each rendering of the bar
        /// replaces it.
        /// </summary>
        private static uint ExpectedForRedirect {
            get { return ReadToken("ExpectedForRedirect"); }
            set { HttpContext.Current.Session["ExpectedForRedirect"] = value; }
        }

        /// <summary>
        /// Session token for the "set as landing page" link. It works like ExpectedForRedirect but
        /// is issued only while that link is shown.
        /// </summary>
        private static uint ExpectedForUpdate {
            get { return ReadToken("ExpectedForUpdate"); }
            set { HttpContext.Current.Session["ExpectedForUpdate"] = value; }
        }

        /// <summary>
        /// When the session holds no uint under the key, a new random number is returned instead. A
        /// request's random value then matches only by chance.
        /// </summary>
        private static uint ReadToken(string key) {
            object value = HttpContext.Current.Session[key];
            return value is uint ? (uint)value : GetRandomNumber();
        }

        protected bool HasNavigationInfo => CurrentNavigationInfo != null;

        /// <summary>
        /// True only when the user's stored landing-page XML equals, ordinal and case-sensitive,
        /// the current navigation info serialized again. It is false with no user or no navigation
        /// info.
        /// </summary>
        protected bool IsLandingPage {
            get {
                if (SessionHelper.User != null && CurrentNavigationInfo != null) {
                    return string.CompareOrdinal(SessionHelper.User?.LandingPageXml, WebPageNavigationInfo.Serialize(CurrentNavigationInfo)) == 0;
                }

                return false;
            }
        }

        /// <summary>
        /// Four random bytes are converted to a uint, so any value from 0 to 4294967295 can come
        /// out.
        /// </summary>
        private static uint GetRandomNumber() {
            var bytes = new byte[4];
            RandomGenerator.GetBytes(bytes);

            var result = BitConverter.ToUInt32(bytes, 0);

            return result;
        }

        protected void Page_Load(object sender, EventArgs e) {
            var response = GetWithoutChecks<Dto<SysStatusOverviewDto>>("sysstatus", "overview");

            switch (response.StatusCode) {
                // RestSharp reports status 0 when no HTTP response arrived. Both that case and 401
                // sign the user out and point the operational frame at the login page.
                case 0:
                case HttpStatusCode.Unauthorized:
                    SessionHelper.SignOut();

                    var loginPath = "/Login.aspx";
                    var encodedPath = System.Web.Legacy.HttpUtility.ToUrlEncodedPath(loginPath);

                    ClientScript.RegisterClientScriptBlock(typeof(string), "RedirectToLogin", WebHelper.SetOperationalFrame(encodedPath));

                    return;
            }

            _dto = response.Data;

            // Returning here skips the actions, labels, images and timer registration, so the bar
            // is not refreshed by its own timer in this state.
            if (_dto == null || _dto.SupervisorNotReady) {
                return;
            }

            var randomString = Request["random"];
            // A request without a random parameter is compared as 1.
            var randomNumber = string.IsNullOrEmpty(randomString) ? 1 : Convert.ToUInt32(randomString);

            var landingPageNavigationInfo = SessionHelper.User != null ? WebPageNavigationInfo.Deserialize(SessionHelper.User.LandingPageXml) : null;

            var updateParameter = Request["update"];

            // The token is replaced before the save is posted, so reloading the same update link a
            // second time fails the comparison.
            if (!IsLandingPage && !string.IsNullOrEmpty(updateParameter) && ExpectedForUpdate == randomNumber) {
                lock (RandomGenerator) {
                    ExpectedForUpdate = GetRandomNumber();

                    if (SessionHelper.User != null) {
                        var userLandingPageDto = new UserLandingPageDto {
                            LandingPageXml = WebPageNavigationInfo.Serialize(CurrentNavigationInfo),
                            UserId = SessionHelper.User.Id
                        };

                        var updateUserLandingPageResponse = Post<UserLandingPageDto, UserLandingPageDto>(userLandingPageDto, "sysstatus", "user-landing-page");

                        var updatedUserLandingPageDto = updateUserLandingPageResponse.Data;

                        // The session user now holds the new landing page. Later in this request
                        // IsLandingPage turns true, which hides the landing link and shows the
                        // home-sweet-home image.
                        SessionHelper.User.LandingPageXml = updatedUserLandingPageDto.Data.LandingPageXml;

                        _justSet = true;
                    }
                }
            }

            var redirect = Request["redirect"];
            // The landing page is read into landingPageNavigationInfo before the update branch
            // runs, so a jump in the same request uses the previous value.
            if (!string.IsNullOrEmpty(redirect) && redirect == "index" && landingPageNavigationInfo != null && ExpectedForRedirect == randomNumber) {
                lock (RandomGenerator) {
                    // The home link and the start/stop link share this token. Once one is used,
                    // the other link from the same rendering no longer matches.
                    ExpectedForRedirect = GetRandomNumber();

                    var path = landingPageNavigationInfo.GetUrl();

                    ClientScript.RegisterClientScriptBlock(typeof(string), "RefreshOperational", WebHelper.SetOperationalFrame(path));
                }
            }

            if (!string.IsNullOrEmpty(Request["startstop"]) && ExpectedForRedirect == randomNumber) {
                lock (RandomGenerator) {
                    ExpectedForRedirect = GetRandomNumber();

                    var actualSupervisorStatusDto = _dto.SupervisorStatus;
                    var actualGenericSettingsDto = _dto.GenericSettings;

                    var needsToWaitAWhile = false;

                    // While acquisition runs, a stop either opens the StartStop popup in the
                    // operational frame or, without the popup setting, is posted at once. Any
                    // other status posts a start command directly.
                    if (actualSupervisorStatusDto.DataAcquisitionStatus == (uint)DataAcquisitionStatus.Running) {
                        if (actualGenericSettingsDto.ShowStartStopPopup) {
                            ClientScript.RegisterClientScriptBlock(typeof(string), "StartStop", WebHelper.SetOperationalFrame("/Tools/StartStop.aspx"));
                        } else {
                            var dto = new ToolsStartStopCommandDto {
                                IsStartCommand = false
                            };

                            var result = Post<ToolsStartStopCommandDto, BaseDto>(dto, "tools", "start-stop", "data-acquisition");

                            var _ = result.Data;
                            needsToWaitAWhile = true;
                        }
                    } else {
                        var dto = new ToolsStartStopCommandDto {
                            IsStartCommand = true
                        };

                        var result = Post<ToolsStartStopCommandDto, BaseDto>(dto, "tools", "start-stop", "data-acquisition");

                        var _ = result.Data;
                        needsToWaitAWhile = true;
                    }

                    // The refresh is needed only after a command was posted directly. The popup
                    // path handles its own display.
                    if (needsToWaitAWhile) {
                        ClientScript.RegisterClientScriptBlock(typeof(string), "RefreshOperational", WebHelper.RefreshOperationalFrame());
                    }
                }
            }

            // The stylesheet link is added to the header in code on each load.
            HtmlLink styleSheetLink = new HtmlLink();
            styleSheetLink.Attributes.Add(@"rel", "stylesheet");
            styleSheetLink.Attributes.Add(@"type", "text/css");
            styleSheetLink.Href = "/media/css/style.css";
            Page.Header.Controls.Add(styleSheetLink);

            _webUser = SessionHelper.User;

            SetLabels();
            SetImages();

            // With a reboot parameter the bar is hidden and no refresh timer is registered.
            // Without generic settings no timer is registered either.
            if (Request["reboot"] != null) {
                var syStatusbar = (HtmlControl)FindControl("syStatusbar");
                syStatusbar.Attributes["style"] = "display:none";
            } else if (_dto.GenericSettings != null) {
                SetTimer(_dto.GenericSettings.WebRealTimeTableRefreshTotalMilliseconds);
            }

            // The "set as landing page" element is shown only when there is a current page that is
            // not already the landing page.
            syStatusbarProfileLanding.Visible = HasNavigationInfo && !IsLandingPage;
        }

        /// <summary>
        /// Image paths come from SupervisorStatusHelper for site, acquisition, alarm and warning.
        /// The profile icons use fixed paths.
        /// </summary>
        protected override void SetImages() {
            if (_dto == null || _dto.SupervisorNotReady || _dto.SupervisorStatus == null) {
                return;
            }

            var supervisorStatusDto = _dto.SupervisorStatus;

            statusbarSiteName.ImageURL = SupervisorStatusHelper.ComputerNameWebImagePath(supervisorStatusDto.RestartNeeded);

            statusbarDataAcquisitionStatus.ImageURL = SupervisorStatusHelper.DataAcquisitionStatusWebImagePath((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus);

            statusbarAlarmStatus.ImageURL = SupervisorStatusHelper.AlarmStatusWebImagePath((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus, (AlarmsStatus)supervisorStatusDto.AlarmStatus);

            statusbarWarningMessage.ImageURL = SupervisorStatusHelper.WarningMessageImagePath(_dto.Data.IsDummyPersistence);

            syStatusbarProfileUser.ImageURL = "/media/img/Statusbar/" + "User.gif";

            // Same condition as the landing link's visibility. Otherwise a small empty image fills
            // the spot.
            if (HasNavigationInfo && !IsLandingPage) {
                syStatusbarProfileLanding.ImageURL = "/media/img/Statusbar/" + "SetHome.png";
            } else {
                syStatusbarProfileLanding.ImageURL = "/media/img/Others/EmptySmall.gif";
            }

            syStatusbarProfileHome.ImageURL = IsLandingPage ? "/media/img/Statusbar/" + "HomeSweetHome.png" : "/media/img/Statusbar/" + "Home.png";

            syStatusbarProfileLogout.ImageURL = "/media/img/Statusbar/" + "Logout.gif";

            statusbarOfflineNetworkInfo.ImageURL = "/media/img/Statusbar/" + "OfflineNetwork.png";
        }

        protected override void SetLabels() {
            if (_dto == null || _dto.SupervisorNotReady || _dto.SupervisorStatus == null) {
                return;
            }

            var supervisorStatusDto = _dto.SupervisorStatus;

            statusbarSiteName.TxtLabel = Translate(DictionaryConstants.SITE);
            statusbarSiteName.TxtDesc = _dto.GenericSettings.PlantName;

            var dataAcquisitionStatus = Translate(958);

            // The planned restart time is appended only while acquisition is not running. For
            // example, a restart at 14:05 adds " [<start text> 14:05]".
            if (supervisorStatusDto.DataAcquisitionStatus != (uint)DataAcquisitionStatus.Running) {
                var startTime = supervisorStatusDto.RestartAcquisitionTime;

                if (startTime != null) {
                    dataAcquisitionStatus += $" [{Translate(DictionaryConstants.START_RUN)} {startTime.Value:HH:mm}]";
                }
            }

            statusbarDataAcquisitionStatus.TxtLabel = dataAcquisitionStatus;

            statusbarDataAcquisitionStatus.TxtDesc = Translate(SupervisorStatusHelper.DataAcquisitionStatusDictionaryConstant((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus));

            // += appends the status class to whatever class the control already has.
            statusbarDataAcquisitionStatus.DivCssClass += SupervisorStatusHelper.DataAcquistionStatusCssClass((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus);

            statusbarAlarmStatus.TxtLabel = Translate(736);

            statusbarAlarmStatus.TxtDesc = Translate(SupervisorStatusHelper.AlarmStatusDictionaryConstant((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus, (AlarmsStatus)supervisorStatusDto.AlarmStatus));

            statusbarAlarmStatus.DivCssClass += SupervisorStatusHelper.AlarmStatusCssClass((DataAcquisitionStatus)supervisorStatusDto.DataAcquisitionStatus, (AlarmsStatus)supervisorStatusDto.AlarmStatus);

            statusbarWarningMessage.TxtLabel = Translate(DictionaryConstants.WARNING);

            statusbarWarningMessage.TxtDesc = Translate(SupervisorStatusHelper.WarningMessage(_dto.Data.IsDummyPersistence, supervisorStatusDto.NetworkDetectionNeeded));

            statusbarWarningMessage.DivCssClass += SupervisorStatusHelper.WarningMessageCssClass(_dto.Data.IsDummyPersistence, supervisorStatusDto.NetworkDetectionNeeded);

            syStatusbarProfileUser.TxtLabel = $"{Translate(DictionaryConstants.USER)} ({Translate(DictionaryConstants.GROUP)})";
            syStatusbarProfileUser.TxtDesc = _webUser != null
                ? $"{_webUser.Name} ({_webUser.UserGroupName})"
                : Translate(DictionaryConstants.UNKNOWN);

            // One random number serves both the home link and the start/stop link, since Page_Load
            // checks both against ExpectedForRedirect.
            lock (RandomGenerator) {
                var randomNumber = GetRandomNumber();
                ExpectedForRedirect = randomNumber;
                syStatusbarProfileHome.LinkUrl = "Systatusbar.aspx?redirect=" + "index" + "&random=" + randomNumber;

                // Users allowed to start or stop get a clickable link. Others get no link and a
                // sanitized tooltip explaining why.
                if (_dto.UserStatus.UserCanStartStopAcquisition) {
                    statusbarDataAcquisitionStatus.LinkUrl = "Systatusbar.aspx?startstop=1&random=" + randomNumber;
                    statusbarDataAcquisitionStatus.TxtDescTooltip = "";
                } else {
                    statusbarDataAcquisitionStatus.LinkUrl = "";
                    statusbarDataAcquisitionStatus.TxtDescTooltip = _dto.UserStatus.UserCanStartStopAcquisitionNegativeMessage.Sanitize();
                }
            }

            syStatusbarProfileLogout.LinkUrl = string.Format("{0}?{1}={2}", "/Index.aspx", "action", "logout");
            syStatusbarProfileHome.TxtDesc = Translate(201, 0);
            syStatusbarProfileLogout.TxtDesc = Translate(4);

            // A new update token is issued only when the landing link is shown, so the stored
            // token otherwise stays as it was.
            if (HasNavigationInfo && !IsLandingPage) {
                lock (RandomGenerator) {
                    var randomNumber = GetRandomNumber();
                    ExpectedForUpdate = randomNumber;
                    syStatusbarProfileLanding.LinkUrl = "Systatusbar.aspx?update=true&random=" + randomNumber;
                }
            }

            if (SessionHelper.IsInOfflineNetworkMode) {
                statusbarOfflineNetworkInfo.Visible = true;
                statusbarOfflineNetworkInfo.TxtLabel = Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);

                var offlineSite = _dto.OfflineNetwork;

                if (offlineSite != null) {
                    // Shows the name of the listed offline site whose Id equals OfflineNetworkId,
                    // "--" when none matches, and "---" when no offline data came back.
                    statusbarOfflineNetworkInfo.TxtDesc = offlineSite.OfflineSites.FirstOrDefault(x => x.Id == offlineSite.OfflineNetworkId)?.Name ?? "--";
                } else {
                    statusbarOfflineNetworkInfo.TxtDesc = "---";
                }
            } else {
                statusbarOfflineNetworkInfo.Visible = false;
            }
        }

        /// <summary>
        /// Left empty, so the status bar sets no page title.
        /// </summary>
        protected override void SetTitle() {
        }

        /// <summary>
        /// Left empty, so loading the bar does not change the session's navigation info, which
        /// IsLandingPage and the landing link depend on.
        /// </summary>
        protected override void UpdateNavigationInfo() {
        }

        /// <summary>
        /// Registers the script that WebHelper builds for the given interval under one fixed key,
        /// so each rendering registers that script once.
        /// </summary>
        private void SetTimer(int milliseconds) {
            var script = WebHelper.PostBackWithTimer(milliseconds);

            RegisterStartupScript("SystatusbarTimer", script);
        }
    }
}
