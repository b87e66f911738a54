/*
 * Describes a byte frame as an ordered list of bricks, each writing or checking its own bytes, and
 * uses it both to build outgoing frames and to validate incoming ones. ProcessSend sizes a buffer
 * from the brick lengths. ProcessReceive matches fixed-length bricks from both ends around at most
 * one variable-length brick. GetPattern derives sub-patterns that keep matching bricks at their
 * offsets and pad the rest with ignore bricks merged by Pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    [Serializable]
    [ArchiveType(16000u)]
    public class CustomPattern : System.Collections.Generic.List<CustomPatternBrick>, IEquatable<CustomPattern>
    {
        #region Private Constants

        private const string DESCRIPTION_SEPARATOR = ",";

        #endregion // Private Constants

        #region Public Constructors

        public CustomPattern()
        {
        }

        #endregion // Public Constructors

        #region Public Methods

        /// <summary>
        /// Builds an outgoing frame, returning null if any brick has no fixed length or any AddByte
        /// fails. The buffer is exactly the sum of BrickLength, so each AddByte must advance
        /// position by its own brick's length.
        /// </summary>
        public byte[] ProcessSend(CustomCommandEnvironmentArgs envArgs)
        {
            Int32? patternLength = GetPatternLength();
            if (!patternLength.HasValue)
            {
                return null;
            }

            byte[] constructedObject = new byte[(int)patternLength];
            int currentPosition = 0;
            foreach (var pattern in this)
            {
                if (!pattern.AddByte(constructedObject, ref currentPosition, envArgs))
                {
                    return null;
                }
            }

            return constructedObject;
        }

        /// <summary>
        /// Returns the data buffer, or null on any mismatch. Bricks are checked forward from offset
        /// 0 until a variable-length brick, then the rest backward from the end of incomingBytes.
        /// Example: bricks of lengths 1, 2, variable, 2 against 10 bytes are checked at offsets 0,
        /// 1 and 8, and the variable brick spans 3 to 7 unchecked.
        /// </summary>
        public byte[] ProcessReceive(CustomCommandEnvironmentArgs envArgs, byte[] incomingBytes)
        {
            Int32? patternLength = GetDataPatternLength();
            if (!patternLength.HasValue)
            {
                return null;
            }

            byte[] constructedObject = new byte[(int)patternLength];
            // The buffer is sized by data bricks only and is attached to envArgs before any
            // CheckByte call receives envArgs.
            envArgs.Data = constructedObject;
            int currentPosition = 0;
            int beginPosition = 0;
            int endPosition = Count;

            for (; beginPosition < Count; ++beginPosition)
            {
                if (!this[beginPosition].BrickLength.HasValue)
                {
                    // Jumping to the end makes the backward pass count offsets from the last
                    // incoming byte.
                    currentPosition = incomingBytes.Length;
                    break;
                }

                if (currentPosition >= incomingBytes.Length || !this[beginPosition].CheckByte(incomingBytes, ref currentPosition, envArgs))
                {
                    return null;
                }
            }

            while (endPosition > beginPosition)
            {
                --endPosition;
                if (!this[endPosition].BrickLength.HasValue)
                {
                    break;
                }

                // Steps back by this brick's length from the start of the brick checked just
                // before it.
                currentPosition -= (int)this[endPosition].BrickLength;
                // Each CheckByte advances currentPosition, so it is restored to the brick start
                // to let the next subtraction land on the intended byte.
                int brickStart = currentPosition;
                if (currentPosition >= incomingBytes.Length || !this[endPosition].CheckByte(incomingBytes, ref currentPosition, envArgs))
                {
                    return null;
                }

                currentPosition = brickStart;
            }

            // The two passes meet only when there is at most one variable-length brick. With two,
            // the forward pass stops at the first and the backward pass at the last, so the
            // indexes differ and null is returned.
            if (beginPosition == endPosition)
            {
                return constructedObject;
            }

            return null;
        }

        /// <summary>
        /// Compares element by element in order using each brick's Equals, and other must not be
        /// null.
        /// </summary>
        public bool Equals(CustomPattern other)
        {
            if (Count != other.Count)
            {
                return false;
            }

            for (int i = 0; i < Count; ++i)
            {
                if (!this[i].Equals(other[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public CustomPattern GetDataPattern()
        {
            return GetPattern(BrickType.DataPatternRequired);
        }

        public CustomPattern GetValidationPattern()
        {
            return GetPattern(BrickType.ValidationPatternRequired);
        }

        /// <summary>
        /// Gives the largest byte offset among data bricks, or 0 when GetDataPositions finds none
        /// or rejects their indexes.
        /// </summary>
        public int MaximumDataPosition()
        {
            int[] dataIndexes = GetDataPositions();

            if (dataIndexes == null)
            {
                return 0;
            }

            int result = 0;
            for (int index = 0; index < dataIndexes.Length; ++index)
            {
                if (dataIndexes[index] > result)
                {
                    result = dataIndexes[index];
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the byte offset of each DataIndex 0..n-1, looking only at bricks before the
        /// first variable-length brick. Duplicate or non-contiguous indexes log an error and return
        /// null. Example: lengths 1, 2, 1 with the last two holding indexes 1 and 0 give [3, 1].
        /// </summary>
        public int[] GetDataPositions()
        {
            int currentAddress = 0;
            Dictionary<int, int> map = new Dictionary<int, int>();

            foreach (var datum in this)
            {
                int? currentLength = datum.BrickLength;
                if (!currentLength.HasValue)
                {
                    break;
                }

                CpbDataExtraction dataBrick = datum as CpbDataExtraction;
                if (dataBrick != null)
                {
                    int index = dataBrick.DataIndex;
                    if (map.ContainsKey(index))
                    {
                        EngineLog.AddMessage(
                            EngineLogClass.Error,
                            EngineLogStrings.WrongIndexAssignement());
                        return null;
                    }

                    map.Add(index, currentAddress);
                }

                currentAddress += (int)currentLength;
            }

            if (map.Count == 0)
            {
                return null;
            }

            int[] result = new int[map.Count];
            // Keys are distinct, so requiring every index from 0 to Count-1 means the indexes form
            // exactly that range.
            for (int offset = (map.Count - 1); offset >= 0; --offset)
            {
                if (!map.ContainsKey(offset))
                {
                    EngineLog.AddMessage(
                        EngineLogClass.Error,
                        EngineLogStrings.WrongIndexAssignement());
                    return null;
                }

                result[offset] = map[offset];
            }

            return result;
        }

        /// <summary>
        /// Merges each run of adjacent CpbIgnoreByte bricks into its first brick by summing their
        /// counts, changing that brick in place. i stays put after a merge, so a run of three
        /// collapses fully.
        /// </summary>
        public void Pack()
        {
            int i = 0;
            while (i < Count - 1)
            {
                if (this[i] is CpbIgnoreByte && this[i + 1] is CpbIgnoreByte)
                {
                    CpbIgnoreByte current = (CpbIgnoreByte)this[i];
                    CpbIgnoreByte next = (CpbIgnoreByte)this[i + 1];
                    current.NumberOfIgnoredBytes += next.NumberOfIgnoredBytes;
                    RemoveAt(i + 1);
                    continue;
                }

                ++i;
            }
        }

        /// <summary>
        /// Each CpbFixedByte value is added after shifting the accumulator left eight bits, so
        /// earlier values move into higher bits and eventually out. Bricks of other kinds don't
        /// contribute.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            foreach (var brick in this)
            {
                CpbFixedByte fixedBrick = brick as CpbFixedByte;
                if (fixedBrick != null)
                {
                    result <<= 8;
                    result += fixedBrick.FixedByte;
                }
            }

            return result;
        }

        /// <summary>
        /// Each BrickType is followed by a comma, including after the last, and an empty pattern
        /// gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (var brick in this)
            {
                result += brick.BrickType + DESCRIPTION_SEPARATOR;
            }

            return result;
        }

        #endregion // Public Methods

        #region Public Static Methods

        /// <summary>
        /// Builds data bricks with indexes 0 through the larger of the two patterns' highest data
        /// offsets. Example: maxima 3 and 5 give six bricks indexed 0 to 5.
        /// </summary>
        public static CustomPattern GetDataPatternsForVirtualMemoryAddressMerging(CustomPattern a, CustomPattern b)
        {
            int[] dataMaxPositions = { a.MaximumDataPosition(), b.MaximumDataPosition() };
            int maxDataPosition = 0;

            for (int index = 0; index < dataMaxPositions.Length; ++index)
            {
                if (dataMaxPositions[index] > maxDataPosition)
                {
                    maxDataPosition = dataMaxPositions[index];
                }
            }

            var mergeResult = new CustomPattern();
            for (int i = 0; i <= maxDataPosition; ++i)
            {
                var datum = new CpbDataExtraction();
                datum.DataIndex = i;
                mergeResult.Add(datum);
            }

            return mergeResult;
        }

        #endregion // Public Static Methods

        #region Private Methods

        private Int32? GetPatternLength()
        {
            int length = 0;
            foreach (var pattern in this)
            {
                int? currentLength = pattern.BrickLength;
                if (!currentLength.HasValue)
                {
                    return null;
                }
                length += (Int32)currentLength;
            }

            return length;
        }

        /// <summary>
        /// Counts only data bricks, so a pattern with none yields 0 rather than null.
        /// </summary>
        private Int32? GetDataPatternLength()
        {
            int length = 0;
            foreach (var pattern in this)
            {
                if (!(pattern is CpbDataExtraction))
                {
                    continue;
                }

                int? currentLength = pattern.BrickLength;
                if (!currentLength.HasValue)
                {
                    return null;
                }
                length += (Int32)currentLength;
            }

            return length;
        }

        /// <summary>
        /// Keeps clones of bricks whose BrickType contains every flag of brickType and replaces the
        /// others with ignore bricks of equal length, so kept bricks stay at their offsets.
        /// Example: lengths 1, 2, 1, 3 with only the second matching give ignore 1, clone, ignore
        /// 4.
        /// </summary>
        public CustomPattern GetPattern(BrickType brickType)
        {
            CustomPattern result = new CustomPattern();
            foreach (var brick in this)
            {
                if ((brick.BrickType & brickType) == brickType)
                {
                    result.Add(brick.Clone());
                }
                else
                {
                    int? brickLength = brick.BrickLength;
                    // A variable-length brick can't be measured, so it becomes CpbIgnoreSize and
                    // the result stays variable-length too.
                    CustomPatternBrick replaceBrick = brickLength.HasValue ?
                        (CustomPatternBrick)new CpbIgnoreByte() { NumberOfIgnoredBytes = (int)brickLength } :
                        (CustomPatternBrick)new CpbIgnoreSize();
                    result.Add(replaceBrick);
                }
            }

            result.Pack();
            return result;
        }

        #endregion // Private Methods
    }
}
