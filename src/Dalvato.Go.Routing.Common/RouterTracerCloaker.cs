/*
 * Marks text with a recognisable prefix that carries a reason, and later recognises and strips
 * that prefix from the text's byte form. The static constructor builds the prefix once: a start
 * character, a divider, a GUID created per process and another divider. It keeps the prefix both
 * as a string for Cloak and as bytes for DeCloak. Cloak prepends the prefix, the reason and a
 * divider. DeCloak compares the prefix byte by byte, reads the reason up to the next divider and
 * leaves only the remaining payload in the array. Because the GUID is new on each run, only text
 * cloaked in the same process is recognised.
 */
using System;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
    {
    public static class RouterTracerCloaker
        {
        #region Constants
        private static byte[] FULL_CLOAKING_PREAMBLE;
        private static String FULL_CLOAKING_PREAMBLE_AS_STRING;

        private const char PREAMBLE_START = (char)(4);
        private const char BLOCK_DIVIDER = (char)(23);

        private static Guid CLOAKING_GUID = Guid.NewGuid();
        #endregion

        #region Ctros
        static RouterTracerCloaker()
            {
            FastStringBuilder sB = new FastStringBuilder();

            // Identify a cloaking fragment beginning
            sB.Append(PREAMBLE_START);
            sB.Append(BLOCK_DIVIDER);

            // Ideintify the cloaking fragment "type". This one is a GUID
            sB.Append(CLOAKING_GUID.ToString());
            sB.Append(BLOCK_DIVIDER);

            FULL_CLOAKING_PREAMBLE_AS_STRING = sB.ToString();
            FULL_CLOAKING_PREAMBLE = StringHelper.CutStringToASCII(FULL_CLOAKING_PREAMBLE_AS_STRING);
            }
        #endregion

        #region Interface
        /// <summary>
        /// Example: Cloak("body", "reason") returns the prefix, then "reason", a divider and
        /// "body".
        /// </summary>
        public static String Cloak(String toBeCloaked, String cloakingMessage)
            {
            Cloak(ref toBeCloaked, cloakingMessage);
            return toBeCloaked;
            }

        public static void Cloak(ref String toBeCloaked, String cloakingMessage)
            {
            FastStringBuilder sB = new FastStringBuilder();
            sB.Append(FULL_CLOAKING_PREAMBLE_AS_STRING);
            sB.Append(cloakingMessage);
            sB.Append(BLOCK_DIVIDER);

            sB.Append(toBeCloaked);
            toBeCloaked = sB.ToString();
            }

        /// <summary>
        /// Returns false and leaves the array untouched when it is shorter than the prefix or
        /// differs from it. Otherwise each reason byte is read as one char.
        /// </summary>
        public static bool DeCloak(ref byte[] toBeChecked, out String cloakingMessage)
            {
            cloakingMessage = null;
            if (toBeChecked.Length < FULL_CLOAKING_PREAMBLE.Length)
                return false;

            // Recognised an activated cloaking
            int index = 0;
            for (index = 0; index < FULL_CLOAKING_PREAMBLE.Length; index++)
                {
                if (toBeChecked[index] != FULL_CLOAKING_PREAMBLE[index])
                    return false;
                }

            // Get description
            FastStringBuilder asChars = new FastStringBuilder();
            asChars.AppendLine("*** CloakedMessage ***");
            asChars.AppendLine("Reason for cloaking:");
            for (; index < toBeChecked.Length; index++)
                {
                char c = (char)toBeChecked[index];
                if (c == BLOCK_DIVIDER)
                    {
                    // Jump the block divider and break off as the rest is original message
                    ++index;
                    break;
                    }
                asChars.Append(c);
                }
            asChars.AppendLine("");
            cloakingMessage = asChars.ToString();

            // Here we copy back into the byte[] with exclusion of the cloaking message (value for it is one tech b)
            byte[] retVal = new byte[0];
            if (index < toBeChecked.Length)
                {
                retVal = new byte[toBeChecked.Length - index];
                Array.Copy(toBeChecked, index, retVal, 0, retVal.Length);
                }
            toBeChecked = retVal;
            return true;
            }
        #endregion
        }
    }
