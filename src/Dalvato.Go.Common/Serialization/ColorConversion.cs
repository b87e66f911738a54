using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Dalvato.Go.Common.Serialization
{
	/// <summary>
	///     Converts <see cref="Color" /> instances to strings (i.e.: "#FFFFFFFF") and vice versa.
	/// </summary>
	public static class ColorConversion
	{
		/// <summary>
		///     Converts an <see cref="Color" /> to an Html-like string (i.e.: "#FFFFFFFF", where the RGBA components are present
		///     using lowercase hex digits).
		/// </summary>
		/// <param name="color">The <see cref="Color" /> to convert.</param>
		public static string ToHtml(this Color color)
		{
#pragma warning disable RECS0018
			// Component order is R, G, B, then A last, not ARGB; opaque white gives "#ffffffff".
			return String.Format("#{0:x2}{1:x2}{2:x2}{3:x2}", color.R, color.G, color.B, color.A);  // By default assume CultureInfo.CurrentCulture for locale, but it's not significant.
#pragma warning restore RECS0018
		}

		/// <summary>
		///     Parses a string that represents a <see cref="Color" /> in #RRGGBB or #RRGGBBAA form. The digits of the string need
		///     to be
		///     valid hexidecimal digits, and the '#' token is mandatory.
		/// </summary>
		/// <param name="text">The string to attempt to convert.</param>
		/// <returns>
		///     An <see cref="Color" /> instance with the converted value on success, otherwise an
		///     <see cref="Color.Empty" /> instance.
		/// </returns>
		public static Color FromHtml(this string text)
		{
#pragma warning disable EXS1003.UseValidationMethods
			// The regex guarantees the '#' and 6 or 8 hex digits, so the byte.Parse calls below
			// cannot throw.
			if (!CanConvert(text))
				return Color.Empty;
#pragma warning restore EXS1003.UseValidationMethods

			string html = text.Substring(1);

			// By default assume CultureInfo.CurrentCulture for locale, but it's not significant.
#pragma warning disable RECS0018
			byte r = byte.Parse(html.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(html.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(html.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

			// Length 9 is '#' plus 8 digits; the 7-character form is made fully opaque, e.g.
			// "#102030" gives alpha 255.
			if (text.Length != 9)
				return Color.FromArgb(255, r, g, b);

			byte a = byte.Parse(html.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
#pragma warning restore RECS0018

			return Color.FromArgb(a, r, g, b);
		}

		/// <summary>
		///     Checks if a conversion would be possible <b>without exceptions</b>.
		/// </summary>
		/// <param name="text">The string to check.</param>
		/// <returns>Whether <see cref="FromHtml(string)" /> and <see cref="TryParse(string)" /> would be successful.</returns>
		public static bool CanConvert(string text)
		{

			// Null is checked first because Regex.IsMatch throws on a null input.
			return text != null && HexColor3Or4BytesStartingWithPoundRegex.IsMatch(text);
		}
		/// <summary>
		///     Tries to parse a string into a <see cref="Color" />, and, if not successful, uses <see cref="Color.Empty" />.
		/// </summary>
		/// <param name="text">The string to attempt to convert.</param>
		/// <returns>
		///     The <see cref="Color" /> corresponding to the specified value, on success; <see cref="Color.Empty" /> if conversion
		///     is not possible.
		/// </returns>
		public static Color TryParse(string text)
		{
			return TryParse(text, Color.Empty);
		}

		/// <summary>
		///     Tries to parse a string into a <see cref="Color" />, and, if not successful, uses a fallback value.
		/// </summary>
		/// <param name="text">The string to attempt to convert.</param>
		/// <param name="fallbackColor">The <see cref="Color" /> value to use if the conversion fails.</param>
		/// <returns>The <see cref="Color" /> corresponding to the specified value;, on success; <paramref name="fallbackColor" /> if conversion is not possible.</returns>
		public static Color TryParse(string text, Color fallbackColor)
		{

			// CanConvert already runs inside FromHtml, so this check only chooses the fallback
			// instead of Color.Empty.
			return !CanConvert(text) ? fallbackColor : FromHtml(text);
		}

		#region Private static fields

		/// <summary>
		/// Anchored at both ends, so no leading or trailing text, including whitespace, is
		/// accepted; 3-digit shorthand is not.
		/// </summary>
		private static readonly Regex HexColor3Or4BytesStartingWithPoundRegex = new Regex("^#[a-fA-F0-9]{6}([a-fA-F0-9]{2})?$");
		#endregion
	}
}
