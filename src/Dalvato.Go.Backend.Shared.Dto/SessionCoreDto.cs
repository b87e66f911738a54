using System;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;

namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// A user session as the Web API reports it; the state travels as its SessionState number.
    /// </summary>
    public class SessionCoreDto
    {
        public string SessionId { get; set; }
        public bool IsAutheticated { get; set; }
        public bool IsClosed { get; set; }
        public bool IsExpired { get; set; }
        public DateTime? LoginTimestamp { get; set; }
        public int SessionState { get; set; }
        public UserDto LinkedUser { get; set; }
    }
}
