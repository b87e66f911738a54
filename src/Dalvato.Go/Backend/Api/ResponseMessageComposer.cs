/*
 * Builds the API's HTTP responses. Each helper wraps a code, a message and optional data in a
 * LeanResponse success or error object, and BuildMessage serializes it to JSON under the matching
 * status code. Error helpers use 500, failures use 400, and the forbidden, not-found and
 * unauthorized helpers use 403, 404 and 401. Localized messages are translation entries rendered
 * in the caller's culture.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Api
{
    public static class ResponseMessageComposer
    {
        #region Public Methods and Operators

        public static HttpResponseMessage Error<T>(int code, string message, T errorData)
        {
            LeanResponseError<T> response = LeanResponse.Error(code, message, errorData);
            // The status is 500 whatever code the caller passes; the code appears only in the
            // body.
            return BuildMessage(HttpStatusCode.InternalServerError, response);
        }

        public static HttpResponseMessage ErrorOnException(CultureInfo culture ,Exception exception)
        {
            // Outside the development environment, the exception text is replaced by a translated
            // generic message, so clients see exception details only in development.
            return ErrorUnexpected(DebugHelper.IsDevEnvironment ? exception.Message : Translate(culture,I18N.Api.UnexpectedError));
        }

        public static HttpResponseMessage ErrorUnexpected(string message)
        {
            return Error((int)LeanErrorCode.unexpected, message, "");
        }

        public static HttpResponseMessage Failure(int code, string message)
        {
            LeanResponseError<string> response = LeanResponse.Error(code, message);
            return BuildMessage(HttpStatusCode.BadRequest, response);
        }

        public static HttpResponseMessage Failure<T>(int code, string message, T errorData)
        {
            LeanResponseError<T> response = LeanResponse.Error(code, message, errorData);

            return BuildMessage(HttpStatusCode.BadRequest, response);
        }
        
        public static HttpResponseMessage FailureInvalidData(CultureInfo culture)
        {
            return Failure((int)LeanErrorCode.invalid_data, Translate(culture,I18N.Api.RequestDoesNotContainValidData));
        }
        
        public static HttpResponseMessage FailureInvalidParameter(CultureInfo culture,string parameterName)
        {
            // The parameter name is inserted as a format argument into the translated text.
            return Failure((int)LeanErrorCode.invalid_parameter, Translate(culture,I18N.Api.RequestParameterIsNotValid,parameterName));
        }
        
        public static HttpResponseMessage ForbiddenMessage(int code, string message)
        {
            LeanResponseError<string> response = LeanResponse.Error(code, message);

            return BuildMessage(HttpStatusCode.Forbidden, response);
        }

        public static HttpResponseMessage NotFoundMessage()
        {
            // This overload's body is the JSON of a bare string, not a LeanResponse object.
            return BuildMessage(HttpStatusCode.NotFound, "");
        }
        public static HttpResponseMessage NotFoundMessage(int code, string message)
        {
            LeanResponseError<string> response = LeanResponse.Error(code, message);

            return BuildMessage(HttpStatusCode.NotFound, response);
        }
        
        public static HttpResponseMessage Success()
        {
            LeanResponseSuccess<string> response = LeanResponse.Success();

            return BuildMessage(HttpStatusCode.OK, response);
        }

        public static HttpResponseMessage Success<T>(T resultData)
        {
            LeanResponseSuccess<T> response = LeanResponse.Success(resultData);

            return BuildMessage(HttpStatusCode.OK, response);
        }

        public static HttpResponseMessage UnauthorizedMessage(string message = null)
        {
            // A null message becomes empty text, and the code is always not_authenticated.
            LeanResponseError<string> response = LeanResponse.Error((int)LeanErrorCode.not_authenticated, message ?? "");

            return BuildMessage(HttpStatusCode.Unauthorized, response);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every response body passes through here. The data is serialized with default Json.NET
        /// settings, so the formatter settings in WebApiConfiguration do not apply. The header
        /// replaces StringContent's default text/plain type with application/json and adds utf-8 as
        /// a content-encoding value.
        /// </summary>
        internal static HttpResponseMessage BuildMessage<T>(HttpStatusCode code, T data)
        {
            HttpResponseMessage result = new HttpResponseMessage(code);

            result.Content = new StringContent(JsonConvert.SerializeObject(data));
            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            
            // ReSharper disable once StringLiteralTypo
            result.Content.Headers.ContentEncoding.Add("utf-8");

            return result;
        }
        
        /// <summary>
        /// Both Translate overloads only forward to TranslationInfo.Translate; the second one
        /// passes format arguments.
        /// </summary>
        private static string Translate(CultureInfo culture, TranslationInfo info)
        {
            return info.Translate(culture);
        }

        private static string Translate(CultureInfo culture, TranslationInfo info, params object[] argumentValues)
        {
            return info.Translate(culture, argumentValues);
        }
        #endregion
    }
}
