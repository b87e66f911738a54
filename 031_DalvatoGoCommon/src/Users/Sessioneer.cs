using System.Collections.Generic;

namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// Keeps every open session by its id. An expired session is dropped when it is asked for.
    /// </summary>
    public sealed class Sessioneer
    {
        private readonly object _synch = new object();
        private readonly Dictionary<string, SessionCore> _sessions = new Dictionary<string, SessionCore>();

        private Sessioneer() { }

        public static Sessioneer Instance { get; } = new Sessioneer();

        public void AddSession(SessionCore session)
        {
            lock (_synch) _sessions[session.SessionId] = session;
        }

        /// <summary>
        /// Null for an unknown, expired or other-typed session.
        /// </summary>
        public T GetSession<T>(string sessionId) where T : SessionCore
        {
            if (sessionId == null) return null;
            lock (_synch)
            {
                if (!_sessions.TryGetValue(sessionId, out SessionCore session)) return null;
                if (session.IsExpired)
                {
                    _sessions.Remove(sessionId);
                    return null;
                }
                return session as T;
            }
        }
    }
}
