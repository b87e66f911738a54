/*
 * Represents one API login. The session starts active with the given sliding expiration and is
 * flagged as new. Linking or releasing a user adds nothing beyond what the base session does.
 */
using System;
using Dalvato.Go.Common.Users;

namespace Dalvato.Go.Backend.Api
{
    public class ApiSession:SessionCore
    {
        public ApiSession(string forceSessionId, TimeSpan sessionCoreSlidingExpirationTime) 
            : base(forceSessionId)
        {
            UserActivityDetected();
            
            SetExpirationTime(sessionCoreSlidingExpirationTime);

            IsNew = true;
        }

        protected override void SpecializedLinkToUser(UserCore user)
        {
        }

        protected override void SpecializedReleaseUser()
        {
        }

        public bool IsNew { get; set; }
    }
}
