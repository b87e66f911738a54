/*
 * Builds a read-only summary page showing the profile, software versions, operating mode and
 * configured networks. Page_Init highlights the menu entry. On the first request only, Page_Load
 * clears the stored filters when asked and redirects users who cannot read the exclusive license.
 * It then fills the literals through LoadGeneralProfileInformation, which passes the network list
 * to BuildNetListInformation and gets device totals back through out parameters. The title is set
 * on every request, postbacks included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Dalvato.Go.Frontend.Shared.Data;
using Dalvato.Go.Presentation.Web.Data.Common;
using Dalvato.Go.Backend.Shared.DataModel;

namespace Dalvato.Go.Presentation.Web.Data
{
    public partial class Overview : BasePage
    {
        /// <summary>
        /// Init runs before Load, so the menu highlight is set whichever path the request then
        /// takes; the cast expects the master page to hold a control with id ucMenu of that type.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            ((UC_MenuGeneral)Master.FindControl("ucMenu")).ActiveMenuItem(BasePage.IdMenuVoice.Data_Overview);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any non-empty reload value, e.g. ?reload=1, drops the two filter keys this page
                // keeps in session.
                if (!string.IsNullOrEmpty(Request.QueryString["reload"]))
                {
                    Session.Remove("GO_Overview_FilterNetIx");
                    Session.Remove("GO_Overview_FilterDeviceAddress");
                }


                if (!Auth.UserGrants.Scope_ExclusiveLicense_CanRead())
                {
                    // The return stops the profile data from being loaded when the redirect is
                    // taken.
                    Response.Redirect("Activation/ExcLicense.aspx");
                    return;
                }

                LoadGeneralProfileInformation();
            }

            // Placed outside the IsPostBack block so the title is applied again on postbacks.
            PageTitle1.SetTitle(
                GetLocalResourceObject("pageTitle").ToString());
        }


        #region Private Members

        private void LoadGeneralProfileInformation()
        {
            plantIdentification.Text = GetLocalResourceObject("cnlProfileIdentification").ToString();
            plantName.Text = Dalvato.Go.Frontend.Shared.AppLibro.Instance.UserProfile.ProfileName;
            plantAddress.CssClass = "NoPadding";
            plantAddress.Text = Dalvato.Go.Frontend.Shared.AppLibro.Instance.UserProfile.ProfileAddress;
            softVersion.Text = GetLocalResourceObject("cnlGOSoftwareVersion").ToString();
            productVersion.Text = System.Configuration.ConfigurationManager.AppSettings["GO_VERSION"];

            demoMode.Text = Dalvato.Go.Frontend.Shared.AppLibro.Instance.OperatingModality
                == Dalvato.Go.Frontend.Shared.AppLibro.SystemOperatingModality.Demo
                ? "<span class='TextGreen'>" + GetLocalResourceObject("cnlDemoMode").ToString() + "</span>"
                : "<span class='TextRed'>" + GetLocalResourceObject("cnlRealMode").ToString() + "</span>";

            // Falls back to the undefined label when the session value is missing, is not a
            // string, or is empty.
            litUpgraderVersion.Text = string.IsNullOrEmpty(Session["GO_UPGRADER_VERSION"] as string)
                ? GetLocalResourceObject("cnlPageUndefined").ToString()
                : Session["GO_UPGRADER_VERSION"].ToString();

            // The as cast yields null when the key is absent or not a string, which leaves the
            // literal empty.
            litDbVersion.Text = Session["DbVersion"] as string;

            litSoftLogic.Text = Dalvato.Go.Frontend.Shared.AppLibro.Instance.RealTimeDeviceConnectionEnabled
                ? "<span class='TextGreen'>" + GetLocalResourceObject("cnlSoftLogic").ToString() + "</span>"
                : "<span class='TextRed'>" + GetLocalResourceObject("cnlUndefined").ToString() + "</span>";

            // Recupero informazioni sulle reti
            List<UiCentralDevice> allNets = Dalvato.Go.Frontend.Shared.UiCentralDeviceManager.Instance.GetAll(false);
            int numDev = 0;
            int maxDev = 0;

            // The out parameters overwrite numDev and maxDev, so their zero starting values are
            // never read.
            networksInformation.Text = BuildNetListInformation(allNets, out numDev, out maxDev);
            numDevices.Text = numDev.ToString();
            maxDevices.Text = maxDev.ToString();
        }

        /// <summary>
        /// Returns the inner HTML of a list, with one item per central device. As a side effect it
        /// sets connNetworks to the ok or missing text. The out totals start at zero, so the
        /// empty-list branch returns them as zero.
        /// </summary>
        private string BuildNetListInformation(List<UiCentralDevice> allCentralDevices, out int numberOfDevices, out int maxNumberOfDevices)
        {
            numberOfDevices = 0;
            maxNumberOfDevices = 0;

            // Gestisco la presenza dei dispositivi critici
            if (allCentralDevices.Count == 0)
            {
                connNetworks.Text = "<span class='TextRed'>" + GetLocalResourceObject("cnlNetsNotPresents").ToString() + "</span>";

                return "<li><span class='TextRed'>" + GetLocalResourceObject("cnlNoCriticalDevice").ToString() + "</span></li>";
            }
            else
            {
                connNetworks.Text = "<span class='TextGreen'>" + GetLocalResourceObject("cnlNetsAreOk").ToString() + "</span>";
            }

            string networksInformation = string.Empty;
            foreach (var centralDev in allCentralDevices)
            {
                // The network name shown is the config file name without folder or extension, e.g.
                // "C:\cfg\north.xml" gives "north".
                var netName = System.IO.Path.GetFileNameWithoutExtension(centralDev.ConfigFileName);

                var totalDevicesForCentralSystem = Dalvato.Go.Frontend.Shared.UiPeripheralDeviceManager.Instance
                    .GetAllByCentralDevice(centralDev, false).Count();

                var criticalDevicesForCentralSystem = Dalvato.Go.Frontend.Shared.UiPeripheralDeviceManager.Instance
                    .GetAllCriticalDevicesByCentralDevice(centralDev, false).Count();

                string devicesInfo = string.Format("<span class='TextGrey'>{0}: {1}/{2}</span>",
                                                        GetLocalResourceObject("cnlNetDevicesActive").ToString(),
                                                        totalDevicesForCentralSystem,
                                                        criticalDevicesForCentralSystem);

                // A network adds to the totals only if it has at least one device and at least one
                // critical device; e.g. counts 5 and 0 still appear in the list but add nothing.
                if ((totalDevicesForCentralSystem > 0) && (criticalDevicesForCentralSystem > 0))
                {
                    numberOfDevices += totalDevicesForCentralSystem;
                    maxNumberOfDevices += criticalDevicesForCentralSystem;
                }

                // Items are appended in the order the manager returned the central devices.
                networksInformation += string.Format("<li><h4>{0}</h4><p>{1}</p></li>", netName, devicesInfo);
            }

            return networksInformation;
        }

        #endregion
    }
}
