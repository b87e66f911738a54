/*
 * Looks up modems in WMI's Win32_POTSModem class on the local machine and maps between a modem's
 * name, caption, model and the port it is attached to. Each public method first rebuilds and
 * connects the shared options and scope. It then runs a WQL SELECT whose quoted values pass
 * through EscapeWqlValue. Methods that return one string give the first match, or an empty string
 * when nothing matches. List methods collect every match and give an empty collection when none
 * match.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Dalvato.Go.Business.Connections
{
	public class WMIModem
	{
		/// <summary>
		/// EstablishConnection replaces both fields on every public call, so they hold only the
		/// latest connection.
		/// </summary>
		private ConnectionOptions options;
		private ManagementScope connectionScope;


		/// <summary>
		/// Returns the AttachedTo port of the first modem whose Name matches, or an empty string
		/// when none does.
		/// </summary>
		public string GetComPortFromModemName (string modemName)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = string.Format ("SELECT AttachedTo FROM Win32_POTSModem where Name =\"{0}\"", EscapeWqlValue (modemName));
			List<String> result = new List<string> ();
			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			answers.Get ();

			foreach (ManagementBaseObject oReturn in answers.Get ())
			{
			    return oReturn["AttachedTo"].ToString();
			}
			
			return string.Empty;
		}

		/// <summary>
		/// Returns the Caption of the first modem attached to comPort, or an empty string.
		/// </summary>
		public string GetModemCaptionFromAttachedPort (string comPort)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = @"SELECT Caption FROM Win32_POTSModem where AttachedTo =""" + EscapeWqlValue (comPort) + @"""";
			List<string> result = new List<string> ();
			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			answers.Get ();

			foreach (System.Management.ManagementBaseObject oReturn in answers.Get ())
			{
			    return oReturn["Caption"].ToString();
			}
			return string.Empty;
		}

		public string GetModemNameFromAttachedPort (string comPort)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = @"SELECT Name FROM Win32_POTSModem where AttachedTo =""" + EscapeWqlValue (comPort) + @"""";
			List<String> result = new List<string> ();
			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			foreach (System.Management.ManagementBaseObject oReturn in answers.Get ())
			{
			    return oReturn["Name"].ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Unlike GetModemNameFromAttachedPort, returns the Name of every modem on the port, as an
		/// array.
		/// </summary>
		internal string [] GetModemNamesFromAttachedPort (string comPort)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = @"SELECT Name FROM Win32_POTSModem where AttachedTo =""" + EscapeWqlValue (comPort) + @"""";
			List<String> result = new List<string> ();

			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			foreach (System.Management.ManagementBaseObject oReturn in answers.Get ())
			{
				result.Add (oReturn ["Name"].ToString ());
			}
			return result.ToArray ();
		}

		/// <summary>
		/// Collects the Model of each modem attached to the port.
		/// </summary>
		public List<String> GetModelNameFromAttachedPort (string comPort)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = @"SELECT Model FROM Win32_POTSModem where AttachedTo =""" + EscapeWqlValue (comPort) + @"""";
			List<String> result = new List<String> ();
			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			foreach (System.Management.ManagementBaseObject oReturn in answers.Get ())
			{
				result.Add (oReturn ["Model"].ToString ());
			}
			return result;
		}


		/// <summary>
		/// Filters on both port and model and formats each match: for example, caption X and name Y
		/// give "Caption:&lt;X&gt; - Name:&lt;Y&gt;".
		/// </summary>
		public List<String> GetCaptionAndNameFromAttachedPortAccordingModel (string comPortName, string model)
		{
			EstablishConnection (null, null, null, Environment.MachineName);
			string query = @"SELECT Caption, Name FROM Win32_POTSModem where AttachedTo =""" + EscapeWqlValue (comPortName) + @""" and Model = """ + EscapeWqlValue (model) + @"""";
			List<String> result = new List<string> ();
			SelectQuery s = new SelectQuery (query);
			ManagementObjectSearcher answers = new ManagementObjectSearcher (connectionScope, s);
			foreach (System.Management.ManagementBaseObject oReturn in answers.Get ())
			{
				result.Add (string.Format ("Caption:<{0}> - Name:<{1}>", oReturn ["Caption"].ToString (), oReturn ["Name"].ToString ()));
			}
			return result;
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped; in the other order, the backslash
		/// added before each quote would be doubled as well. For example, a"b\c becomes a\"b\\c.
		/// Null is returned as null, which the callers' concatenation and string.Format insert as
		/// an empty string.
		/// </summary>
		private static string EscapeWqlValue (string value)
		{
			if (value == null)
				return null;
			return value.Replace ("\\", "\\\\").Replace ("\"", "\\\"");
		}

        
        private void EstablishConnection(string userName,
                                         string password,
                                         string domain,
                                         string machineName)
        {
            SetConnectionOptions();
            if (null != domain || null != userName)
            {
                this.options.Username = domain + "\\" + userName;
                this.options.Password = password;
            }
            SetConnectionScope(machineName, this.options);
        }
        
        /// <summary>
        /// Starts from new options each time: impersonating the caller, using default
        /// authentication and enabling privileges.
        /// </summary>
        private void SetConnectionOptions()
        {
            this.options = new ConnectionOptions();
            this.options.Impersonation = ImpersonationLevel.Impersonate;
            this.options.Authentication = AuthenticationLevel.Default;
            this.options.EnablePrivileges = true;
        }
        
        private void SetConnectionScope(string machineName, ConnectionOptions options)
        {
            this.connectionScope = new ManagementScope();
            // With machine name HOST the path is \\HOST\root\CIMV2. Connect is not guarded, so its
            // exceptions reach the caller of the public method.
            this.connectionScope.Path = new ManagementPath("\\\\" + machineName + "\\root\\CIMV2");
            this.connectionScope.Options = options;
            this.connectionScope.Connect();
        }
	}
}
