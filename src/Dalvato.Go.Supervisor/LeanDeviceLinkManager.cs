using System;

using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Supervisor
{
	public class LeanDeviceLinkManager
	{
		/// <summary>
		/// Scheme matching relies on Uri lower-casing the scheme, so entries must stay lower case.
		/// </summary>
		public readonly string[] AllowedUrlSchemes =
		{
			Uri.UriSchemeHttps,
			Uri.UriSchemeHttp,
			Uri.UriSchemeMailto,
			"callto",
			"tel",
		};

		public bool ValidateLink(string url)
		{
			// If the URL is relative, it has to follow the strict relative schema "/something".
			if (url.StartsWith("/"))
			{
				if (url.StartsWith("//"))
				{
					return false;
				}

				return Uri.TryCreate(url, UriKind.Relative, out _);
			}

			// For absolute URLs, only allow known schemes.
			return Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
				&& AllowedUrlSchemes.ContainsInvariant(uri.Scheme);
		}
	}

}
