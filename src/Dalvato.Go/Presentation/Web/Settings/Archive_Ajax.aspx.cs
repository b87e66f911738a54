/*
 * Answers an inline request made by POSTing exec=update. It deserializes the posted "day" field
 * with JavaScriptSerializer and writes its text back in a single-quoted object marked 'ack'. Any
 * exception is written back instead as an 'error' object carrying the exception message.
 * Response.End stops the page there, and every other request renders the page with empty labels,
 * images and title.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Archive_Ajax : WebPage
    {
        public override string RouteId
        {
            get
            {
                return "legacy-page";
            }
        }

        protected override int BusinessFunctionId
        {
            get
            {
                return 10;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            if (Request.Form["exec"] == "update")
            {
                string day = Request.Form["day"];
                try
                {
                    // For example, a posted day of 5 parses to the integer 5 and is returned as
                    // the message "5". The value is JavaScript-string-encoded before being placed
                    // between quotes.
                    string valDay = ser.DeserializeObject(day).ToString();
                    Response.Write("{'state':'ack', 'message':'" + HttpUtility.JavaScriptStringEncode(valDay) + "'}");
                }
                catch (Exception ex)
                {
                    Response.Write("{'error':'true', 'message':'" + HttpUtility.JavaScriptStringEncode(ex.Message) + "'}");
                }

                Response.End();
            }
        }

        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
        }
    }
}
