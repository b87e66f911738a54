/*
 * Turns a brace-delimited text description of a raw request/response exchange into
 * AccessCoordinates whose memory address is built from a send pattern and a receive pattern.
 * ConfigureFromString splits the text on braces and reads the send pattern, receive pattern and
 * mask at fixed indices. Each pattern is a comma list of bricks, and each brick is either a
 * hexadecimal byte value or a token accepted by an entry of MAP. The mask must start with a fixed
 * marker followed by a hexadecimal number. Subclasses only choose which virtual address type is
 * built from the two patterns.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Conversion;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15215)]
    [XmlInclude(typeof(RpnOperatorRawWriteAccessCoordinates))]
    [XmlInclude(typeof(RpnOperatorRawReadAccessCoordinates))]
    public abstract class RpnOperatorRawAccessCoordinates : RpnOperatorAccessCoordinates
    {
        /// <summary>
        /// ParsePatternBrick tries these entries in order for any brick that is not a plain
        /// hexadecimal number, and the first non-null result wins. If two entries could accept the
        /// same text, the earlier one is used. Two entries take a trailing number that is handed to
        /// a builder function, which stores it in the new brick.
        /// </summary>
        private static readonly RawAccessCoordinatesBuilderItem[] MAP = new RawAccessCoordinatesBuilderItem[] 
        {
            new RawAccessCoordinatesBuilderItem(typeof(CpbCrcModbus), EmbeddedStringTable.ReadString(6242)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbCrcMicronet), EmbeddedStringTable.ReadString(6231)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbIgnoreSize), EmbeddedStringTable.ReadString(6253)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbLengthMicronet), EmbeddedStringTable.ReadString(6258)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbDataExtraction), EmbeddedStringTable.ReadString(6265), 
                                                EmbeddedStringTable.ReadString(6272), 
                                                new CustomCommandBrickBuilderFunc(CommandFunctionDataExtraction)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbIgnoreByte), EmbeddedStringTable.ReadString(6275), 
                                                EmbeddedStringTable.ReadString(6272),
                                                new CustomCommandBrickBuilderFunc(CommandFunctionIgnBytes)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbMicronetSourceAddress), EmbeddedStringTable.ReadString(6282)),
            new RawAccessCoordinatesBuilderItem(typeof(CpbMicronetTargetAddress), EmbeddedStringTable.ReadString(6289))
        };

        /// <summary>
        /// For text "x{P}y{S}z{R}M" the split gives x,P,y,S,z,R,M: P sits at 1, S at 3, R at 5 and
        /// the mask M at 6, after the last closing brace. The even-indexed pieces in between are
        /// not read.
        /// </summary>
        private const int PROTOCOL_ELEMENT_INDEX = 1;
        private const int SEND_PATTERN_ELEMENT_INDEX = 3;
        private const int RECEIVE_PATTERN_ELEMENT_INDEX = 5;
        private const int MASK_ELEMENT_INDEX = 6;

        protected RpnOperatorRawAccessCoordinates() : base()
        {

        }


        public override bool ConfigureFromString(string test)
        {
            string[] splitBrackets = test.Split(new char[] { '{', '}' });

            // At least seven pieces are needed so that index 6 exists. Extra pieces are ignored.
            if(splitBrackets.Length <= MASK_ELEMENT_INDEX)
            {
                return false;
            }

            // The &= operator does not short-circuit, so the mask section is parsed even when the
            // header section failed.
            bool parseSuccess = true;

            AccessCoordinates coords = new AccessCoordinates();
            parseSuccess &= ParseHeaderSection(splitBrackets[PROTOCOL_ELEMENT_INDEX],
                                               splitBrackets[SEND_PATTERN_ELEMENT_INDEX],
                                               splitBrackets[RECEIVE_PATTERN_ELEMENT_INDEX],
                                               coords);
            parseSuccess &= ParseBitMaskSection(splitBrackets[MASK_ELEMENT_INDEX], coords);
            
            // No readbacks requested.
            coords.CanISkipReadback = true;
            // No readbacks requested.
            coords.ReadbackEmulationFillingData = null;

            // The coordinates are assigned whatever the result, so a failed call still replaces
            // the previous coordinates.
            this.AccessCoordinates = coords;
            return parseSuccess;
        }

        private bool ParseHeaderSection(string protocolSection,
                                        string sendPatternSection,
                                        string receivePatternSection,
                                        AccessCoordinates coords)
        {
            // The protocol piece of the text is not read here. The protocol is always
            // MicronetFlowComputer, so within this method only an unparsable pattern makes the
            // check below fail.
            NetworkProtocol protocol = NetworkProtocol.MicronetFlowComputer;
            CustomPattern sendPattern = ParseCustomPattern(sendPatternSection);
            CustomPattern receivePattern = ParseCustomPattern(receivePatternSection);

            if (protocol == NetworkProtocol.Undefined || sendPattern == null || receivePattern == null)
            {
                return false;
            }

            // The subclass builds the address from the two patterns exactly as parsed.
            coords.MemoryAddress = GetNewVirtualMemoryAddress(protocol, sendPattern, receivePattern);
            return true;
        }

        private static CustomPattern ParseCustomPattern(string patternSection)
        {
            // Extract single pattern bricks
            string[] patternBricksAsStrings = patternSection.Split(new char[] { ',' });

            // Each brick must be parsable.
            CustomPattern pattern = new CustomPattern();
            // Bricks keep their textual order in the pattern, and a single unparsable brick
            // rejects the whole pattern.
            foreach (string patternBrick in patternBricksAsStrings)
            {
                CustomPatternBrick parsedBrick = ParsePatternBrick(patternBrick);
                if (parsedBrick == null) { return null; }
                pattern.Add(parsedBrick);
            }

            return pattern;
        }

        private static CustomPatternBrick ParsePatternBrick(string brickAsString)
        {
            /** The brick can be a bit of this list: 
             * 0.  Bricks with parameter (i.e. modbus address or entire numbers). --> handled by the field parsers.
             *   0.a 0xff notation (a fixed byte) 
             *   0.b %ff notation (a coefficient bit)
             * 1.  DX notation (extraction start)
             * 2.  CRC 
             * 3.  $ notation (no copy) 
             *  */ 
            uint number;

            /** attempt to parse it as a uint */
            uint? onlyDigitsParseResult = StringConversions.FromHexToUInt32(brickAsString);
            // A number that parses but is above 255 (511, say) leaves parsedBrick null and never
            // reaches the MAP lookup, so the enclosing pattern is rejected.
            CustomPatternBrick parsedBrick = null;
            if (onlyDigitsParseResult != null)
            {
                /* In this case the brick is number alone.
                    The brick can accept only 255 value at most. */
                number = onlyDigitsParseResult.Value;
                if (onlyDigitsParseResult <= byte.MaxValue) 
                {
                    parsedBrick = new CpbFixedByte();
                    ((CpbFixedByte)parsedBrick).FixedByte = (byte)number;
                }
            }
            else
            {
                // Only text that is not a hexadecimal number reaches MAP, and null is returned
                // when no entry accepts it.
                foreach (RawAccessCoordinatesBuilderItem MAP_element in MAP) 
                {
                    parsedBrick = MAP_element.Parse(brickAsString);
                    if (parsedBrick != null) { break; }
                }
            }

            return parsedBrick;
        }

        /// <summary>
        /// The marker is checked and stripped first, then the remainder must parse as hexadecimal.
        /// AddMask decides whether the parsed mask is accepted.
        /// </summary>
        private static bool ParseBitMaskSection(string bitMaskSection, AccessCoordinates coords)
        {            
            // First control
            if (!bitMaskSection.StartsWith(EmbeddedStringTable.ReadString(6451)))
            {
                return false;
            }
            // Remove control
            bitMaskSection = bitMaskSection.Remove(0, EmbeddedStringTable.ReadString(6451).Length);
            // Parse value
            uint? mask = StringConversions.FromHexToUInt32(bitMaskSection);
            if (!mask.HasValue)
            {
                return false;
            }

            return RpnOperatorAccessCoordinates.AddMask(mask.Value, coords);
        }

        /// <summary>
        /// Builder for the data-extraction brick. The trailing text must be an unsigned decimal
        /// number, which becomes DataIndex; otherwise the brick is refused.
        /// </summary>
        private static bool CommandFunctionDataExtraction(CustomPatternBrick cpb, string numberAsString)
        {
            uint? possibleUInt = StringConversions.FromUnsignedDecimalToUInt32(numberAsString);
            if (possibleUInt == null) { return false; }

            ((CpbDataExtraction)cpb).DataIndex = (int)possibleUInt;
            return true;
        }

        /// <summary>
        /// Builder for the ignore-bytes brick. The trailing unsigned decimal becomes
        /// NumberOfIgnoredBytes, and non-numeric text refuses the brick.
        /// </summary>
        private static bool CommandFunctionIgnBytes(CustomPatternBrick cpb, string numberAsString)
        {
            uint? possibleUInt = StringConversions.FromUnsignedDecimalToUInt32(numberAsString);
            if (possibleUInt == null) { return false; }

            ((CpbIgnoreByte)cpb).NumberOfIgnoredBytes = (int)possibleUInt;
            return true;
        }

        /// <summary>
        /// Called once per ConfigureFromString, and only after both patterns parsed successfully.
        /// </summary>
        protected abstract VirtualMemoryAddress GetNewVirtualMemoryAddress(NetworkProtocol protocol,
                                                                           CustomPattern sendingPattern,
                                                                           CustomPattern receivingPattern);
    }
}
