/*
 * Builds an HTML list of validation messages, running each message through Sanitize before it goes
 * into the markup.
 */
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Presentation.Web.UC;


namespace Dalvato.Go.Presentation.Web.UC
{
    public static class GenericSettingsManager
    {
        public static string BuildValidationMessage(List<string> errorList)
        {
            // Null or empty input produces an empty string, not an empty list element.
            if (errorList == null || errorList.Count == 0)
                return "";

            var validationMessage = new StringBuilder();
            validationMessage.Append("<br/><ul style='color:Red'>");
            foreach (var err in errorList)
            {
                validationMessage.Append("<li>");
                validationMessage.Append(SanitizationHelper.Sanitize(err));
                validationMessage.Append("</li>");
            }
            validationMessage.Append("</ul>");

            return validationMessage.ToString();
        }
    }
}
