using System;
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// URL Encode class uses to encode a string that would violate an illegal character in a URL
    /// is traduced in a string that ressemble to its code ASCII preceded by the % character ( # escape character )
    /// </summary>
    public static class URLEncode
    {
        #region URLEncoding Variables
        /// <summary>
        /// ASCII Limit
        /// </summary>
        private const int ASCII_LIMIT = 128;

        /// <summary>
        /// Extended ASCII Limit
        /// </summary>
        private const int EASCII_LIMIT = 256;

        /// <summary>
        /// List of first 32 control characters
        /// </summary>
        private const int FIRST_32_CONTROL_CHARS = 32;

        /// <summary>
        /// List of Reserved Characters that needs to be encoded
        /// </summary>
        private static bool[] _urlEncodeReservedChars;

        static URLEncode()
        {
            // The reserved table is built once, before any Encode call can index it.
            CreateDictionary();
        }

        /// <summary>
        /// table of reserved Url caracters
        /// </summary>
        static char[] URL_ENCODE_RESERVED_CHARS_MAP = new char[] {
                                                                    '!', '*', '\'', '(', ')', ';', ':', '@', '&', '=', '+', '$',
                                                                    ',', '/', '?', '%', '#', '[', ']', ' ', '"', '<',
                                                                    '>', '{', '}', '|', '^', '~', '`', (char)0x7f
                                                                 };
        #endregion

        #region Public methodes
        /// <summary>
        /// Encode a string that would violate an illegal character in a URL
        /// and returns a string that ressemble to its code ASCII preceded by the % character ( # escape character )
        /// </summary>
        /// <param name="text">text we have to encode</param>
        /// <param name="allowUTF8">defines if we have to control the encoding or not</param>
        /// <returns>an encode string that can be used in URL</returns>
        public static string Encode(string text, bool allowUTF8)
        {
            // A null text throws here. An empty text returns an empty string.
            char []charArray = text.ToCharArray();
            string encodedText = string.Empty;
            
            for (int i = 0; i < charArray.Length; i++)
            {
                char my_char = charArray[i];
                string encodedChar = null;
                
                // Characters from 256 up are either UTF-8 percent-encoded or, when allowUTF8 is
                // false, make the whole result null.
                if (my_char >= EASCII_LIMIT)
                {
                    if (allowUTF8)
                    {
                         if (char.IsHighSurrogate(my_char) && i + 1 < charArray.Length && char.IsLowSurrogate(charArray[i + 1]))
                         {
                             encodedChar = "";
                             foreach (byte b in Encoding.UTF8.GetBytes(charArray, i, 2))
                             {
                                 encodedChar += PercentEncode(b);
                             }
                             i++;
                         }
                         else
                         {
                             encodedChar = EncodeUTF8Char(my_char);
                         }
                    }
                    else // wrong UTF8 encoding
                    {                        
                        // Any single character that cannot be encoded voids the entire string
                        // rather than being skipped.
                        return null;
                    }
	            	
                }
                else
                {
                     encodedChar = EncodeEASCIIChar(my_char);
                }
                
                if (encodedChar == null) // wrong EASCII encoding
                {
                    return null;
                }
                encodedText += encodedChar;
            }

            return encodedText;

        }
        #endregion

        #region Private methodes
        /// <summary>
        /// Encode a UTF8 char that would violate an illegal character in a URL
        /// and returns a string that ressemble to its code ASCII preceded by the % character ( # escape character )
        /// </summary>
        /// <param name="utf8Char">UTF8 character we have to encode</param>
        /// <returns>an encode string that can be used in URL</returns>
        private static string EncodeUTF8Char(Char utf8Char)
        {
            // get UTF8 code
            byte[] byteArray = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, new byte[] { (byte)(utf8Char & 0xFF), (byte)(utf8Char >> 8) });

            // create string with all utf8 encoded bytes
            string encodedString = "";
            foreach (byte b in byteArray)
            {
               encodedString += PercentEncode(b);
            }

            return encodedString;
        }

        /// <summary>
        /// Encode a Extended char that would violate an illegal character in a URL
        /// and returns a string that ressemble to its code ASCII preceded by the % character ( # escape character )
        /// </summary>
        /// <param name="easciiChar">Extended ASCII character we have to encode</param>
        /// <returns>an encode string that can be used in URL</returns>
        private static string EncodeEASCIIChar(Char easciiChar)
        {
            // Reached only with values below 256, because Encode routes 256 and above elsewhere,
            // so this null branch does not fire from Encode.
            if (easciiChar > EASCII_LIMIT) // not an EASCII Char, out of range
            {
                return null;
            }
            
            // Everything from 128 to 255 and every control char below 32 is escaped as one byte,
            // not UTF-8. The reserved lookup is indexed only after those checks, so its 128-entry
            // table is never overrun.
            if (easciiChar >= ASCII_LIMIT || easciiChar < FIRST_32_CONTROL_CHARS || _urlEncodeReservedChars[easciiChar])
            {
                return PercentEncode((byte)easciiChar);
            }

            return easciiChar.ToString();
        }

        /// <summary>
        /// return a % char followed with the hexadecimal code ASCII or the caractere that may be 
        /// not recognize in a URL characters
        /// </summary>
        /// <param name="myByte"> ascii code</param>
        /// <returns>%hexadecimal ascii code</returns>
        private static string PercentEncode(byte myByte)
        {
            // Each byte becomes '%' followed by its hex digits, with the case chosen by the
            // helper's flag.
            return "%" + StringHelper.ByteHexSequenceToHexString(new byte[] { myByte }, false);
        }

        /// <summary>
        /// Create the Dictionary or the list of the reserved character to convert with URLEncode class
        /// </summary>
        private static void CreateDictionary()
        {
            // Sized to the 7-bit range, so every reserved char, including 0x7F, must be below 128.
            _urlEncodeReservedChars = new bool[ASCII_LIMIT];

            foreach(char item in URL_ENCODE_RESERVED_CHARS_MAP)
            {
                _urlEncodeReservedChars[item] = true;
            }
        }
        #endregion
    }
}
