/*
 * Returns a fixed label and the current UTC date and time, as long date and time strings, from a
 * GET endpoint.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/test")]
    public class TestController : BaseApiController
    {
        [HttpGet, Route("values")]
        public IEnumerable<string> Values()
        {
            var time = string.Format("{0} {1}", DateTime.UtcNow.ToLongDateString(), DateTime.UtcNow.ToLongTimeString());
            return new[] { "Televis Go System Time", time };
        }
    }
}
