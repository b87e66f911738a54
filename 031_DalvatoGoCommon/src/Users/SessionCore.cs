using System;

namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// A user session (web or API) kept by the Sessioneer. It expires when no activity has been
    /// seen for its sliding expiration time.
    /// </summary>
    public abstract class SessionCore
    {
        private DateTime _lastActivity;
        private TimeSpan _expirationTime;

        protected SessionCore(string forceSessionId)
        {
            SessionId = forceSessionId ?? Guid.NewGuid().ToString("N");
        }

        public string SessionId { get; }

        public UserCore LinkedUser { get; private set; }

        public bool IsExpired
        {
            get { return DateTime.Now - _lastActivity > _expirationTime; }
        }

        public void UserActivityDetected()
        {
            _lastActivity = DateTime.Now;
        }

        public void SetExpirationTime(TimeSpan slidingExpirationTime)
        {
            _expirationTime = slidingExpirationTime;
        }

        public void LinkToUser(UserCore user)
        {
            LinkedUser = user;
            SpecializedLinkToUser(user);
        }

        public void ReleaseUser()
        {
            SpecializedReleaseUser();
            LinkedUser = null;
        }

        protected abstract void SpecializedLinkToUser(UserCore user);

        protected abstract void SpecializedReleaseUser();
    }
}
