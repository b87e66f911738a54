/*
 * RPN item that reads a bit field from the raw bytes of a workspace variable and pushes it as a
 * numeric value. ConfigureFromString parses text of the form id+offset,mask into VariableId,
 * StartBit and BitCount. Solve then looks the variable up in the EWorkspace, reverses a copy of
 * its bytes and asks AccessCoordinates.ExtractValue for BitCount bits starting at StartBit.
 * StartBit and BitCount carry ArchiveProperty ids, while the variable's value is fetched only at
 * solve time.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using System.Linq;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15404)]
    public class RpnVariableBufferGet : RpnVariable
    {
        private ushort _startBit;
        private ushort _bitCount;

        private const int FIRST_STEP_SPLIT_SIZE = 2;
        private const int SECOND_STEP_SPLIT_SIZE = 2;

        /// <summary>
        /// These are the identifiers given to the ArchiveProperty attributes on StartBit and
        /// BitCount.
        /// </summary>
        private const uint START_BIT_PID = 100;
        private const uint BIT_COUNT_PID = 101;

        public RpnVariableBufferGet()
            : base()
        {

        }


        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            // A missing variable, or one without raw bytes, fails without touching the stack.
            DataValue dv = workspace.GetVariable(this.VariableId);

            if (dv == null || dv.RawBytes == null)
            {
                return false;
            }

            byte[] source = dv.RawBytes;

            // The bytes are reversed into a copy so the variable's own RawBytes array, which the
            // workspace may share with other items, stays unchanged. StartBit therefore counts
            // positions in the reversed order.
            byte[] reversedArray = new byte[source.Length];
            Array.Copy(source, reversedArray, source.Length);
            Array.Reverse(reversedArray);
            
            // A null from ExtractValue fails the item, and nothing is pushed.
            byte[] res = AccessCoordinates.ExtractValue(reversedArray, StartBit, BitCount, false);
            if (res == null)
            {
                return false;
            }

            // The numeric value is sized to the number of bytes extracted.
            RpnValue seg = new RpnValue(new NumericDataValue(false, 0, res.Length) { RawBytes = res });
            stack.Push(seg);

            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            // Only the first two '+' pieces and the first two ',' pieces are read; extra pieces
            // are ignored.
            string[] split = test.Split(new char[] { '+' });

            if (split.Length < 2)
            {
                return false;
            }

            // VariableId is set before the remaining checks, so a later failure still leaves the
            // new id in place.
            VariableId = split[0];

            split = split[1].Split(new char[] { ',' });

            if (split.Length < 2)
            {
                return false;
            }

            uint[] values = new uint[2];

            for (int i = 0; i < 2; i++)
            {
                // Both the offset and the mask must convert through StringConversions.ToUInt32, or
                // the text is rejected.
                uint? usUInt = StringConversions.ToUInt32(split[i]);
                if (usUInt == null)
                {
                    return false;
                }
                values[i] = (uint)usUInt;
            }

            // The first number is a byte offset, added below as whole bytes of 8 bits.
            uint OctetSelection = values[0];
            // SplitMask turns the mask into a start bit and a bit count, or null when it cannot.
            values = BitConversions.SplitMask(values[1]);

            if (values == null)
            {
                return false;
            }

            // For "v+2,M" where SplitMask gives start 3 and count 4, StartBit is 3 + 2*8 = 19 and
            // BitCount is 4. The ushort casts keep only the low 16 bits.
            StartBit = (ushort)(values[0] + OctetSelection * 8);
            BitCount = (ushort)values[1];

            return true;
        }

        #region [ArchiveProperty]
        [ArchiveProperty(START_BIT_PID)]
        public ushort StartBit
        {
            get
            {
                return _startBit;
            }
            set
            {
                _startBit = value;
            }
        }

        [ArchiveProperty(BIT_COUNT_PID)]
        public ushort BitCount
        {
            get
            {
                return _bitCount;
            }
            set
            {
                _bitCount = value;
            }
        }
        #endregion
    }
}
