/*
 * Fills the overview page's controls on each load. It shows the plant identity, the application,
 * upgrader and database versions, whether the license enables soft logic, and a list of the
 * current site's physical network interfaces with their device counts. Page_Load calls SetLabels
 * and then SetImages. SetLabels reads settings, license permissions and the supervisor's current
 * site directly on every call, so nothing is kept between requests. Translated and configured text
 * goes through SanitizationHelper.Sanitize before it is joined with fixed strong, em and list-item
 * markup and written to TextUnsanitized.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// The page to manage the general overview
    /// </summary>
    public partial class Overview : WebPage
    {
        /// <summary>
        /// Returns a new info object on each read, holding only this page's own path.
        /// </summary>
        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                var navigationInfo = new WebPageNavigationInfo
                    {
                        Path = "/Data/Overview.aspx"
                    };

                return navigationInfo;
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <inheritdoc/>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both run on every request, postbacks included, so the captions always reflect the
            // current settings and site.
            SetLabels();
            SetImages();
        }

        protected override void SetImages()
        {
            televisLogo.ImageUrl = SupervisorStatusHelper.TelevisLogoWebImagePath;
        }

        protected override void SetLabels()
        {
            // Dati Impianto, soft , rete
            plantIdentification.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate((short)DictionaryConstants.PLANT_IDENTIFICATION_1));

            // Plant name and notes go to Label controls through Text, which does not encode, so they
            // are wrapped with SanitizationHelper here.
            this.plantName.Text = SanitizationHelper.Sanitize(GenericSettings.PlantName.Value);
            this.plantAddress.Text = SanitizationHelper.Sanitize(GenericSettings.PlantNotes.Value);

            #region Caption

            this.softVersion.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ABOUT));
            
            this.productVersion.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.SOFTWARE_VERSION_1));
            // Only the surrounding strong tags stay unsanitized, so the caption reads as the
            // translated text, a colon, then the version in bold.
            this.productVersion.TextUnsanitized += ": <strong>" + SanitizationHelper.Sanitize(VersionInfo.ApplicationVersion) + "</strong>";
            // Here DictionaryConstants entries are indexed by CultureCode instead of going through
            // Translate. The line reads as the version word, the upgrader word in parentheses,
            // then the upgrader version in bold.
            this.litUpgraderVersion.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.VERSION[CultureCode])
                + " (" + SanitizationHelper.Sanitize(DictionaryConstants.UPGRADER[CultureCode]) + "): <strong>" + SanitizationHelper.Sanitize(VersionInfo.UpgraderVersion) + "</strong>";
            this.litDbVersion.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.VERSION[CultureCode])
                + " (" + SanitizationHelper.Sanitize(DictionaryConstants.DATABASE[CultureCode]) + "): <strong>" + SanitizationHelper.Sanitize(VersionInfo.DatabaseVersion) + "</strong>";

            // Soft logic is evaluated against the license alone (LicenseWrapper.LicenseOnly), not
            // against the LicenseWrapper.Instance used for the device maximum below.
            var softLogic = Business.Permissions.LicensePermissions.Instance.GetPermission((int) Business.Permissions.Permissions.SoftLogic);
            var result = softLogic.EvaluateOn(Business.Permissions.LicenseWrapper.LicenseOnly);
            var swathLogic = softLogic.BestLevel;
            // YES appears only when the license-only result equals the permission's best level.
            // Any other result shows NO.
            var softLogicEnabled = result != swathLogic ? DictionaryConstants.NO[CultureCode] : DictionaryConstants.YES[CultureCode];
            
            this.litSoftLogic.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SOFT_LOGIC_ENABLES[CultureCode])
                + ": <strong>" + SanitizationHelper.Sanitize(softLogicEnabled) + "</strong>";

            // report rete
            connNetworks.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.CONNECTED_NETWORKS_1));
            // Stays empty when the site has no physical interfaces, and the final assignment then
            // shows the no-interfaces message instead of a list.
            string networksInformationText = String.Empty;

            // OfType keeps only PhysicalInterface instances, so interfaces of any other type are
            // neither listed nor counted.
            var interfaces = TheSupervisor.Instance.CurrentSite
                               .Interfaces.OfType<PhysicalInterface>();

            foreach (PhysicalInterface iface in interfaces)
            {
                // Each interface adds one list item. For example, an interface with 3 devices
                // yields the translated devices caption, 3, then the translated identifier caption
                // and the interface id in emphasis.
                networksInformationText += "<li class=\"netavailable\">"
                                           + string.Format("<p>{0} {1} ",
                                               SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.DEVICES)),
                                               iface.Devices.Count)
                                           + "<span>" + SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.INTERFACE_IDENTIFIER_1)) + ": "
                                           + string.Format("<em>{0}</em></span></p>", iface.Id)
                                           + "</li>";
            }

            // Counts PhysicalDevice objects across the whole site, separately from the
            // per-interface counts built above.
            numDevices.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.CONNECTED_CONTROLLERS_1)) + ": "
                                         + string.Format("<strong><em>{0}</em></strong>",
                                             TheSupervisor.Instance.CurrentSite.Devices.OfType<PhysicalDevice>().Count());

            // The maximum shown is the Level of the DevicesInNetwork permission setting for
            // LicenseWrapper.Instance.
            this.maxDevices.TextUnsanitized =
                SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.MAXIMUM_NUMBER_OF_INSTRUMENTS_1)) + ": "
                + string.Format("<strong><em>{0}</em></strong>",
                    Business.Permissions.PermissionSettingCollection.Instance
                        [(int) Business.Permissions.Permissions.DevicesInNetwork, Business.Permissions.LicenseWrapper.Instance]
                        .Level);

            // The built list is used as it is; the fallback message is used only when no interface
            // added an item.
            this.networksInformation.TextUnsanitized =
                string.IsNullOrEmpty(networksInformationText)
                ? SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.THERE_ARE_NO_NETWORK_INTERFACES_AVAILABLE_1))
                : networksInformationText;

            #endregion
        }

        // Set the title in the master page
        protected override void SetTitle()
        {
            // Levels are added in order, so the title shows Data first and Overview second.
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.OVERVIEW));
        }
    }
}
