/*
 * Renders settings parameters as read-only HTML tables for summary pages such as the archive view.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI;

    using Backend.Shared.Dto.ControllersDto;

    internal static class Renderer
    {
        /// <summary>
        /// Each row shows the bold name, the encoded current value and the encoded new value. The
        /// new-value cell gets class "changed" when ParameterDto reports a change. For current
        /// "100" and new "120" that cell shows "120" with the class; for "100" and "100" it is
        /// empty and has no class.
        /// </summary>
        internal static string ParameterBox(string parameterNameTitle, string parameterValueTitle, string parameterNewValueTitle, IEnumerable<SettingsArchiveParameterDto> dtoItems, string tableCaption = null)
        {
            // Create an array of JSON objects
            var pList = dtoItems.Select(x => new ParameterDto { decName = x.Name, wdeRecordId = x.RecordId, decValue = x.Value, decNewValue = x.NewValue } ).ToList();

            // ParameterList array standard
            var htmlStringBuilder = new StringBuilder();
            // A null or empty caption drops the caption element; a null new-value title becomes
            // &nbsp; in the header.
            var caption = !string.IsNullOrEmpty(tableCaption) ? $"<caption>{tableCaption}</caption>" : string.Empty;

            htmlStringBuilder.Append($"<table class=\"parameterBox\">{caption}\r\n   <thead>\r\n       <tr>\r\n           <th scope=\"col\">{parameterNameTitle}</th>\r\n           <th scope=\"col\">{parameterValueTitle}</th>\r\n           <th scope=\"col\">{parameterNewValueTitle ?? "&nbsp;"}</th>\r\n       </tr>\r\n   </thead>\r\n   <tbody>");
            foreach (var p in pList)
            {
                htmlStringBuilder.Append($"<tr class=\"\">\r\n   <th><strong>{p.decName}</strong></th>\r\n   <td>{System.Web.HttpUtility.HtmlEncode(p.decValue)}</td>\r\n   <td {(p.IsChanged ? " class=\"changed\"" : string.Empty)}>{System.Web.HttpUtility.HtmlEncode(p.decNewValue)}</td>\r\n</tr>");
            }
            htmlStringBuilder.Append("    </tbody>\r\n</table>");
            return htmlStringBuilder.ToString();
        }
    }
}
