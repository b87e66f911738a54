/*
 * Gives the SMTP code its shared vocabulary: protocol command names, a combinable set of
 * authentication schemes and delegate shapes for auth steps and per-text processing. It also holds
 * stateless helpers that turn text into size-limited UTF-8 or Base64 pieces. SMTPSession is built
 * once from a Message and then carries its recipients together with settable fields for the
 * offered AUTH methods and the STARTTLS request.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace Dalvato.Go.Routing.Common
{
    internal enum Commands
    {
        HELO, MAIL, RCPT, DATA, RSET, VRFY, EXPN, NOOP, QUIT, // RFC 821
        EHLO, TURN, SEND, SOML, SAML, HELP,                   // RFC 821, 1869, 1985
        ATRN,                                                 // RFC 2645
        AUTH,                                                 // RFC 2554
        /// <summary>
        /// _8BITMIME has a leading underscore only because a C# identifier cannot begin with a
        /// digit.
        /// </summary>
        CHUNKING, DSN, ETRN, PIPELINING, SIZE, _8BITMIME,     // RFC 1830, 1891, 1985, 1652
        STARTTLS
    }
    public delegate string AuthStepFunction(SMTPConfiguration conf, string challenge);
    /// <summary>
    /// Values are powers of two so several can be held together, e.g. Plain | Login = 6; None (0)
    /// means no method.
    /// </summary>
    [Flags]
    internal enum AuthMethod 
    { 
        None = 0, 
        Free = 1, 
        Plain = 2, 
        Login = 4, 
        DigestMD5 = 8, 
        CramMD5 = 16 
    }
    internal delegate bool SMTPProcessFunction(string text, Message message, SMTPConfiguration configuration, SMTPSession session);
    public static class UTF8Codec
    {
        /// <summary>
        /// Encodes text as UTF-8 and cuts it into chunks: before each character, a chunk already
        /// holding maxChunkSize - 6 bytes or more is closed, so for maxChunkSize above 6 no chunk
        /// exceeds maxChunkSize - 3, as a character adds at most 4 bytes. Example: maxChunkSize 10
        /// and "abcdef" give "abcd" and "ef"; empty text gives one empty array.
        /// </summary>
        public static List<byte[]> ToUTF8(string text, int maxChunkSize)
        {
            var globalResult = new List<byte[]>();
            var result = new List<byte>();

            var chars = text.ToCharArray();
            var counter = 0;
            for (var c = 0; c < chars.Length; c++)
            {
                var currChar = chars[c];
                // A valid surrogate pair is taken as one unit, advancing c past both halves, so no
                // character is split between chunks.
                var unit = (char.IsHighSurrogate(currChar) && c + 1 < chars.Length && char.IsLowSurrogate(chars[c + 1])) ? new string(new[] { currChar, chars[++c] }) : currChar.ToString();
                if (counter >= maxChunkSize - 6)
                {
                    globalResult.Add(result.ToArray());
                    result = new List<byte>();
                    counter = 0;
                }
                var twoBytes = UTF8Encoding.UTF8.GetBytes(unit);
                for (var i=0; i < twoBytes.Length; i++)
                {
                    result.Add(twoBytes[i]);
                    ++counter;
                }
            }
            globalResult.Add(result.ToArray());
            return globalResult;
        }
        /// <summary>
        /// Unlike ToUTF8, the whole text is encoded first and then cut at plain byte boundaries, so
        /// a multi-byte character can straddle two pieces; each piece is Base64-encoded on its own,
        /// and empty text yields an empty list.
        /// </summary>
        public static List<string> ToUTF8AndB64(string text, int maxChunkSize)
        {
            var chars = text.ToCharArray();
            var result = new List<byte>();
            var globalResult = new List<string>();

            for (var c = 0; c < chars.Length; c++)
            {
                var currChar = chars[c];
                var unit = (char.IsHighSurrogate(currChar) && c + 1 < chars.Length && char.IsLowSurrogate(chars[c + 1])) ? new string(new[] { currChar, chars[++c] }) : currChar.ToString();
                var twoBytes = UTF8Encoding.UTF8.GetBytes(unit);
                for (var i = 0; i < twoBytes.Length; i++)
                {
                    result.Add(twoBytes[i]);
                }
            }

            // remember that each 4 b64 chars translate to 3 chars les..
            maxChunkSize = (maxChunkSize * 3) / 4;

            var currResult = new List<byte>();
            var actualData = result.ToArray();
            int actualDataLength = actualData.Length;
            int dataCounter = 0;
            while (dataCounter < actualDataLength)
            {
                currResult.Clear();
                while (dataCounter < actualDataLength && currResult.Count < maxChunkSize)
                {
                    currResult.Add(actualData[dataCounter++]);
                }
                var currText = currResult.ToArray();
                var b64 = Base64Codec.ToBase64(currText);
                var sz = b64.Length;
                var b64Chars = new char[sz];
                for (int i = 0; i < sz; i++)
                {
                    b64Chars[i] = (char)b64[i];
                }
                globalResult.Add(new string(b64Chars));
            }
            return globalResult;
        }
    }

    /// <summary>
    /// What one SMTP session learns and needs: the recipients of the message (separated by ';'),
    /// the AUTH methods the server offers and whether STARTTLS is to be asked for.
    /// </summary>
    public class SMTPSession
    {
        public SMTPSession(Message message)
        {
            // Null or empty entries from the ';' split are dropped, so every recipient is
            // non-empty.
            Recipients = StringHelper.SplitWords(message.Recipient, new[] { ';' });
            Recipients.RemoveAll(string.IsNullOrEmpty);
        }

        public List<string> Recipients { get; }
        internal AuthMethod AvailableAuthMethods { get; set; }
        public bool TLSStatusRequest { get; set; }
    }
}
