using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Api.Controllers
{
    /// <summary>
    /// The base of the Web API controllers: the caller's culture and mapper settings, as the
    /// Culture filter keeps them in the request, and the answers of ResponseMessageComposer.
    /// </summary>
    public partial class BaseApiController : ApiController
    {
        /// <summary>The code of a failure of no particular kind (an unexpected error).</summary>
        protected const int UndefinedFailureErrorCode = (int)LeanErrors.UnexpectedError;

        protected virtual CultureInfo Culture => CultureAttribute.GetOrSetCultureFromRequestProperties(ActionContext);

        protected string CultureCode => Culture.Name;

        protected List<MapperSettings> MapperSettings => CultureAttribute.GetOrSetMapperSettingsFromRequestProperties(Request, Culture);

        protected string Translate(TranslationInfo info) => info.Translate(Culture);

        protected string Translate(TranslationInfo info, params object[] argumentValues) => info.Translate(Culture, argumentValues);

        protected string Translate(TranslationEntry entry) => entry.Translate(Culture);

        /// <summary>A dictionary label by its code, in module 1 unless given, as the web pages translate it.</summary>
        protected string Translate(short labelCode, int groupCode = 1) => DictionaryFacade.WithModuleAndKey(CultureCode, groupCode, labelCode, null);

        protected HttpResponseMessage Success() => ResponseMessageComposer.Success();

        protected HttpResponseMessage Success<T>(T resultData) => ResponseMessageComposer.Success(resultData);

        protected HttpResponseMessage Failure(int code, string message) => ResponseMessageComposer.Failure(code, message);

        protected HttpResponseMessage Failure<T>(int code, string message, T errorData) => ResponseMessageComposer.Failure(code, message, errorData);

        protected HttpResponseMessage FailureInvalidData() => ResponseMessageComposer.FailureInvalidData(Culture);

        protected HttpResponseMessage FailureInvalidParameter(string parameterName) => ResponseMessageComposer.FailureInvalidParameter(Culture, parameterName);

        protected HttpResponseMessage Error<T>(int code, string message, T errorData) => ResponseMessageComposer.Error(code, message, errorData);

        protected HttpResponseMessage ErrorOnException(Exception exception) => ResponseMessageComposer.ErrorOnException(Culture, exception);

        protected HttpResponseMessage ErrorUnexpected(string message) => ResponseMessageComposer.ErrorUnexpected(message);

        protected HttpResponseMessage ForbiddenMessage(int code, string message) => ResponseMessageComposer.ForbiddenMessage(code, message);

        protected HttpResponseMessage NotFoundMessage() => ResponseMessageComposer.NotFoundMessage();

        protected HttpResponseMessage NotFoundMessage(int code, string message) => ResponseMessageComposer.NotFoundMessage(code, message);

        protected HttpResponseMessage UnauthorizedMessage(string message) => ResponseMessageComposer.UnauthorizedMessage(message);

        protected const string FILE_RESPONSE_CONTENT_TYPE_APPLICATION_ZIP = "application/zip";

        /// <summary>A file to download: its bytes, of the given type, as an attachment by the given name.</summary>
        protected HttpResponseMessage FileResponse(byte[] buffer, string contentType, string fileName)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(buffer) };
            response.Content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = fileName };
            return response;
        }

        /// <summary>
        /// The answer to a page's remote invocation, which passes the content on to the browser as it
        /// is: a text (often JSON already) as it stands, anything else as JSON.
        /// </summary>
        protected HttpResponseMessage SimpleRixResponse(object content)
            => new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(content as string ?? JsonConvert.SerializeObject(content), Encoding.UTF8)
            };
    }
}
