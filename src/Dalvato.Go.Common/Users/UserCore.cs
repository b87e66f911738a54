using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// The part of a user that sessions deal with: its name, whether it may log in, how its password
    /// is checked, and the session it is logged in with.
    /// </summary>
    public abstract class UserCore : IActor
    {
        protected UserCore()
        {
        }

        protected UserCore(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// True for the service accounts the program makes itself; their sessions count as service
        /// sessions.
        /// </summary>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// The session this user is logged in with, or null.
        /// </summary>
        public SessionCore LinkedSession { get; internal set; }

        public bool IsLoggedIn => LinkedSession != null && LinkedSession.State == SessionState.Valid;

        /// <summary>
        /// Raised when the user is forced out of its session; the argument is who forced it.
        /// </summary>
        public event EventHandler<EventArgs<IActor>> ForcedToLogout;

        /// <summary>
        /// Checks the password given at login; an encrypted one is in the form the user stores.
        /// </summary>
        public abstract bool IsPasswordCorrect(string password, bool isPasswordEncrypted);

        /// <summary>
        /// Ends the user's session, if any.
        /// </summary>
        public void Logout()
        {
            SessionCore session = LinkedSession;
            LinkedSession = null;
            session?.ReleaseUser();
        }

        /// <summary>
        /// Tells the listeners that <paramref name="actor"/> forces this user out, then ends its
        /// session.
        /// </summary>
        public void ForceLogout(IActor actor)
        {
            ForcedToLogout?.Invoke(this, new EventArgs<IActor>(actor));
            Logout();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
