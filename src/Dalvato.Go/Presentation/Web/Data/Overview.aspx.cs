/*
 * Shows the plant overview page. On load it fetches one data/overview DTO and fills literals and
 * labels with the plant name and notes, version lines, soft-logic state, one list item per
 * physical interface, and device counts. SetLabels reads the stored DTO, so it must run after the
 * fetch in Page_Load. All text is built as HTML strings, with captions looked up by numeric id or
 * by dictionary constant.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Presentation.Web.Constants;

using Dalvato.Go.Constants;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Presentation.Common;

using NLog;

using DictionaryConstants = Dalvato.Go.Constants.DictionaryConstants;

using Dalvato.Go.Backend.Shared;

#endregion
using Dalvato.Go.Backend.Shared.Enums;


namespace Dalvato.Go.Presentation.Web.Data
{
    public class Overview : WebPage
    {
        #region Members

        /// <summary>
        /// Must hold a DTO with Result and GenericSettings before SetLabels runs, because SetLabels
        /// reads them directly.
        /// </summary>
        private Dto<DataOverviewDto> _dto;

        protected Literal litLinkFilter;
        protected Image televisLogo;
        protected Literal plantIdentification;
        protected Literal litUpgraderVersion;
        protected Literal litDbVersion;
        protected Literal litSoftLogic;
        protected Label plantName;
        protected Label plantAddress;
        protected Literal softVersion;
        protected Literal productVersion;
        protected Label demoMode;
        protected Literal connNetworks;
        protected Literal networksInformation;
        protected Literal numDevices;
        protected Literal maxDevices;
        protected UC.PageTitle PageTitle1;

        #endregion

        #region Page events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the Data part of the response is kept; the fetch has to come before SetLabels,
            // which reads _dto.
            _dto = Get<Dto<DataOverviewDto>>("data", "overview").Data;
            SetLabels();
            SetImages();
        }
        public override string RouteId => "overview";
        protected override WebPageNavigationInfo GetNavigationInfo => new WebPageNavigationInfo() { Path = "/Data/Overview.aspx" };

        #endregion

        #region Privates & Virtuals

        protected override void SetImages()
        {
            televisLogo.ImageUrl = SupervisorStatusHelper.TelevisLogoWebImagePath;
        }

        protected override void SetLabels()
        {
            plantIdentification.Text = Translate(141);
            // Plant name and notes come from the stored generic settings and are sanitized before
            // going into label text.
            plantName.Text = SanitizationHelper.Sanitize(_dto.GenericSettings.PlantName);
            plantAddress.Text = SanitizationHelper.Sanitize(_dto.GenericSettings.PlantNotes);
            softVersion.Text = Translate(DictionaryConstants.ABOUT);
            // Each version line is a caption, a colon, then the value in strong tags; the upgrader
            // and database lines add a parenthesised qualifier after the caption.
            productVersion.Text = string.Format("{0}: <strong>{1}</strong>", Translate(1018), _dto.Result.VersionInfo.ApplicationVersionFull);
            litUpgraderVersion.Text = string.Format("{0} ({1}): <strong>{2}</strong>", DictionaryConstants.VERSION[CultureCode], DictionaryConstants.UPGRADER[CultureCode], _dto.Result.VersionInfo.UpgraderVersion);
            litDbVersion.Text = string.Format("{0} ({1}): <strong>{2}</strong>", DictionaryConstants.VERSION[CultureCode], DictionaryConstants.DATABASE[CultureCode], _dto.Result.VersionInfo.DatabaseVersion);
            // Shows the translated yes or no depending on SoftLogicEnabled.
            litSoftLogic.Text = string.Format("{0}: <strong>{1}</strong>", DictionaryConstants.SOFT_LOGIC_ENABLES[CultureCode], _dto.Result.SoftLogicEnabled ? DictionaryConstants.YES[CultureCode] : DictionaryConstants.NO[CultureCode]);
           
            connNetworks.Text = Translate(254);
            // Cleared first because the loop below appends to it.
            networksInformation.Text = string.Empty;

            // Example: two interfaces with 3 and 5 devices append two list items, each showing its
            // device count and interface Id.
            foreach (var physicalInterface in _dto.Result.PhysicalInterfaces)
            {
                networksInformation.Text += string.Format("<li class=\"netavailable\"><p>{0} {1} <span>{2} <em>{3}</em></span></p></li>", Translate(DictionaryConstants.DEVICES), physicalInterface.Devices.Count, Translate(1317) + ":", physicalInterface.Id);
            }

            numDevices.Text = string.Format("{0}: <strong><em>{1}</em></strong>", Translate(276), _dto.Result.PhysicalDevicesCount);
            maxDevices.Text = string.Format("{0}: <strong><em>{1}</em></strong>", Translate(1015), _dto.Result.MaximumLicensedIntrumentsCount);

            // True only when the loop appended nothing, i.e. there are no physical interfaces; a
            // single translated message then replaces the empty list.
            if (string.IsNullOrEmpty(networksInformation.Text))
            {
                networksInformation.Text = Translate(1108);
            }
        }

        /// <summary>
        /// Adds two title levels, Data then Overview, in that order.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(Translate(DictionaryConstants.OVERVIEW));
        }

        #endregion
    }
}
