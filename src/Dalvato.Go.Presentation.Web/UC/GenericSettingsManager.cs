using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using System.Text;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Helper methods for the generic settings controls.
    /// </summary>
    public static class GenericSettingsManager
    {
        /// <summary>
        /// Builds the validation message.
        /// </summary>
        /// <param name="errorList">The error list.</param>
        /// <returns>The HTML validation message.</returns>
        public static string BuildValidationMessage(List<string> errorList)
        {
            var completeErrorMessage = new StringBuilder();
            // The result is HTML, so each error is sanitized before being wrapped in a list item.
            // An empty list yields an empty red list.
            completeErrorMessage.Append("<br/><ul style='color:Red'>");
            foreach (var error in errorList)
            {
                completeErrorMessage.Append("<li>" + SanitizationHelper.Sanitize(error) + "</li>");
            }
            completeErrorMessage.Append("</ul>");
            return completeErrorMessage.ToString();
        }
    }
  
}
