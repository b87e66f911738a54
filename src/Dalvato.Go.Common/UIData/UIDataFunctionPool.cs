/*
 * Provides validators with a shared shape: each takes the raw string, returns an ErrorCode and
 * passes a converted object through an out parameter. UIDataItem.Set calls a validator this way
 * and applies the converted object only when no error is reported. Failures report the single
 * VALIDATION_ERROR_CODE description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.UIData
{
	/// <summary>
	///     Validation function pool
	/// </summary>
	public static class UIDataFunctionPool
	{
		#region ReturnError Helpers

		/// <summary>
		/// ReturnError passes true with a description, and ReturnNoErrors passes false with none.
		/// The validators build every result through these two helpers.
		/// </summary>
		public static ErrorCode ReturnError(string errorDescription)
		{
			return new ErrorCode(true, errorDescription);
		}

		public static ErrorCode ReturnNoErrors()
		{
			return new ErrorCode(false, null);
		}

		#endregion

		#region Validation methods

		public static ErrorCode ValidateASCIIText(string valueAsString, out object valueAsObj)
		{
			// On failure the out value stays the boolean true, not the text. A null input throws
			// from IsASCII instead of returning an error.
			valueAsObj = true;
			if (!IsASCII(valueAsString))
			{
				return ReturnError(VALIDATION_ERROR_CODE);
			}

			valueAsObj = valueAsString;
			return ReturnNoErrors();
		}

		public static ErrorCode ValidateBoolean(string boolean, out object booleanAsObj)
		{
			return ValidateMappedItem(boolean, out booleanAsObj, UIDataAllowedMaps.BOOLEAN_MAP);
		}

		public static ErrorCode ValidateEmailAddresses(string addressesString, out object addressesAsObj)
		{
			addressesAsObj = null;

			var addresses = StringHelper.SplitWords(addressesString, EMAIL_ADDRESSES_SEPARATOR);
			// Empty entries are dropped, so only non-empty entries count toward the rule that at
			// least one address is required.
			addresses.RemoveAll(String.IsNullOrEmpty);
			if (addresses.Count == 0)
			{
				return ReturnError(VALIDATION_ERROR_CODE);
			}

			// Each entry must be ASCII and split on '@' into exactly two non-empty parts. "a@b"
			// passes, while "@b" and "a@@b" fail.
			if (addresses.Any(address => !IsEmailAddress(address)))
			{
				return ReturnError(VALIDATION_ERROR_CODE);
			}

			addressesAsObj = addresses;
			return ReturnNoErrors();
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here and also accepts numeric strings. A null or unknown
		/// value throws, which the catch turns into the validation error.
		/// </summary>
		public static ErrorCode ValidateEnum<T>(string enumAsString, out object validatedEnum)
		{
			try
			{
				validatedEnum = Enum.Parse(typeof(T), enumAsString, false);
				return ReturnNoErrors();
			}
			catch
			{
				validatedEnum = null;
				return new ErrorCode(true, VALIDATION_ERROR_CODE);
			}
		}

		/// <summary>
		/// Unlike ValidateEmailAddresses, no entries at all is not an error: the loop does nothing
		/// and an empty list is returned. The first invalid number returns its error, and the out
		/// value stays null.
		/// </summary>
		public static ErrorCode ValidatePhoneNumbers(string phoneNumbers, out object validatedPhoneNumbers)
		{
			var splittedNumbers = StringHelper.SplitWords(phoneNumbers, MULTIPLE_PHONE_NUMBERS_SEPARATORS);
			splittedNumbers.RemoveAll(String.IsNullOrEmpty);

			validatedPhoneNumbers = null;
			var validNumbers = new List<string>();
			foreach (string number in splittedNumbers)
			{
				object item;
				ErrorCode errorCode = ValidatePhoneNumber(number, out item);
				if (errorCode.IsError)
				{
					return errorCode;
				}

				// The stored item is the original text, including any leading '+' and commas.
				validNumbers.Add(item as string);
			}

			validatedPhoneNumbers = validNumbers;
			return ReturnNoErrors();
		}

		public static ErrorCode ValidateSingleEmailAddress(string addressString, out object addressAsObj)
		{
			addressAsObj = null;

			object addressAsObjs;
			ErrorCode errorCode = ValidateEmailAddresses(addressString, out addressAsObjs);
			if (errorCode.IsError)
			{
				return errorCode;
			}

			// Exactly one address is required, so "a@b;c@d" fails even though each address is
			// valid. On success the out value is that single string, not a list.
			if (((List<string>)addressAsObjs).Count != 1)
			{
				return ReturnError(VALIDATION_ERROR_CODE);
			}

			addressAsObj = ((List<string>)addressAsObjs)[0];
			return ReturnNoErrors();
		}

		public static ErrorCode ValidateTrueBoolean(string boolean, out object booleanAsObj)
		{
			return ValidateMappedItem(boolean, out booleanAsObj, UIDataAllowedMaps.BOOLEAN_TRUE_MAP);
		}

		#endregion

		#region Private static sub functions

		/// <summary>
		/// Any character with code 128 or higher makes the text non-ASCII.
		/// </summary>
		private const int ASCII_CHAR_LIMIT = 0x80;

		private const char EMAIL_ADDRESSES_SEPARATOR = ';';
		private const char EMAIL_ADDRESS_AT = '@';

		private const char MULTIPLE_PHONE_NUMBERS_SEPARATORS = ';';

		private const string START_OF_INTERNATIONAL_PHONE_NUMBER = "+";

		private const string VALIDATION_ERROR_CODE = "APP90000";

		private static bool IsASCII(string value)
		{
			foreach (char character in value.ToCharArray())
			{
				if (character >= ASCII_CHAR_LIMIT)
				{
					return false;
				}
			}

			return true;
		}

		private static bool IsEmailAddress(string value)
		{
			if (!IsASCII(value))
			{
				return false;
			}

			var splittedAddress = value.Split(EMAIL_ADDRESS_AT);
			return splittedAddress.Length == 2
				&& !String.IsNullOrEmpty(splittedAddress[0]) && !String.IsNullOrEmpty(splittedAddress[1]);
		}

		/// <summary>
		/// Only one leading "+" is removed. For example, "+39,02,1234" is checked as "39021234" and
		/// passes, while "12+3" fails.
		/// </summary>
		private static ErrorCode ValidatePhoneNumber(string valueAsString, out object validatedNumber)
		{
			validatedNumber = null;
			string valueIn = valueAsString;
			if (valueIn.StartsWith(START_OF_INTERNATIONAL_PHONE_NUMBER))
			{
				valueIn = valueIn.Remove(0, START_OF_INTERNATIONAL_PHONE_NUMBER.Length);
			}

			// Commas are removed before checking, so "+1,234" is checked as "1234". What remains
			// must be decimal digits only, of any length.
			valueIn = valueIn.Replace(",", "");

			// All returns true on an empty sequence, so inputs such as "+" or "," pass as valid
			// numbers.
			if (!valueIn.All(character => character >= '0' && character <= '9'))
			{
				return ReturnError(VALIDATION_ERROR_CODE);
			}

			validatedNumber = valueAsString;
			return ReturnNoErrors();
		}

		#endregion

		#region Generic helpers

		/// <summary>
		/// Looks the text up in the given map. When found, the out value is the mapped entry;
		/// otherwise it stays null and the validation error is returned.
		/// </summary>
		private static ErrorCode ValidateMappedItem<T>(string valueAsString, out object valueAsT, UIDataAllowedMap<T> map)
		{
			valueAsT = null;
			if (map.HasValue(valueAsString))
			{
				valueAsT = map.Get(valueAsString);
				return ReturnNoErrors();
			}

			return ReturnError(VALIDATION_ERROR_CODE);
		}

		#endregion
	}
}
