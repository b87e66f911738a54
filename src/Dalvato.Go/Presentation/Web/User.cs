/*
 * Session-aware user built by copying the session's linked user through a JSON round trip into
 * this subclass, then attaching the session itself.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web
{
    public class User : UserDto
    {
        public SessionCoreDto Session { get; internal set; }

        internal static User CreateUser(SessionCoreDto sessionCore)
        {
            var u = JsonConvert.DeserializeObject<User>(JsonConvert.SerializeObject(sessionCore.LinkedUser));
            u.Session = sessionCore;
            return u;
        }
    }

}
