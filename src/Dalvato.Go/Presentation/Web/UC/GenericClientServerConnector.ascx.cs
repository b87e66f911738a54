/*
 * Writes four hidden form fields (wdeRecordStruct, wdeUserAction, wdeUserActionResult and
 * wdeRecordId) into litOutput at pre-render. Together they carry the record layout, the pending
 * action, the outcome of the last action and the record key. The result field holds either a JSON
 * object with the error kind and the submitted data, or just the name of the UserActionResultType
 * value.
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
        /// <summary>
        /// Reused across calls, so Render empties it before building.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();
        private string _recordId;
        private string _recordStruct;
        private string _userAction;
        private string _userActionResult;
        private object _userActionResultSubmittedData;
        private UserActionResultType _userActionResultType;
        protected Literal litOutput;

        public string RecordStruct
        {
            get => _recordStruct;
            set => _recordStruct = value;
        }

        public string UserAction
        {
            get => _userAction;
            set => _userAction = value;
        }

        public string UserActionResult
        {
            get => _userActionResult;
            set => _userActionResult = value;
        }

        public UserActionResultType UserActionResultType
        {
            get => _userActionResultType;
            set => _userActionResultType = value;
        }

        public object UserActionResultSubmittedData
        {
            get => _userActionResultSubmittedData;
            set => _userActionResultSubmittedData = value;
        }

        public string RecordId
        {
            get => _recordId;
            set => _recordId = value;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Rendering at pre-render picks up property values the page set during load and event
            // handling.
            litOutput.Text = Render();
        }

        private string Render()
        {
            UserActionResultToSerialize urts = null;
            string urt;
            // The JSON form is produced only for ErrorOnSave and ErrorOnValidate with submitted
            // data present; any other type, or missing data, falls through to the enum name, such
            // as "None".
            if (UserActionResultType != UserActionResultType.None && UserActionResultSubmittedData != null)
            {
                urts = new UserActionResultToSerialize();
                switch (UserActionResultType)
                {
                    case UserActionResultType.ErrorOnSave:
                        urts.result = "error_on_save";
                        urts.submitted_data = UserActionResultSubmittedData;
                        break;
                    case UserActionResultType.ErrorOnValidate:
                        urts.result = "error_on_validate";
                        urts.submitted_data = UserActionResultSubmittedData;
                        break;
                    default:
                        urts = null;
                        break;
                }
            }

            if (urts != null)
            {
                var serializer = new JavaScriptSerializer();
                // For ErrorOnSave with data {x: 1}, this gives
                // {"result":"error_on_save","submitted_data":{"x":1}}.
                urt = serializer.Serialize(urts);
            }
            else
            {
                // Enum.ToString gives the member name, or the number for a value that has no name.
                urt = UserActionResultType.ToString();
            }

            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            _htmlStringBuilder.Append("<input name=\"wdeRecordStruct\" id=\"wdeRecordStruct\" type=\"hidden\" ")
                .Append("value=\"").Append(RecordStruct).Append("\" />");
            _htmlStringBuilder.Append("<input name=\"wdeUserAction\" id=\"wdeUserAction\" type=\"hidden\" ")
                .Append("value=\"").Append(Context.Server.HtmlEncode(UserAction)).Append("\"/>");
            // The value is HTML-encoded so the JSON's double quotes become &quot; and do not close
            // the attribute early.
            if (!string.IsNullOrEmpty(urt))
                _htmlStringBuilder.Append("<input name=\"wdeUserActionResult\" id=\"wdeUserActionResult\" type=\"hidden\" ")
                    .Append("value=\"").Append(Context.Server.HtmlEncode(urt)).Append("\" />");
            _htmlStringBuilder.Append("<input name=\"wdeRecordId\" id=\"wdeRecordId\" type=\"hidden\" ")
                .Append("value=\"").Append(Context.Server.HtmlEncode(RecordId)).Append("\" />");

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// The lowercase public field names become the JSON keys, so renaming them changes the
        /// serialized output.
        /// </summary>
        private class UserActionResultToSerialize
        {
            public string result;
            public object submitted_data;
        }
    }
}
