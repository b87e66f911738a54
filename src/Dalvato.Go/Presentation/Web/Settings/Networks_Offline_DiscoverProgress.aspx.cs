/*
 * Polls the network discovery scan. Each load reads scan progress from the REST service, and while
 * a scan is running the page shows a progress report and adds a meta refresh so the browser
 * reloads it every ten seconds. Once no scan is in progress, it shows a completion message and
 * publishes startUpData naming the discovery result page. No refresh is added in that case, so
 * polling stops.
 */
using System;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;

namespace Dalvato.Go.Presentation.Web.Settings
{
  public partial class Networks_Offline_DiscoverProgress : WebPage
  {
    internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
    protected override void OnInit(System.EventArgs e)
    {
      // Hides the master page's MenuGeneralArea before base initialization runs.
      var masterGeneralArea = Master.FindControl("MenuGeneralArea");
      masterGeneralArea.Visible = false;
      base.OnInit(e);
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
      SetLabels();

      // View state is off because every refresh rebuilds the page from the REST data.
      this.EnableViewState = false;
      var scanProgressDto = Get<Dto<NetworkDiscoveryScanProgressDto>>("settings-interfaces", "network-discovery", "scan-progress").Data;
      bool acquisitionRunning = SupervisorStatusHelper.IsAcquisitionRunning(scanProgressDto);

      if (!scanProgressDto.Data.IsNetworkScanInProgress)
      { //scan terminata
        GeneralMessage1.Text = this.Translate((short)DictionaryIdEnum.SCAN_COMPLETATA);
        GeneralMessage2.Text = "";
        literalReport.Text = "";
        literalReport.Visible = false;
        // The result page is passed as the popup target, and the page target stays null.
        setJsStartupData(null, "/Settings/Networks_Offline_DiscoverResult.aspx");
      }
      else
      { //scan in corso
        addPageRefresh();

        // The extra progress message is shown only while an acquisition is also running.
        if (SupervisorStatusHelper.IsAcquisitionRunning(scanProgressDto))
        {
          GeneralMessage2.Text = scanProgressDto.Data.ScanProgressAdditionalMessage;
          GeneralMessage2.Type = GeneralMessageType.Info;
          GeneralMessage2.Visible = true;
        }
        else
        {
          GeneralMessage2.Visible = false;
        }

        GeneralMessage1.Text = DictionaryConstants.DISCOVERING_INTERFACES[this.CultureInfo];
        GeneralMessage1.Type = GeneralMessageType.InProgress;
        literalReport.Text = DiscoveryFeedbackHelper.GetProgress(scanProgressDto.Data, this.CultureInfo, 2);
        literalReport.Visible = true;
        setJsStartupData(null, null);
      }
    }

    private void addPageRefresh()
    {
      HtmlMeta meta = new HtmlMeta();
      meta.HttpEquiv = "refresh";
      meta.Content = "10";
      Page.Header.Controls.Add(meta);
    }

    /// <summary>
    /// Writes a script literal that defines startUpData. For example, (null, "/x.aspx") gives
    /// {"popupToRedirectAfterLoad":"/x.aspx","pageToRedirectAfterLoad":null}.
    /// </summary>
    private void setJsStartupData(string pageToRedirectAfterLoad, string popupToRedirectAfterLoad)
    {
      var strPopupToRedirectAfterLoad = popupToRedirectAfterLoad;
      var strPageToRedirectAfterLoad = pageToRedirectAfterLoad;

      var objectToSerialize = new
      {
        popupToRedirectAfterLoad = strPopupToRedirectAfterLoad,
        pageToRedirectAfterLoad = strPageToRedirectAfterLoad,
      };

      var str = JsSerializer.Serialize(objectToSerialize);

      var strJs = "<script> var startUpData = {0};</script>";
      this.LiteralJsStartupData.Text = string.Format(strJs, str);
    }


    protected override void SetImages()
    {
      
    }

    protected override void SetLabels()
    {
      LabelWaitMessage.Text = SanitizationHelper.Sanitize(Translate((short)1177));
      LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));
    }

    protected override void SetTitle()
    {
     
    }

    protected void ilbClose_Click(object sender, System.EventArgs e)
    {
      
    }
  }
}
