using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// A client's session (web page or Web API), known to the <see cref="Sessioneer"/> by its id. It
    /// expires when no activity is seen for its expiration time.
    /// </summary>
    public abstract class SessionCore
    {
        private readonly object _synchronization = new object();
        private DateTime _lastActivity = DateTime.Now;
        private TimeSpan _expirationTime = TimeSpan.FromMinutes(20);

        protected SessionCore(string forceSessionId)
        {
            SessionId = string.IsNullOrEmpty(forceSessionId) ? Guid.NewGuid().ToString() : forceSessionId;
        }

        public string SessionId { get; }

        public UserCore LinkedUser { get; private set; }

        public bool IsAutheticated => LinkedUser != null && !IsClosed && !IsExpired;

        public bool IsClosed { get; private set; }

        public bool IsExpired
        {
            get
            {
                lock (_synchronization)
                    return DateTime.Now - _lastActivity > _expirationTime;
            }
        }

        public DateTime? LoginTimestamp { get; private set; }

        /// <summary>
        /// The page the client was last shown, serialised by the web pages.
        /// </summary>
        public string CurrentNavigationInfo { get; set; }

        public SessionState State
        {
            get
            {
                if (IsClosed)
                    return SessionState.Ended;
                if (IsExpired)
                    return SessionState.Closing;
                return LinkedUser == null ? SessionState.CreatedAndNotOpened : SessionState.Valid;
            }
        }

        /// <summary>
        /// Restarts the expiration time.
        /// </summary>
        public void UserActivityDetected()
        {
            lock (_synchronization)
                _lastActivity = DateTime.Now;
        }

        public void SetExpirationTime(TimeSpan expirationTime)
        {
            lock (_synchronization)
                _expirationTime = expirationTime;
        }

        /// <summary>
        /// Brings the session's state up to date: an expired session is closed, its user released.
        /// </summary>
        public void CheckState()
        {
            if (!IsClosed && IsExpired)
                Close();
        }

        /// <summary>
        /// Logs the linked user out and ends the session for good.
        /// </summary>
        public void Close()
        {
            ReleaseUser();
            IsClosed = true;
        }

        internal void LinkToUser(UserCore user)
        {
            LinkedUser = user;
            user.LinkedSession = this;
            LoginTimestamp = DateTime.Now;
            UserActivityDetected();
            SpecializedLinkToUser(user);
        }

        internal void ReleaseUser()
        {
            UserCore user = LinkedUser;
            if (user == null)
                return;
            LinkedUser = null;
            if (user.LinkedSession == this)
                user.LinkedSession = null;
            SpecializedReleaseUser();
        }

        protected abstract void SpecializedLinkToUser(UserCore user);

        protected abstract void SpecializedReleaseUser();
    }
}
