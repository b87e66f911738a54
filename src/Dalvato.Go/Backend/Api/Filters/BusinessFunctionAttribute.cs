/*
 * Action filter that registers the session's user for a numbered business function through the
 * supervisor's concurrency service and reports the outcome. With badResponseIfNotAllowed the check
 * runs before the action and a failure replaces the response with 400 BadRequest; otherwise the
 * action always runs and the check runs afterwards, only adding business-function-id and
 * business-function-status headers, plus business-function-message on denial. Both paths use
 * CheckBusinessFunction, which takes the user from the session info and the culture and mapper
 * settings from CultureAttribute's request cache.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Business.Users;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class BusinessFunctionAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// The default -1 names no specific function; after the action it releases all of the
        /// user's business functions.
        /// </summary>
        private readonly int _businessFunctionId;

        private readonly bool _badResponseIfNotAllowed;

        private readonly ActionResultMapper _actionResultMapper;

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (!_badResponseIfNotAllowed)
                return;

            // Because values at or below -1 stop here, the -1 branch of CheckBusinessFunction is
            // reached only from OnActionExecuted.
            if (_businessFunctionId <= -1)
                return; //-1 disables business function

            if (actionContext == null)
                throw new ArgumentNullException("actionContext");
            
            var actionResult = CheckBusinessFunction(actionContext);

            if (actionResult.IsSuccessful)
                return;

            // Setting Response here keeps the action from running, and the mapped result becomes
            // the body.
            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest, actionResult);
            actionContext.Response.Headers.Add("business-function-status", "denied");
            actionContext.Response.Headers.Add("business-function-message", actionResult.Message);
        }
        
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            if (_badResponseIfNotAllowed)
                return; //already excuted by above routine and the HTTP-response couldn't be modified anymore in that case

            if (actionExecutedContext == null)
                throw new ArgumentNullException("actionExecutedContext");

            var actionResult = CheckBusinessFunction(actionExecutedContext.ActionContext);

            // The id header is added whatever the outcome, so the client always learns which
            // function was checked.
            actionExecutedContext.Response.Headers.Add("business-function-id", _businessFunctionId.ToString());
            if (!actionResult.IsSuccessful)
            {
                actionExecutedContext.Response.Headers.Add("business-function-status", "denied");
                actionExecutedContext.Response.Headers.Add("business-function-message", actionResult.Message);
            }
            else
            {
                actionExecutedContext.Response.Headers.Add("business-function-status", "granted");
            }
        }
        
        /// <summary>
        /// Failing to get the session user yields an unsuccessful result carrying the exception
        /// message instead of throwing. Example: with the defaults (-1, false), after the action
        /// all functions are released, the result is successful with Type 1, and the headers read
        /// business-function-id -1 and business-function-status granted.
        /// </summary>
        private Shared.Dto.BusinessObjects.ActionResultDto CheckBusinessFunction(HttpActionContext actionContext)
        {
            User user;
            try
            {
                user = AuthorizeSessionAttribute
                    .GetOrSetSessionInfoFromRequestProperties(actionContext)
                    .User;
            }
            catch (Exception e)
            {
                return new Shared.Dto.BusinessObjects.ActionResultDto()
                {
                    IsSuccessful = false,
                    Message = e.Message
                };
            }

            if (_businessFunctionId == -1)
            {
                user.ReleaseAllBusinessFunctions();
                return new Shared.Dto.BusinessObjects.ActionResultDto()
                {
                    IsSuccessful = true,
                    Type = 1
                };
            }

            // On failure this function is released again for the user; on success the user's other
            // business functions are released and this one is kept.
            var result = Go.Supervisor.Concurrency.RegisterToBusinessFunction(_businessFunctionId, user);
            if (!result.IsSuccessful)
            {
                Go.Supervisor.Concurrency.ReleaseBusinessFunction(_businessFunctionId, user);
            }
            else
            {
                user.ReleaseAllOthersBusinessFunctions(_businessFunctionId);
            }

            // If CultureAttribute already ran for this request, these return its cached culture
            // and settings list.
            var culture = CultureAttribute.GetOrSetCultureFromRequestProperties(actionContext);
            var mapperSettings = CultureAttribute.GetOrSetMapperSettingsFromRequestProperties(actionContext.Request, culture);

            return _actionResultMapper.Map
                (
                result,
                 mapperSettings
                );
            
        }

        /// <summary>
        /// With no arguments the attribute uses id -1 in after-action mode.
        /// </summary>
        public BusinessFunctionAttribute(int businessFunctionId = -1, bool badResponseIfNotAllowed = false)
        {
            _businessFunctionId = businessFunctionId;
            _badResponseIfNotAllowed = badResponseIfNotAllowed;
            _actionResultMapper = new ActionResultMapper();
        }
    }
}
