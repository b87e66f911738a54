using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Backend.Api.Controllers
{
    /// <summary>
    /// The base of the Web API controllers: the caller's culture and mapper settings, as the
    /// Culture filter keeps them in the request, and the answers of ResponseMessageComposer.
    /// </summary>
    public partial class BaseApiController : ApiController
    {
        protected virtual CultureInfo Culture => CultureAttribute.GetOrSetCultureFromRequestProperties(ActionContext);

        protected string CultureCode => Culture.Name;

        protected List<MapperSettings> MapperSettings => CultureAttribute.GetOrSetMapperSettingsFromRequestProperties(Request, Culture);

        protected string Translate(TranslationInfo info) => info.Translate(Culture);

        protected string Translate(TranslationInfo info, params object[] argumentValues) => info.Translate(Culture, argumentValues);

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
    }
}
