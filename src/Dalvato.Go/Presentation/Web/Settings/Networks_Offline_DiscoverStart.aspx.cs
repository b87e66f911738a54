/*
 * Starts an offline network discovery scan in two requests. The first load GETs
 * network-discovery/offline, shows the returned message as in progress, and writes startUpData
 * with a null popupToRedirectAfterLoad. A postback POSTs an empty body to the scan-start route and
 * writes startUpData pointing at the progress page. A missing or error response on either path is
 * turned into an exception, and its message is shown in GeneralMessage1.
 */
using System;
using System.Web.Script.Serialization;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{

    public partial class Networks_Offline_DiscoverStart : WebPage
    {
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        protected override void OnInit(EventArgs e)
        {
            Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            EnableViewState = false;
           
            try
            {
                if (!IsPostBack)
                {
                    var dto = Get<Dto<string>>("settings-interfaces", "network-discovery", "offline");
                    if (dto.Data == null || dto.Data.IsError)
                    {
                        // The ?. operator lets a null Data reach the fixed fallback text instead
                        // of failing while the exception is built.
                        throw new Exception(dto.Data?.Message ?? "Error in initial Page_Load");
                    }

                    GeneralMessage1.Text = dto.Data.Message;
                    GeneralMessage1.Type = GeneralMessageType.InProgress;
                    setJsStartupData(null);
                }
                else // it is a ASYNC postback method
                {
                    var dto = Post<string, string>("", "settings-interfaces", "network-discovery", "offline", "scan-start");
                    if (dto.Data == null || dto.Data.IsError)
                    {
                        throw new Exception(dto.Data?.Message ?? "Error in Page_Load after postback");
                    }

                    setJsStartupData("/Settings/Networks_Offline_DiscoverProgress.aspx");
                }
            }
            catch (Exception ex)
            {
                // Only the text is replaced here; on the postback path GeneralMessage1.Type is not
                // set by this page.
                GeneralMessage1.Text = ex.Message;
            }
        }

        private void setJsStartupData(string popupToRedirectAfterLoad)
        {
            // The anonymous member's name becomes the JSON key. This gives
            // {"popupToRedirectAfterLoad":null} on the first load and the progress page URL after
            // the postback.
            var dataToSend = new
            {
                popupToRedirectAfterLoad
            };

            var serialited = JsSerializer.Serialize(dataToSend);
            // {0} is replaced by the JSON, so the page gets a global startUpData variable.
            string cad = @"<script> var startUpData = {0};</script>";
            LiteralJsStartupData.Text = string.Format(cad, serialited);
        }

        #region SetImages, SetLabels, SetTitle

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }

        #endregion

        #region Events

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
