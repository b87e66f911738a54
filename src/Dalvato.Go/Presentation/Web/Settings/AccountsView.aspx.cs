/*
 * Renders a read-only summary of every group and its users as one HTML table. The group view is
 * fetched from the groups service on load, and the markup is built in a StringBuilder and written
 * to a pass-through literal. Group and user names and descriptions are sanitized as they are
 * appended, disabled users get a disabled row class, and a group with no users gets no nested
 * table.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class AccountsView : WebPage
    {
        private Dto<UsersViewResponseDto> _dto;
        /// <summary>
        /// A new builder is created on each load before RenderPage appends to it.
        /// </summary>
        private StringBuilder _builder;

        protected Content Content3;
        protected HtmlGenericControl listTitle;
        protected Literal Literal1;
        protected Content Content4;
        protected SubtabMenuAccounts SubtabMenuAccounts1;
        protected Content Content5;
        protected PageTitle PageTitle1;

        public override string RouteId
        {
            get { return "users-settings"; }
        }
        protected override int BusinessFunctionId
        {
            get { return 9; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            _builder = new StringBuilder();
            // The labels do not depend on the fetched data, so they are set before the fetch.
            SetLabels();
            //Get Group list
            _dto = Get<Dto<UsersViewResponseDto>>("groups", "view").Data;
            RenderPage();
        }
        protected override void SetImages()
        {
        }
        protected override void SetLabels()
        {
            listTitle.InnerText = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1157);
        }
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }
        private void RenderPage()
        {
            // The header row has an empty first column, matching the empty th that starts each
            // group and user row.
            _builder.Append(@"<table class=""groupslist"">
                    <thead>
                        <tr><th scope=""col""></th><th scope=""col"">")
                .Append(SanitizationHelper.Sanitize(Translate((short)1157)))
                .Append(@"</th><th scope=""col"">").Append(SanitizationHelper.Sanitize(Translate(DictionaryConstants.USERS)))
                .Append("</th></tr>\r\n                    </thead>\r\n                    <tbody>");
            foreach (var g in _dto.Result.Groups)
            {
                _builder.Append(@"<tr><th></th><td><strong>");
                _builder.Append(SanitizationHelper.Sanitize(g.Name));
                _builder.Append(@"</strong><br/>");
                _builder.Append(SanitizationHelper.Sanitize(g.Description));
                _builder.Append("</td>");
                // The nested users table appears only for a group with at least one user.
                if (g.Users.Count > 0)
                {
                    _builder.Append("<td class=\"childwrap\">\r\n                            <table class=\"userslist\">\r\n                                <tbody>");
                    foreach (var p in g.Users)
                    {
                        // Disabled users are told apart only by the disabled class on their row.
                        _builder.Append(p.IsEnabled ? "<tr><th></th><td><strong>" : "<tr class=\"disabled\"><th></th><td><strong>");
                        _builder.Append(SanitizationHelper.Sanitize(p.Name));
                        _builder.Append("</strong><br/>");
                        _builder.Append(SanitizationHelper.Sanitize(p.Description));
                        _builder.Append("</td></tr>");
                    }
                    _builder.Append(@"</tbody>
                    </table>");
                }
                _builder.Append("</td></tr>");
            }
            _builder.Append(@"                  </tbody>
                                </table>");
            // PassThrough writes the markup without encoding, so each text value is sanitized
            // before it is appended.
            Literal1.Mode = LiteralMode.PassThrough;
            Literal1.Text = _builder.ToString();
        }
    }
}
