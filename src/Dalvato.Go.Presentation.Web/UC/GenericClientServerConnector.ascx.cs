/*
 * Writes hidden input fields that carry a record id, a record structure string, the user action
 * and an action result to the client page. At pre-render, Render rebuilds the markup in a reused
 * StringBuilder and assigns it to the litOutput literal, so the properties must be set before
 * then. The result field holds either a JSON object with a result code and the submitted data (for
 * the two error result types), or the name of the UserActionResultType value.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericClientServerConnector : UserControl
    {
        protected Literal litOutput;

        public string RecordId { get; set; }
        public string RecordStruct { get; set; }
        public string UserAction { get; set; }
        public object UserActionResultSubmittedData { get; set; }
        public UserActionResultType UserActionResultType { get; set; }

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            litOutput.TextUnsanitized = Render();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private string Render()
        {
            UserActionResultToSerialize userActionResultToSerialize = null;

            // JSON is produced only when the type is not None and submitted data is present. For
            // example, ErrorOnSave with data gives
            // {"result":"error_on_save","submitted_data":...}, while ErrorOnSave with null data
            // falls through to the plain enum name "ErrorOnSave".
            if (UserActionResultType != UserActionResultType.None)
            {
                if (UserActionResultSubmittedData != null)
                {
                    userActionResultToSerialize = new UserActionResultToSerialize();
                    switch (UserActionResultType)
                    {
                        case UserActionResultType.ErrorOnSave:
                            userActionResultToSerialize.result = "error_on_save";
                            userActionResultToSerialize.submitted_data = UserActionResultSubmittedData;
                            break;

                        case UserActionResultType.ErrorOnValidate:
                            userActionResultToSerialize.result = "error_on_validate";
                            userActionResultToSerialize.submitted_data = UserActionResultSubmittedData;
                            break;

                        // Any other enum value discards the object, so the output falls back to
                        // the enum name below.
                        default:
                            userActionResultToSerialize = null;
                            break;
                    }
                }
            }

            // With no object to serialize, the enum name is used instead; for example, None yields
            // the text "None".
            string result;
            if (userActionResultToSerialize != null)
            {
                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                result = javaScriptSerializer.Serialize(userActionResultToSerialize);
            }
            else
                result = UserActionResultType.ToString();

            // The builder is a field, so it is emptied here to keep markup from an earlier Render
            // call out of this one.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            // Each value is attribute-encoded before it goes inside the double-quoted value
            // attribute; a null property yields an empty attribute.
            _htmlStringBuilder.Append("<input name=\"wdeRecordStruct\" id=\"wdeRecordStruct\" type=\"hidden\" value=\"" + HttpUtility.HtmlAttributeEncode(RecordStruct) + "\" />");
            _htmlStringBuilder.Append("<input name=\"wdeUserAction\" id=\"wdeUserAction\" type=\"hidden\" value=\"" + HttpUtility.HtmlAttributeEncode(UserAction) + "\"/>");
            if (!string.IsNullOrEmpty(result))
            {
                _htmlStringBuilder.Append("<input name=\"wdeUserActionResult\" id=\"wdeUserActionResult\" type=\"hidden\" value=\"" + SanitizationHelper.Sanitize(result) + "\" />");
            }
            _htmlStringBuilder.Append("<input name=\"wdeRecordId\" id=\"wdeRecordId\" type=\"hidden\" value=\"" + HttpUtility.HtmlAttributeEncode(RecordId) + "\" />");

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Shared by every Render call on this instance and cleared at the start of each call.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// The lowercase public fields become the JSON keys "result" and "submitted_data", because
        /// JavaScriptSerializer writes public field names as they are.
        /// </summary>
        private class UserActionResultToSerialize
        {
            public string result;
            public object submitted_data;
        }
    }
}
