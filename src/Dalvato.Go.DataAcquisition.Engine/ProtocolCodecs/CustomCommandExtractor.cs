/*
 * Turns textual command patterns into virtual memory addresses. Each pattern string is a
 * comma-separated list of tokens. A hex token up to 0xFF becomes a CpbFixedByte, and any other
 * token is offered in turn to the entries of RAW_ACCESS_PATTERN_BUILDERS until one parses it.
 * GetVirtualMemoryAddress takes paired sending and receiving pattern strings, slot 0 for reading
 * and slot 1 for writing, and builds a read-only or write-only address from whichever single slot
 * is filled. Any token that cannot be parsed makes the whole result null.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Common;
    using Dalvato.Go.Constants.Enums;
    using Drivers.MemoryAddresses;
    using System;
    using static Dalvato.Go.Common.Helpers.StringConversions;

    public class CustomCommandExtractor
    {
        /// <summary>
        /// Keyword parsers are tried in array order, and the first entry whose Parse returns a
        /// brick wins. Each entry names the brick type, its keyword constant and an optional
        /// parameter name. Bricks that need a value also get a delegate that applies the parameter
        /// text to the new brick.
        /// </summary>
        private static readonly RawAccessCoordinatesBuilderItem[] RAW_ACCESS_PATTERN_BUILDERS = new RawAccessCoordinatesBuilderItem[]
        {
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbCrcMicronet),
                Constants.CPB.CRC_MICRONET,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbCrcModbus),
                Constants.CPB.CRC_MODBUS,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbIgnoreSize),
                Constants.CPB.IGNORE_SIZE,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbLengthMicronet),
                Constants.CPB.LENGTH_MICRONET,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbDataExtraction),
                Constants.CPB.DATA_EXTRACTION,
                Constants.CPB.DATA_INDEX,
                delegate (CustomPatternBrick brickToBuild, string paramString)
                {
                    // The parameter must be an unsigned decimal; a failed parse makes the delegate
                    // return false.
                    uint? nullable = paramString.FromUnsignedDecimalToUInt32();
                    if (!nullable.HasValue)
                    {
                        return false;
                    }
                    int? num = (int)nullable.Value;
                    ((CpbDataExtraction)brickToBuild).DataIndex = num.Value;
                    return true;
                }
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbIgnoreByte),
                Constants.CPB.IGNORE_BYTE,
                Constants.CPB.NUMBER_OF_IGNORED_BYTES, 
                delegate (CustomPatternBrick brickToBuild, string paramString)
                {
                    // Same decimal parsing as the data-index entry, applied to the skip count.
                    uint? nullable = paramString.FromUnsignedDecimalToUInt32();
                    if (!nullable.HasValue)
                    {
                        return false;
                    }
                    int? num = (int)nullable.Value;
                    ((CpbIgnoreByte)brickToBuild).NumberOfIgnoredBytes = num.Value;
                    return true;
                }
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbMicronetSourceAddress),
                Constants.CPB.MICRONET_SOURCE_ADDRESS,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbMicronetTargetAddress),
                Constants.CPB.MICRONET_TARGET_ADDRESS,
                "",
                null
            ),
            new RawAccessCoordinatesBuilderItem
            (
                typeof(CpbModbusTargetAddress),
                Constants.CPB.MODBUS_TARGET_ADDRESS,
                "",
                null
            )
        };
        public CustomCommandExtractor()
        {
        }

        /// <summary>
        /// Returns null in any of these cases: either array is null, the lengths differ, more than
        /// two slots are given, a present slot fails to parse, protocol is None, both slots are
        /// filled, or neither slot is filled.
        /// </summary>
        public static VirtualMemoryAddress GetVirtualMemoryAddress(NetworkProtocol protocol, string[] sendingPatternStrings, string[] receivePatterStrings)
        {
            if (sendingPatternStrings == null || receivePatterStrings == null || receivePatterStrings.Length != sendingPatternStrings.Length || sendingPatternStrings.Length > 2)
            {
                return null;
            }
            CustomPattern[] sendingPatterns = new CustomPattern[2];
            CustomPattern[] receivePatterns = new CustomPattern[2];
            bool[] isPatternPresent = new bool[2];
            for (int i = 0; i < sendingPatternStrings.Length; i++)
            {
                // A slot counts as present when either side is given. If only one side is
                // non-null, ParseCommandPattern returns null for the other side and the method
                // returns null.
                if (sendingPatternStrings[i] != null || receivePatterStrings[i] != null)
                {
                    sendingPatterns[i] = ParseCommandPattern(sendingPatternStrings[i]);
                    receivePatterns[i] = ParseCommandPattern(receivePatterStrings[i]);
                    if (sendingPatterns[i] == null || receivePatterns[i] == null)
                    {
                        return null;
                    }
                    isPatternPresent[i] = true;
                }
            }
            // Protocol None never yields an address, even with valid patterns.
            if (protocol != NetworkProtocol.None)
            {
                if (isPatternPresent[0] && isPatternPresent[1])
                {
                    return null;
                }
                if (isPatternPresent[0])
                {
                    // Reading: the sending pattern is the request, and the reply pattern is split
                    // into its validation bricks and its data bricks.
                    return new ReadOnlyVirtualMemoryAddress(protocol, sendingPatterns[0], receivePatterns[0].GetValidationPattern(), receivePatterns[0].GetDataPattern());
                }
                if (isPatternPresent[1])
                {
                    // Writing: the data pattern is taken from the sending pattern, and only the
                    // validation pattern comes from the reply.
                    return new WriteOnlyVirtualMemoryAddress(protocol, sendingPatterns[1], receivePatterns[1].GetValidationPattern(), sendingPatterns[1].GetDataPattern());
                }
            }
            return null;
        }

        /// <summary>
        /// Splits on commas without trimming the tokens. A null string, or any token that yields no
        /// brick, makes the whole pattern null.
        /// </summary>
        private static CustomPattern ParseCommandPattern(string commandPatternString)
        {
            if (commandPatternString == null)
            {
                return null;
            }
            string[] brickStrings = commandPatternString.Split(new char[]
            {
                ','
            });
            CustomPattern customPattern = new CustomPattern();
            foreach (string customPatternBrickBuilderLine in brickStrings)
            {
                CustomPatternBrick customPatternBrick = ParseCustomCommandBrickLocation(customPatternBrickBuilderLine);
                if (customPatternBrick == null)
                {
                    return null;
                }
                customPattern.Add(customPatternBrick);
            }
            return customPattern;
        }

        /// <summary>
        /// Example: "A5" gives a CpbFixedByte holding 0xA5. A token that parses as hex but exceeds
        /// 255, such as "1FF", yields null. It is not tried against the keyword table, because that
        /// table is only consulted when the hex parse fails.
        /// </summary>
        private static CustomPatternBrick ParseCustomCommandBrickLocation(string customCommandBrickLocationStringfied)
        {
            uint? hexValue = FromHexToUInt32(customCommandBrickLocationStringfied);
            CustomPatternBrick customPatternBrick = null;
            if (hexValue.HasValue)
            {
                if (hexValue.Value <= 255u)
                {
                    customPatternBrick = new CpbFixedByte();
                    ((CpbFixedByte)customPatternBrick).FixedByte = (byte)hexValue.Value;
                }
            }
            else
            {
                foreach (RawAccessCoordinatesBuilderItem rawAccessCoordinatesBuilderItem in RAW_ACCESS_PATTERN_BUILDERS)
                {
                    customPatternBrick = rawAccessCoordinatesBuilderItem.Parse(customCommandBrickLocationStringfied);
                    if (customPatternBrick != null)
                    {
                        break;
                    }
                }
            }
            return customPatternBrick;
        }
    }
}
