using System;
using System.Linq;

namespace Dalvato.Go.Common.Web
{
    /// <summary>
    /// The names of the virtual accounts that the supervisor makes for its own services (the
    /// "Services" group with the "EWS Service" and "Algorithms" users, see Accounts): no stored
    /// user or group may take them, and their users log in only from this machine.
    /// </summary>
    public static class ReservedUserNames
    {
        private static readonly string[] VirtualUsers = { "EWS Service", "Algorithms" };
        private static readonly string[] VirtualGroups = { "Services" };

        public static bool IsVirtualUser(string name) => VirtualUsers.Contains(name, StringComparer.InvariantCultureIgnoreCase);

        public static bool IsVirtualGroup(string name) => VirtualGroups.Contains(name, StringComparer.InvariantCultureIgnoreCase);

        public static bool IsLocalOnly(string userName) => IsVirtualUser(userName);
    }
}
