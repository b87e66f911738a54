/*
 * Shows the archive parameters as an editable list next to a detail panel, and saves one parameter
 * per postback. Page_Load fetches the manage data. On postback it first runs ActionProcess and
 * then fetches again, so the list shows the stored values. ActionProcess reads the form fields
 * named in the connector's record structure and posts the value to the endpoint chosen by record
 * id. It then either redirects to the archive summary or shows the error. List rows embed each
 * editable parameter as encoded JSON, and the detail panel supplies the decValue input the save
 * reads.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI;
    using Backend.Shared.Dto;
    using Backend.Shared.Dto.ControllersDto;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Archive_Manage : WebPage
    {
        protected override int BusinessFunctionId => 10;

        #region WebPage implementation

        public string RouteId => "archive-settings";

        protected void Page_Load(object sender, EventArgs e)
        {
            var data = Get<Dto<SettingsArchiveManageDto>>("settings-archive", "manage").Data;

            // Setup client/server event channel
            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode("{ \"recid\":\"wdeRecordId\", \"value\":\"decValue\", \"newValue\":\"decNewValue\" , \"type\":\"decType\", \"yearTo\":\"decYearTo\", \"monthTo\":\"decMonthTo\", \"dayOfMonthTo\":\"decDayOfMonthTo\", \"quickSel\":\"decQuickSel\" }");

            // ActionProcess must run before rendering. A successful save ends the request through
            // Response.Redirect. A failed one leaves an error message, and the data is fetched
            // again so the list reflects what the backend holds.
            if (IsPostBack)
            {
                ActionProcess();
                data = Get<Dto<SettingsArchiveManageDto>>("settings-archive", "manage").Data;
            }

            SetLabels();

            // Control List
            litListContent.Text = RenderPageList("tableArchiveControlList", data.Result.DataControl, 4);

            // Detail
            litDetailContent.Text = RenderPageDetail(data.Result.ArchiveTypes);
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(Go.Constants.DictionaryConstants.MANAGE);
            detailTitle.InnerText = Translate(Go.Constants.DictionaryConstants.DETAILS);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(30065)); // Archive
            PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.MANAGE));
        }
        #endregion

        #region Private

        /// <summary>
        /// Acts only when wdeUserAction is "saving" and wdeRecordId parses as an integer; any other
        /// post is ignored and the page simply re-renders. Only an error returned by the backend
        /// sets result.
        /// </summary>
        private void ActionProcess()
        {
            if (Request.Form.Get("wdeUserAction") != "saving")
            {
                return;
            }
            int recordId;
            if (!int.TryParse(Request.Form.Get("wdeRecordId"), out recordId))
            {
                return;
            }
            var result = string.Empty;
            var parameterValue = Request.Form.Get("decValue");

            // Record 1 posts decValue to maximum-capacity and record 2 to circularity-percentage.
            // Ids 3, 4 and any other value post nothing, so result stays empty and the request
            // ends in the redirect below.
            switch (recordId)
            {
                case 1:
                    var setMaximumResult = Post<string, string>(parameterValue, "settings-archive", "manage", "maximum-capacity").Data;
                    if (setMaximumResult.IsError)
                    {
                        result = setMaximumResult.Message;
                    }
                    break;
                case 2:
                    var setPercentageResult = Post<string, string>(parameterValue, "settings-archive", "manage", "circularity-percentage").Data;
                    if (setPercentageResult.IsError)
                    {
                        result = setPercentageResult.Message;
                    }
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }

            // No message means the user moves to the read-only summary; otherwise they stay here
            // with the backend's message shown.
            if (string.IsNullOrEmpty(result))
            {
                Response.Redirect("/Settings/Archive_View.aspx");
            }
            else
            {
                GeneralMessage1.Text = result;
            }
        }

        /// <summary>
        /// A page instance serves a single request, and Page_Load calls RenderPageDetail once to
        /// fill it.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilderDetail = new StringBuilder();

        /// <summary>
        /// Builds three tables: a translated hint label, a row holding the decValue text input that
        /// ActionProcess reads, and an action block with two disabled radio buttons and a
        /// decQuickSel select. The last two start with display: none. Each IdNameDto becomes an
        /// Id/Name pair for Archive_Control.GetHtmlSelect.
        /// </summary>
        private string RenderPageDetail(IEnumerable<Backend.Shared.Dto.IdNameDto<int, string>> archiveTypesDto)
        {
            var archiveTypes = archiveTypesDto.Select(x => new KeyValuePair<int, string>(x.Id, x.Name));

            _htmlStringBuilderDetail.Append($"<table class=\"tblSuggestText\"><tbody>\r\n   <tr class=\"inputtext\">\r\n       <th></th>\r\n       <td><label id=\"idLblSuggest\">{Translate(30227)}</label></td>\r\n   </tr>\r\n</tbody></table>\r\n\r\n<table class=\"tblDetailsText\" style=\"display: none\"><tbody>\r\n   <tr class=\"inputtext\">\r\n       <th><label id=\"idLblValue\">{Translate(Go.Constants.DictionaryConstants.VALUE)}</label></th>\r\n       <td class=\"aligntext\"><input id=\"decValue\" type=\"text\" name=\"decValue\"/></td>\r\n   </tr>\r\n</tbody></table>\r\n\r\n\r\n<table class=\"tblDetailsAction\" style=\"display: none\"><tbody>\r\n   <tr>\r\n       <th><label></label></th>\r\n       <td>\r\n           <table class=\"optsgroup\"><tbody>\r\n               <tr>\r\n                   <td><input id=\"radioCopyTo\" type=\"radio\" value=\"copyto\" name=\"radioAction\" disabled=\"\" /></td>\r\n                   <td><label>{Translate(Go.Constants.DictionaryConstants.COPY_TO)}<label/></td>\r\n               </tr>\r\n           </tbody></table>\r\n       </td>\r\n       <td class=\"aligntext\">\r\n           <table class=\"timefromto\"><tbody>\r\n               <tr>\r\n                   <td>{Archive_Control.GetHtmlSelect("decQuickSel", archiveTypes, "")}</td>\r\n               </tr>\r\n           </tbody></table>\r\n       </td>\r\n   </tr>\r\n   <tr>\r\n       <th><label></label></th>\r\n       <td>\r\n           <table class=\"optsgroup\"><tbody>\r\n               <tr>\r\n                   <td><input id=\"radioClearAll\" type=\"radio\" value=\"clearall\" name=\"radioAction\" disabled=\"\" /></td>\r\n                   <td><label>{Translate(30225)}<label/></td>\r\n               </tr>\r\n           </tbody></table>\r\n       </td>\r\n   </tr>\r\n</tbody></table>");
            return _htmlStringBuilderDetail.ToString();
        }

        /// <summary>
        /// Editable rows carry the parameter as HTML-encoded JSON in a hidden input and show the
        /// name as a link; read-only rows show the name in bold. The value cell is HTML-encoded in
        /// both cases.
        /// </summary>
        private string RenderPageList(string tableName, IEnumerable<SettingsArchiveParameterDto> dtoItems, params int[] displayClassItemIds)
        {
            // Create an array of JSON objects
            var pList = dtoItems.Select(x => new ParameterDto { decName = x.Name, wdeRecordId = x.RecordId, decValue = x.Value, decNewValue = x.NewValue, IsEditable = x.IsEditable } ).ToList();

            // ParameterList array standard
            var htmlStringBuilder = new StringBuilder();

            htmlStringBuilder.Append($"<table id=\"{tableName}\">\r\n   <thead>\r\n       <tr>\r\n           <th scope=\"col\"/><th scope=\"col\">{Translate(Go.Constants.DictionaryConstants.NAME)}</th>\r\n           <th scope=\"col\">{Translate(Go.Constants.DictionaryConstants.VALUE)}</th>\r\n       </tr>\r\n   </thead>\r\n   <tbody>");

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            foreach (var p in pList)
            {
                // The JSON keys are ParameterDto's property names, such as wdeRecordId, decValue
                // and decNewValue, the same field names the record structure in Page_Load refers
                // to.
                var jsonCell = js.Serialize(p);
                if (p.IsEditable)
                {
                    // Ids listed in displayClassItemIds leave the name cell without a class. With
                    // Page_Load passing 4, record 1 gets class="displayText" and record 4 gets
                    // none.
                    var addClass = !displayClassItemIds.Contains(p.wdeRecordId) ? " class=\"displayText\"" : string.Empty;
                    htmlStringBuilder.Append($"<tr class=\"\">\r\n   <th><input type=\"hidden\" value=\"{(System.Web.HttpUtility.HtmlEncode(jsonCell))}\"></th>\r\n   <td{addClass}><a class=\"defBehaviour\" href=\"#\">{p.decName}</a></td>\r\n   <td>{System.Web.HttpUtility.HtmlEncode(p.decValue)}</td>\r\n   </tr>");
                }
                else
                {
                    htmlStringBuilder.Append($"<tr class=\"\">\r\n   <th></th>\r\n   <td><strong>{p.decName}</strong></td>\r\n   <td>{System.Web.HttpUtility.HtmlEncode(p.decValue)}</td>\r\n</tr>");
                }
            }
            htmlStringBuilder.Append("    </tbody>\r\n</table>");
            return htmlStringBuilder.ToString();
        }
        #endregion
    }
}
