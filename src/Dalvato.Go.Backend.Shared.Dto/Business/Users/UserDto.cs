/*
 * User account data with two computed password flags and a permission map keyed by permission id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Users
{
	public class UserDto
	{
		/// <summary>
		/// A sentinel password. When Password equals it exactly (case-sensitive), IsPasswordChanged
		/// is false, so an edit can keep the stored password.
		/// </summary>
		public const string LeavePasswordUnchanged = "LeAvEuNcHaNgEd";

		public int DefaultPage { get; set; }
		public string Description { get; set; }
		public int Id { get; set; }
		public bool IsAdministrator { get; set; }
		public bool IsEnabled { get; set; }
		public bool IsLoggedIn { get; set; }

		/// <summary>
		/// A null Password counts as changed: it becomes an empty string, which is not equal to the
		/// sentinel. This flag is not serialized.
		/// </summary>
		[JsonIgnore]
		public bool IsPasswordChanged => (Password ?? "").Equals(LeavePasswordUnchanged) ? false : true;

		public string LandingPageXml { get; set; }
		public string Name { get; set; }
		public string Password { get; set; }
		public string PasswordEncryption { get; set; }
		public DateTime? PasswordExpirationDate { get; set; }
		/// <summary>
		/// Recomputed on each read. Null never counts as expired. DateTime comparison ignores Kind,
		/// so a local-time value is compared as if it were UTC.
		/// </summary>
		public bool PasswordExpired => PasswordExpirationDate.HasValue ? PasswordExpirationDate.Value < DateTime.UtcNow : false;
		/// <summary>
		/// Get-only and created empty. Json.NET fills this existing dictionary when it
		/// deserializes, rather than replacing it.
		/// </summary>
		public Dictionary<int, bool> Permissions { get; } = new Dictionary<int, bool>();
		public int UserGroupId { get; set; }
		public string UserGroupName { get; set; }
	}
}
