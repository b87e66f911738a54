/*
 * Shows the outcome of an offline network discovery scan inside a popup. Each request fetches the
 * scan result from the settings-interfaces/network-discovery/scan-result backend route and hands
 * the site's networks to the grid control. It then switches on a fixed set of columns at each of
 * the grid's three levels. On the first request the grid's level 2 is checked. The return link
 * redirects to the offline networks page with its mode parameter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_DiscoverResult : WebPage
    {
        #region Page_Load

        protected override void OnInit(EventArgs e)
        {
            // The master page must contain a control with this ID; otherwise FindControl returns
            // null and this line throws before base.OnInit runs.
            Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            // With view state off, nothing set on the grid here is kept for the next request. That
            // is why the networks and columns are assigned again on every load, postbacks
            // included, and not only on the first one.
            EnableViewState = false;

            // load networks to show in table
            var dto1 = Get<Dto<NetworkDiscoveryScanResultDto>>("settings-interfaces", "network-discovery", "scan-result");
            // The outer Data is the response envelope and the inner Data is the scan result. A
            // null at either level, or a null Site on the next line, ends the request with an
            // exception.
            var networkDiscoveryScanResultDto = dto1.Data.Data;
            NetworksGrid1.Networks = networkDiscoveryScanResultDto.Site.Networks;
            NetworksGrid1.DisableDevicesInNoLink = false;
            NetworksGrid1.DisableDevicesInNoLink = false;

            // load grid columns
            SetGridColumns();

            // expand level2 if first time
            if (!IsPostBack)
            {
                // This runs only on the first request; on postbacks the value is left to the grid
                // control.
                NetworksGrid1.Level2Checked = true;
            }
        }

        /// <summary>
        /// Each level's ColumnsDictionary is keyed by the enum member's name, as produced by
        /// ToString(). The Icon column is enabled at all three levels.
        /// </summary>
        private void SetGridColumns()
        {
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2DeviceStateAfterOfflineScan.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3Color.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3DeviceStateAfterOfflineScan.ToString()].Visible = true;

            // Shows every level, with level 1 expanded and level 2 compressed.
            NetworksGrid1.ShowLevel = VisibleLevel.All;
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;
        }

        #endregion

        #region SetImages, SetLabels, SetTitle

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // The dictionary text is translated first and then passed through SanitizationHelper
            // before it is shown.
            LinkButtonReturn.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.OFFLINE_NETWORKS_POPUP_SCAN_RESULT_RETURN_TO_PHYSICAL));
        }

        protected override void SetTitle()
        {
        }

        #endregion

        #region Events

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        protected void LinkButtonReturn_Click(object sender, EventArgs e)
        {
            // The query string is the mode-toggle constant taken from Networks_Offline.
            // PopupGenericFrame receives it together with ClientScript and this page's type.
            string redirectToUrl = "/Settings/Networks_Offline.aspx?" + Networks_Offline.URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE;
            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, this.GetType(), redirectToUrl);
        }

        #endregion
    }
}
