using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Ajax handler for archive requests.
    /// </summary>
    public partial class Archive_Ajax : WebPage
    {
        protected override int BusinessFunctionId
        {
            get
            {
                return 10;
            }//get
        }//BusinessFunction

        protected void Page_Load(object sender, EventArgs e)
        {
            // If the supervisor is paused we should prevent the page to be displayed. We do
            // this by releasing the BF and then throwing an exception which is caught by
            // WebHelper and the user is redirected to the Message page.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ReleaseBusinessFunction();
                WebHelper.RedirectToMessagePage(new Exception(Translate((short)431)));
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string exec = Request.Form["exec"];
            switch (exec)
            {
                case "update":
                    string stData = Request.Form["day"];
                    try
                    {
                        string retMessage = serializer.DeserializeObject(stData).ToString();
                        Response.Write("{'state':'ack', 'message':'" + HttpUtility.JavaScriptStringEncode(retMessage) + "'}");
                    }
                    catch (Exception ex)
                    {
                        Response.Write("{'error':'true', 'message':'" + HttpUtility.JavaScriptStringEncode(ex.Message) + "'}");
                    }
                    Response.End();
                    break;
            }
        }

        protected override void SetLabels()
        {

        }

        protected override void SetImages()
        { }

        protected override void SetTitle()
        {

        }

    }
}
