/*
 * Resolves a request's culture and a list of mapper settings once and caches both in the request's
 * Properties under fixed keys, so every filter and controller that asks again gets the same
 * objects. OnActionExecuting primes the cache, and the static getters also create the entries
 * lazily if called first. The culture comes from a culture header, then a culture claim, then
 * en-GB.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Dalvato.Go.Backend.Api.Mappers;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class CultureAttribute : ActionFilterAttribute
    {
        private const string KEY_CULTURE = "CULTURE";

        private const string KEY_MAPPER_SETTINGS = "MAPPER_SETTINGS";

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var culture = GetOrSetCultureFromRequestProperties(actionContext);
            GetOrSetMapperSettingsFromRequestProperties(actionContext.Request, culture);
        }

        public static List<MapperSettings> GetOrSetMapperSettingsFromRequestProperties(HttpRequestMessage req, CultureInfo culture)
        {
            object mapperSettings;
            // A cached list is returned as is and the culture argument is ignored, so the first
            // caller's culture wins; since the list is shared, settings a controller adds later
            // are seen by every later reader in the same request.
            if (req.Properties.TryGetValue(KEY_MAPPER_SETTINGS, out mapperSettings))
                return (List<MapperSettings>)mapperSettings;


            var mapperSettingsNew = new List<MapperSettings>
            {
                new LocalizedMapperSettings{Culture=culture}
            };
            req.Properties[KEY_MAPPER_SETTINGS] = mapperSettingsNew;
            return mapperSettingsNew;
        }

        public static CultureInfo GetOrSetCultureFromRequestProperties(HttpActionContext context)
        {
            object culture;
            if (context.Request.Properties.TryGetValue(KEY_CULTURE, out culture))
                return (CultureInfo)culture;

            var culture_new = GetCultureFromRequestHeaders(context);
            context.Request.Properties[KEY_CULTURE] = culture_new;
            return culture_new;
        }

        /// <summary>
        /// Not cached, so each call reads headers and claims again. A name CultureInfo rejects
        /// throws, and the empty catch blocks turn that into falling through to the next source.
        /// </summary>
        public static CultureInfo GetCultureFromRequestHeaders(HttpActionContext context)
        {
            bool hasCultureHeader = context.Request.Headers.Contains("culture");

            if (hasCultureHeader)
            {
                try
                {
                    IEnumerable<string> cultureHeaders = context.Request.Headers.GetValues("culture");
                    string cultureHeader = cultureHeaders.FirstOrDefault();

                    if (!string.IsNullOrEmpty(cultureHeader))
                    {
                        return new CultureInfo(cultureHeader);
                    }
                }
                catch
                {
                }
            }

            ClaimsIdentity claims = context.RequestContext.Principal.Identity as ClaimsIdentity;
            if (claims != null)
            {
                try
                {
                    Claim cultureClaim = claims.FindFirst("culture");

                    if (!string.IsNullOrEmpty(cultureClaim?.Value))
                    {
                        return new CultureInfo(cultureClaim.Value);
                    }
                }
                catch
                {
                }
            }
            return new CultureInfo("en-GB");
        }
    }
}
