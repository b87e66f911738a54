/*
 * Handles a posted form that checks a list of recipients and writes back a JSON ResponseDto
 * holding either an error or the validation state of each recipient. Process reads the posted
 * recipients, the multiplicity flag and the query kind. It maps the query kind to an input type
 * and then to an optional validation type, and runs three checks in order: the list's own Validate
 * check, the count and route-type check, and per-entry lookups through RoutingFacade. The first
 * check that yields a message ends the request with only Error set. Every text sent back is passed
 * through SanitizationHelper before serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Overrides Key with a fixed name and does all of its work in Process, which writes exactly
    /// one serialized ResponseDto per request.
    /// </summary>
    public class RecipientsValidationInvocation : WebRemoteInvocation
    {
        public override string Key
        {
            get { return "RecipientsValidationInvocation"; }
        }

        #region Private enums

        /// <summary>
        /// Tells which kind of recipients the caller asked for; Mixed turns off both the route-type
        /// check and the typed Validate call.
        /// </summary>
        private enum RecipientsValidationInputType
        {
            Mail,
            Sms,
            Mixed
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Matching ignores case, and "sms" and "phone" are synonyms; any other value, including an
        /// unknown one, falls back to Mail, so "MIXED" gives Mixed while "fax" gives Mail.
        /// </summary>
        private static RecipientsValidationInputType GetInputType(string recipientTypeString)
        {
            switch (recipientTypeString.ToLowerInvariant())
            {
                case "sms":
                case "phone":
                    return RecipientsValidationInputType.Sms;
                case "mixed":
                    return RecipientsValidationInputType.Mixed;
                default:
                    return RecipientsValidationInputType.Mail;
            }
        }

        /// <summary>
        /// Looks up the stored validation record for each parsed entry, choosing the validation
        /// type from the entry's own route type rather than from the requested input type.
        /// </summary>
        private static List<RecipientValidation> GetValidations(SimplifiedRoutingList simplifiedRoutingList)
        {
            var result = new List<RecipientValidation>();

            foreach (var sr in simplifiedRoutingList.Entries)
            {
                RecipientValidation validation = null;
                switch (sr.RouteType)
                {
                    case EnumeratedRouteType.Email:
                        validation = RoutingFacade.GetRecipientValidation(sr.Recipient,
                                                                          RecipientValidationType.EmailWith10MbAttachment);
                        break;
                    case EnumeratedRouteType.Sms:
                        validation = RoutingFacade.GetRecipientValidation(sr.Recipient,
                                                                          RecipientValidationType.Sms);
                        break;
                }

                // Entries whose route type is neither Email nor Sms add a null, so the result
                // stays index-aligned with Entries; Process drops those nulls afterwards.
                result.Add(validation);
            }

            return result;
        }

        /// <summary>
        /// Converts the requested input type into the type handed to
        /// SimplifiedRoutingList.Validate; mail checks use the 10 MB attachment variant.
        /// </summary>
        private static RecipientValidationType? GetValidationType(RecipientsValidationInputType input)
        {
            switch (input)
            {
                case RecipientsValidationInputType.Mail:
                    return RecipientValidationType.EmailWith10MbAttachment;

                case RecipientsValidationInputType.Sms:
                    return RecipientValidationType.Sms;
            }
            // Mixed has no single type, so Validate receives null for it.
            return null;
        }

        /// <summary>
        /// Returns a localized message, or null when the list passes; callers must sanitize the
        /// text because the offending entries' raw Text is embedded in it.
        /// </summary>
        private string GetInvalidCountOrTypeErrorUnsanitized(RecipientsValidationInputType recipientType, bool allowMultiple, SimplifiedRoutingList simplifiedRoutingList)
        {
            // The count rule runs before the type rule, so two wrong-typed entries with
            // allowMultiple false report only the one-recipient message.
            if (!allowMultiple)
                if (simplifiedRoutingList.Entries.Count > 1)
                    return DictionaryConstants.RecipientsValidationOnlyOneRecipientAllowed[CultureCode];

            var routingList = simplifiedRoutingList.Entries;

            switch (recipientType)
            {
                case RecipientsValidationInputType.Mail:
                    // Every entry that is not an email route is gathered, and all of their texts
                    // are joined into one message, e.g. two phone numbers in a Mail request are
                    // both listed.
                    var invalidMails = routingList.Where(x => x.RouteType != EnumeratedRouteType.Email).ToList();
                    if (invalidMails.Count > 0)
                        return string.Format(DictionaryConstants.BAD_EMAIL_FORMAT[CultureCode], invalidMails.Select(x => x.Text).Listing());
                    break;
                case RecipientsValidationInputType.Sms:
                    var invalidTel = routingList.Where(x => x.RouteType != EnumeratedRouteType.Sms).ToList();
                    if (invalidTel.Count > 0)
                        return string.Format(DictionaryConstants.BAD_TELEPHONE_NUMBER_FORMAT[CultureCode], invalidTel.Select(x => x.Text).Listing());
                    break;
            }

            // Reached for Mixed and for lists that passed, meaning no error.
            return null;
        }

        #endregion

        /// <summary>
        /// Writes the JSON result for the posted recipients; each early return writes a response
        /// first, so the client always receives a ResponseDto.
        /// </summary>
        protected override void Process()
        {
            string recipeintsString = Request.Form.Get(@"recipients");
            // A missing or empty recipients field yields a default ResponseDto with no validations
            // and a null Error.
            if (string.IsNullOrEmpty(recipeintsString))
            {
                // No error, just don't do anything if the list was empty
                Response.Write(JsonConvert.SerializeObject(new ResponseDto()));
                return;
            }

            // Only the exact lower-case string "true" enables several recipients; a missing field
            // or "True" counts as false.
            var allowMultiple = (Request.Form.Get(@"allowmultiple") ?? "") == "true";
            var queryType = Request.Form[@"query"];

            var validationType = GetInputType(queryType);

            // A non-empty return from Validate is taken as an error message and stops the request
            // before the list is built.
            string validateRecipientType = SimplifiedRoutingList.Validate(recipeintsString, CultureCode,
                                                                          GetValidationType(validationType));

            if (!string.IsNullOrEmpty(validateRecipientType))
            {
                Response.Write(JsonConvert.SerializeObject(new ResponseDto { Error = SanitizationHelper.Sanitize(validateRecipientType) }));
                return;
            }

            // The list is parsed again here after Validate, so the later checks work on its
            // Entries.
            var simplifiedRoutingList = new SimplifiedRoutingList(recipeintsString);

            var invalidCountOrTypeError = GetInvalidCountOrTypeErrorUnsanitized(validationType, allowMultiple, simplifiedRoutingList);

            if (!string.IsNullOrEmpty(invalidCountOrTypeError))
            {
                Response.Write(JsonConvert.SerializeObject(new ResponseDto { Error = SanitizationHelper.Sanitize(invalidCountOrTypeError) }));
                return;
            }

            // Lookups happen only after both error checks passed.
            var validations = GetValidations(simplifiedRoutingList);
            // Null lookups are skipped; each state becomes three flags, and a missing timestamp is
            // shown as the localized "Never" text, otherwise as a short date-time in the page's
            // culture.
            var validationDtos = validations.Where(x => x != null).Select(x => new ResponseDto.ValidationDto
                                                                {
                                                                    Validated = x.State == ValidationState.Validated,
                                                                    NeverValidated = x.State == ValidationState.NeverValidated,
                                                                    ValidatedThenFailed = x.State == ValidationState.ValidatedThenFailed,
                                                                    Value = x.Value,
                                                                    ValidatedAt = SanitizationHelper.Sanitize(x.ValidatedAt == null ? DictionaryConstants.Never[CultureCode] : Translation.DateTimeShort(CultureInfo, x.ValidatedAt.Value)),
                                                                    LastFailureAt = SanitizationHelper.Sanitize(x.LastFailureAt == null ? DictionaryConstants.Never[CultureCode] : Translation.DateTimeShort(CultureInfo, x.LastFailureAt.Value))
                                                                }).ToList();

            // The overall flags combine the per-entry ones: with states Validated and
            // ValidatedThenFailed, Validated is false and ValidatedThenFailed true; adding a
            // NeverValidated entry makes NeverValidated true and ValidatedThenFailed false. When
            // no lookup produced a record, All over the empty list makes Validated true.
            var responseDto = new ResponseDto
                                  {
                                      HeaderValidatedAt = SanitizationHelper.Sanitize(Translate(DictionaryConstants.RecipientsValidationMessageValidated)),
                                      HeaderLastFailureAt = SanitizationHelper.Sanitize(Translate(DictionaryConstants.RecipientsValidationMessageValidatedThenFailed)),
                                      Validated = validationDtos.All(x => x.Validated),
                                      NeverValidated = validationDtos.Any(x => x.NeverValidated),
                                      ValidatedThenFailed = validationDtos.All(x => !x.NeverValidated) && validationDtos.Any(x => x.ValidatedThenFailed),
                                      Validations = validationDtos
                                  };
            Response.Write(JsonConvert.SerializeObject(responseDto));
        }


        /// <summary>
        /// Shape of the JSON sent to the client; Newtonsoft writes the property names as declared.
        /// </summary>
        public class ResponseDto
        {
            /// <summary>
            /// Starts as an empty list, so even the early-return responses serialize Validations as
            /// an empty array rather than null.
            /// </summary>
            public List<ValidationDto> Validations { get; set; } = new List<ValidationDto>();

            public bool Validated { get; set; }
            public bool NeverValidated { get; set; }
            public bool ValidatedThenFailed { get; set; }
            public string Error { get; set; }
            public string HeaderLastFailureAt { get; set; }
            public string HeaderValidatedAt { get; set; }

            public class ValidationDto
            {
                public string LastFailureAt { get; set; }
                public bool NeverValidated { get; set; }
                public bool Validated { get; set; }
                public string ValidatedAt { get; set; }
                public bool ValidatedThenFailed { get; set; }
                public string Value { get; set; }
            }
        }
    }
}
