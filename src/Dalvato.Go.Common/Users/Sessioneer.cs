using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// Keeps the open sessions by id and logs users in to them.
    /// </summary>
    public sealed class Sessioneer
    {
        private readonly Dictionary<string, SessionCore> _sessions = new Dictionary<string, SessionCore>();

        private Sessioneer()
        {
        }

        public static Sessioneer Instance { get; } = new Sessioneer();

        /// <summary>
        /// Finds a user by the name given at login; set by the program that holds the accounts.
        /// With none set, no user is found.
        /// </summary>
        public Func<string, UserCore> UserFinder { get; set; }

        /// <summary>
        /// The sessions with a user logged in.
        /// </summary>
        public List<SessionCore> OpenedSessions
        {
            get
            {
                lock (_sessions)
                    return _sessions.Values.Where(s => s.State == SessionState.Valid).ToList();
            }
        }

        public int OpenedServiceSessions => OpenedSessions.Count(s => s.LinkedUser?.IsVirtual == true);

        public int OpenedNonServiceSessions => OpenedSessions.Count(s => s.LinkedUser?.IsVirtual == false);

        public void AddSession(SessionCore session)
        {
            lock (_sessions)
                _sessions[session.SessionId] = session;
        }

        /// <summary>
        /// The session with the given id if it is of type <typeparamref name="T"/> and still
        /// alive; an expired one is closed and forgotten.
        /// </summary>
        public T GetSession<T>(string sessionId) where T : SessionCore
        {
            if (sessionId == null)
                return null;

            SessionCore session;
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(sessionId, out session))
                    return null;
                if (session.IsClosed || session.IsExpired)
                {
                    _sessions.Remove(sessionId);
                    session.Close();
                    return null;
                }
            }
            return session as T;
        }

        public AuthenticationResults AuthenticateSession(string userName, string password, SessionCore session, bool? isPasswordEncrypted, ref UserCore user)
        {
            return AuthenticateSession(userName, password, session, isPasswordEncrypted ?? false, out user);
        }

        /// <summary>
        /// Logs the named user in to <paramref name="session"/>. When the user is already logged in
        /// with another live session, <paramref name="user"/> is still given, so that the caller can
        /// force it out and try again.
        /// </summary>
        public AuthenticationResults AuthenticateSession(string userName, string password, SessionCore session, bool isPasswordEncrypted, out UserCore user)
        {
            user = UserFinder?.Invoke(userName);
            if (user == null)
                return AuthenticationResults.WrongUsername;
            if (!user.IsEnabled)
                return AuthenticationResults.DisabledUser;
            if (!user.IsPasswordCorrect(password, isPasswordEncrypted))
                return AuthenticationResults.WrongPassword;

            SessionCore current = user.LinkedSession;
            if (current != null && current != session && current.State == SessionState.Valid)
                return AuthenticationResults.AlreadyLoggedIn;

            current?.ReleaseUser();
            AddSession(session);
            session.LinkToUser(user);
            return AuthenticationResults.Succeded;
        }
    }
}
