using System;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.BusinessObjects
{
    /// <summary>
    /// One entry of a simplified recipient list, written "type: recipient" (for example
    /// "sms: +390000000" or "email: name@host"), the type being an EnumeratedRouteType name, or
    /// the recipient alone (as the validation popup shows it), an e-mail address or a telephone
    /// number.
    /// </summary>
    public struct SimplifiedRouting
    {
        public SimplifiedRouting(string text)
        {
            Text = text;
            RouteType = null;
            Recipient = null;
            var colon = text == null ? -1 : text.IndexOf(':');
            if (colon < 0)
            {
                Recipient = text?.Trim();
                if (!string.IsNullOrEmpty(Recipient) && !UIDataFunctionPool.ValidateSingleEmailAddress(Recipient, out _).IsError)
                    RouteType = EnumeratedRouteType.Email;
                else if (!string.IsNullOrEmpty(Recipient) && !UIDataFunctionPool.ValidatePhoneNumbers(Recipient, out _).IsError)
                    RouteType = EnumeratedRouteType.Sms;
                return;
            }
            Recipient = text.Substring(colon + 1).Trim();
            EnumeratedRouteType routeType;
            if (Enum.TryParse(text.Substring(0, colon).Trim(), true, out routeType) && Enum.IsDefined(typeof(EnumeratedRouteType), routeType))
            {
                RouteType = routeType;
            }
        }

        /// <summary>
        /// The entry as written.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// The route type, or null when the text names none.
        /// </summary>
        public EnumeratedRouteType? RouteType { get; }

        /// <summary>
        /// The address after the type.
        /// </summary>
        public string Recipient { get; }

        /// <summary>
        /// How the recipient is validated: e-mails by a mail with the 10 MB attachment, SMS
        /// numbers by an SMS; other routes are not validated.
        /// </summary>
        public RecipientValidationType? ValidationType
        {
            get
            {
                switch (RouteType)
                {
                    case EnumeratedRouteType.Email:
                        return RecipientValidationType.EmailWith10MbAttachment;
                    case EnumeratedRouteType.Sms:
                        return RecipientValidationType.Sms;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Null when the text is a valid entry (of the validation kind, when one is given);
        /// otherwise the error message.
        /// </summary>
        public static string Validate(string text, string cultureCode, RecipientValidationType? validationType)
        {
            var routing = new SimplifiedRouting(text);
            var valid = routing.RouteType.HasValue && !string.IsNullOrEmpty(routing.Recipient);
            if (valid && validationType.HasValue)
            {
                valid = validationType.Value == RecipientValidationType.Sms
                    ? routing.RouteType == EnumeratedRouteType.Sms
                    : routing.RouteType == EnumeratedRouteType.Email;
            }
            if (valid)
            {
                return null;
            }
            var entry = validationType == RecipientValidationType.Sms || routing.RouteType == EnumeratedRouteType.Sms
                ? DictionaryConstants.BAD_TELEPHONE_NUMBER_FORMAT
                : DictionaryConstants.BAD_EMAIL_FORMAT;
            return string.Format(DictionaryFacade.WithEntry(cultureCode, entry), text);
        }
    }
}
