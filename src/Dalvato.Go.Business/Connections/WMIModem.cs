/*
 * Looks up modems in the local machine's WMI Win32_POTSModem class, matching either by modem name
 * or by the COM port they are attached to, and returns their port, caption, name or model. Each
 * public lookup first rebuilds the connection options and scope through EstablishConnection and
 * then runs one WQL select in that scope. The instance therefore holds only the scope from its
 * most recent lookup. String inputs are escaped before being placed between double quotes in the
 * query. Single-value lookups return the first match or an empty string, while list lookups
 * collect every match.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Dalvato.Go.Business.Connections
{
    public class WmiModem
    {
        /// <summary>
        /// Gets the COM port from a moden name.
        /// </summary>
        /// <param name="modemName">Name of the modem.</param>
        /// <returns></returns>
        public string GetComPortFromModemName(string modemName)
        {
            // Null user, password and domain leave the options without explicit credentials, so
            // the query runs as the current process identity against this machine.
            EstablishConnection(null, null, null, Environment.MachineName);
            // The name is escaped so that a backslash or double quote inside it cannot end the
            // quoted WQL literal early.
            string theQuery = "SELECT AttachedTo FROM Win32_POTSModem where Name =\"" + EscapeWqlValue(modemName) + "\"";
            SelectQuery query = new SelectQuery(theQuery);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(ConnectionScope, query))
            {
                searcher.Get();
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Returns from inside the loop, so only the first matching modem's port is
                    // used; if several modems share the name, the order WMI yields them in decides
                    // which one.
                    return obj["AttachedTo"].ToString();
                }
            }

            // Reached only when nothing matches, so callers test for an empty string rather than
            // null.
            return string.Empty;
        }

        /// <summary>
        /// Gets the caption and name from attached port according the Model
        /// </summary>
        /// <param name="comPortName">Name of the COM port.</param>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public List<string> GetCaptionAndNameFromAttachedPortAccordingModel(string comPortName, string model)
        {
            EstablishConnection(null, null, null, Environment.MachineName);
            // Both conditions must hold: a modem on the right port but with another model is not
            // listed.
            string theQuery = "SELECT Caption, Name FROM Win32_POTSModem where AttachedTo =\"" + EscapeWqlValue(comPortName) + "\" and Model = \"" + EscapeWqlValue(model) + "\"";
            List<string> captionList = new List<string>();
            SelectQuery query = new SelectQuery(theQuery);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(ConnectionScope, query))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Each entry is one formatted string carrying both values, for example
                    // Caption:<A> - Name:<B>, not two separate fields.
                    captionList.Add(string.Format("Caption:<{0}> - Name:<{1}>",
                        obj["Caption"], obj["Name"]));
                }
            }
            // An empty list, not null, when nothing matches.
            return captionList;
        }

        /// <summary>
        /// Gets the moden caption from attached port.
        /// </summary>
        /// <param name="comPort">The COM port.</param>
        /// <returns></returns>
        public string GetModemCaptionFromAttachedPort(string comPort)
        {
            EstablishConnection(null, null, null, Environment.MachineName);
            string theQuery = "SELECT Caption FROM Win32_POTSModem where AttachedTo =\"" + EscapeWqlValue(comPort) + "\"";
            SelectQuery query = new SelectQuery(theQuery);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(ConnectionScope, query))
            {
                searcher.Get();
                foreach (ManagementObject obj in searcher.Get())
                {
                    return obj["Caption"].ToString();
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Gets the name of the modem from attached port.
        /// </summary>
        /// <param name="comPort">The COM port.</param>
        /// <returns></returns>
        public string GetModemNameFromAttachedPort(string comPort)
        {
            EstablishConnection(null, null, null, Environment.MachineName);
            string theQuery = "SELECT Name FROM Win32_POTSModem where AttachedTo =\"" + EscapeWqlValue(comPort) + "\"";
            SelectQuery query = new SelectQuery(theQuery);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(ConnectionScope, query))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    return obj["Name"].ToString();
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Gets the modem name.
        /// </summary>
        /// <param name="comPort">The COM port.</param>
        /// <returns></returns>
        public List<string> GetModelNameFromAttachedPort(string comPort)
        {
            EstablishConnection(null, null, null, Environment.MachineName);
            string theQuery = "SELECT Model FROM Win32_POTSModem where AttachedTo =\"" + EscapeWqlValue(comPort) + "\"";
            List<string> resultList = new List<string>();

            SelectQuery query = new SelectQuery(theQuery);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(ConnectionScope, query))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Unlike the single-value port lookups, this collects every model on the port,
                    // so two modems attached to one port give two entries.
                    resultList.Add(obj["Model"].ToString());
                }
            }

            return resultList;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; the reverse order would double the
        /// backslashes just added for the quotes. For example, a"b becomes a\"b and c:\x becomes
        /// c:\\x. Null passes through unchanged.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        private void EstablishConnection(string userName, string password, string domain, string machineName)
        {
            // New options are built on every call, so credentials from an earlier call never carry
            // over.
            SetConnectionOptions();

            // Credentials are set only when a domain or user is given; with a user but a null
            // domain, the username becomes a backslash followed by the user, because null
            // concatenates as empty.
            if (domain != null || userName != null)
            {
                Options.Username = domain + "\\" + userName;
                Options.Password = password;
            }

            SetConnectionScope(machineName, Options);

        }
        private void SetConnectionOptions()
        {
            Options = new ConnectionOptions();
            Options.Impersonation = System.Management.ImpersonationLevel.Impersonate;
            Options.Authentication = System.Management.AuthenticationLevel.Default;
            Options.EnablePrivileges = true; //sets required privilege
        }
        /// <summary>
        /// Establishes a connection using the set Options. 
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="options">The options.</param>
        private void SetConnectionScope(string machineName, ConnectionOptions options)
        {
            ConnectionScope = new ManagementScope();
            ConnectionScope.Path = new ManagementPath(@"\\" + machineName + @"\root\CIMV2");
            ConnectionScope.Options = options;
            // Connect opens the scope immediately, so an access failure or unreachable namespace
            // raises an exception here, before any query runs, and it reaches the public caller.
            ConnectionScope.Connect();
        }

        /// <summary>
        /// Replaced on every lookup and read by the searcher right afterwards.
        /// </summary>
        private ManagementScope ConnectionScope { get; set; }
        private ConnectionOptions Options { get; set; }
    }
}
