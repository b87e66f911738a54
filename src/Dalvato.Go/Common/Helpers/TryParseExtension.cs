/*
 * Parses strings into typed values without throwing. Every public overload funnels into one of two
 * GetPair helpers. Each helper picks a parser by the target type, catches any parse exception and
 * returns the value paired with a success flag. The overloads then return a nullable, substitute a
 * caller default, clamp into a range through Between, or record failure in a caller-held error
 * flag.
 */
using System;
using System.Globalization;
using Dalvato.Go.Common.DataTypes;
namespace Dalvato.Go.Common.Helpers
{
	public static class TryParseExtension
	{
		public static T? TryParse<T>(this string s, IFormatProvider provider = null) where T : struct
		{
			Pair<T, bool> pair = GetPair<T>(s, provider);
			return pair.SecondItem ? new T?(pair.FirstItem) : null;
		}

		public static T? TryParse<T>(this string s, T min, T max, IFormatProvider provider = null) where T : struct, IComparable<T>
		{
			T? t = s.TryParse<T>(provider);
			// Clamping runs only on a parsed value: with min 0 and max 100, "150" yields 100 and
			// "abc" yields null.
			return t.HasValue ? new T?(t.GetValueOrDefault().Between(min, max)) : null;
		}

		public static T TryParse<T>(this string s, T min, T max, T defaultIfError, ref bool error, IFormatProvider provider = null) where T : IComparable<T>
		{
			Pair<T, bool> pair = GetPair<T>(s, provider);
			// The flag is only ever set, never cleared, so one flag can be passed through several
			// parses and tested once at the end.
			error |= !pair.SecondItem;
			// A failed parse is clamped too, as default(T), but that value is then discarded in
			// favour of defaultIfError.
			T t = pair.FirstItem.Between(min, max);
			return pair.SecondItem ? t : defaultIfError;
		}

		public static T TryParse<T>(this string s, T min, T max, T defaultIfError, IFormatProvider provider = null) where T : IComparable<T>
		{
			bool error = false;
			return s.TryParse(min, max, defaultIfError, ref error, provider);
		}

		public static T TryParse<T>(this string s, T defaultIfError, IFormatProvider provider = null)
		{
			Pair<T, bool> pair = GetPair<T>(s, provider);
			return pair.SecondItem ? pair.FirstItem : defaultIfError;
		}

		public static T TryParse<T>(this string s, T defaultIfError, ref bool error, IFormatProvider provider = null)
		{
			Pair<T, bool> pair = GetPair<T>(s, provider);
			error |= !pair.SecondItem;
			return pair.SecondItem ? pair.FirstItem : defaultIfError;
		}

		public static object TryParse(this string s, Type type, object defaultIfError, ref bool error, IFormatProvider provider)
		{
			Pair<object, bool> pair = GetPair(s, type, provider);
			error |= !pair.SecondItem;
			return pair.SecondItem ? pair.FirstItem : defaultIfError;
		}

		/// <summary>
		/// Unlike the generic helper, this passes a null provider straight to the parsers, so they
		/// use the current culture. Enum names match ignoring case, and a type that matches no
		/// branch comes back as null with success true.
		/// </summary>
		private static Pair<object, bool> GetPair(string s, Type type, IFormatProvider provider)
		{
			object result = null;
			try
			{
				if (type.IsEnum)
				{
					result = Enum.Parse(type, s, true);
				}
				if (type == typeof(string))
				{
					result = s;
				}
				if (type == typeof(DateTime))
				{
					result = DateTime.Parse(s, provider);
				}
				if (type == typeof(TimeSpan))
				{
					result = TimeSpan.Parse(s);
				}
				if (type == typeof(byte))
				{
					result = byte.Parse(s, NumberStyles.Any, provider);
				}
				if (type == typeof(short))
				{
					result = short.Parse(s, NumberStyles.Any, provider);
				}
				if (type == typeof(int))
				{
					result = int.Parse(s, provider);
				}
				if (type == typeof(long))
				{
					result = long.Parse(s, NumberStyles.Any, provider);
				}
				if (type == typeof(decimal))
				{
					result = decimal.Parse(s, provider);
				}
				if (type == typeof(bool))
				{
					result = bool.Parse(s);
				}
			}
			catch
			{
				return new Pair<object, bool>(null, false);
			}
			return new Pair<object, bool>(result, true);
		}

		private static Pair<T, bool> GetPair<T>(string s, IFormatProvider provider)
		{
			object result = null;

            // A missing provider becomes the invariant culture, so "1.5" parses as one and a half
            // whatever the machine culture.
            if (provider == null)
            {
              provider = CultureInfo.InvariantCulture;
            }  
         
			try
			{
				// The checks are separate ifs, but at most one can match a given T. TimeSpan and
				// bool parsing ignore the provider.
				if (typeof(T) == typeof(DateTime))
				{
					result = DateTime.Parse(s, provider);
				}
				if (typeof(T) == typeof(TimeSpan))
				{
					result = TimeSpan.Parse(s);
				}
				if (typeof(T) == typeof(byte))
				{
					result = byte.Parse(s, NumberStyles.Any, provider);
				}
				if (typeof(T) == typeof(short))
				{
					result = short.Parse(s, NumberStyles.Any, provider);
				}
				if (typeof(T) == typeof(int))
				{
					// int uses the parser's default integer style rather than NumberStyles.Any, so
					// a thousands separator or currency sign fails here but passes for long.
					result = int.Parse(s, provider);
				}
				if (typeof(T) == typeof(long))
				{
					result = long.Parse(s, NumberStyles.Any, provider);
				}
				if (typeof(T) == typeof(decimal))
				{
					result = decimal.Parse(s, NumberStyles.Any, provider);
				}
				if (typeof(T) == typeof(double))
				{
					result = double.Parse(s, NumberStyles.Any, provider);
				}
				if (typeof(T) == typeof(bool))
				{
					result = bool.Parse(s);
				}
				if (typeof(T) == typeof(string))
				{
					result = s;
				}
			}
			catch
			{
				return new Pair<T, bool>(default(T), false);
			}
			// For an unlisted value type T the object stays null and counts as a failure.
			if (result == null && default(T) != null)
			{
				return new Pair<T, bool>(default(T), false);
			}
			// For a reference type other than string, result stays null and the cast returns null
			// reported as success.
			return new Pair<T, bool>((T)result, true);
		}
	}
}
