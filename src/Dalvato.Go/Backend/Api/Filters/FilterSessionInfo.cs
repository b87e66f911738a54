/*
 * Groups the session id, session and user returned by
 * AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties, from which the filters read
 * the user and session.
 */
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.Users;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class FilterSessionInfo
    {
        public string SessionId { get; set; }

        public SessionCore Session { get; set; }

        public User User { get; set; }
    }
}
