/*
 * Describes one register block on a Modbus slave (slave address, start register, format) together
 * with the feedback of its last read or write. The register count follows from the format and
 * drives both the byte size and the overlap test. Ordering by slave address, then register, lets
 * ModbusMap sort its resources so that neighbours can be grouped with CollidesWith.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Utils.Modbus.Utility;
using System;

namespace Dalvato.Go.BusinessObjects.Modbus
{
    /// <summary>
    ///     This class encapsulates the actual data representing a (Modbus) slave resource.
    /// </summary>
    public class SlaveResource : IComparable<SlaveResource>
    {
        /// <summary>
        /// Returns null unless Value carries an Ok outcome and the format is SignedInt or IEEE754;
        /// otherwise the decimal is turned into network-ordered bytes.
        /// </summary>
        public byte[] CalculatedValue
        {
            get
            {
                if (Value == null || Value.Outcome != ValueAccessOutcome.Ok)
                {
                    // Nah...
                    return null;
                }

                switch (RegisterContentFormat)
                {
                    case SlaveRegisterFormat.SignedInt:
                    {
                        return ModbusUtility.GetNetworkOrderedBytesFromSignedInt(Value.Value);
                    }

                    case SlaveRegisterFormat.IEEE754:
                    {
                        return ModbusUtility.GetNetworkOrderedBytesFromIEEE754(Value.Value);
                    }
                }

                // Nope
                return null;
            }
        }

        public ElementCoordinates[] Coordinates { get; set; }

        /// <summary>
        /// Two bytes per register, so IEEE754 gives 4 and SignedInt gives 2.
        /// </summary>
        public ushort NumberOfBytes => (ushort)(NumberOfRegisters * 2);

        public ushort NumberOfRegisters
        {
            get
            {
                // Any other format falls back to one register.
                return RegisterContentFormat switch
                {
                    SlaveRegisterFormat.SignedInt => 1,
                    SlaveRegisterFormat.IEEE754 => 2,
                    _ => 1,
                };
            }
        }

        public ushort RegisterAddress { get; set; }

        public SlaveRegisterFormat RegisterContentFormat { get; set; }

        public SlaveResourceType RegisterContentType { get; set; }

        public byte SlaveAddress { get; set; }

        public ValueAccessFeedback Value { get; set; }

        /// <summary>
        ///     Determines whether this resource collides with the passed in data block.
        /// </summary>
        public bool CollidesWith(SlaveResource other)
        {
            // Check
            if (other == null)
            {
                return false;
            }

            // Check
            if (other.SlaveAddress != SlaveAddress)
            {
                return false;
            }

            // Both spans run from the first to the last register, inclusive: an IEEE754 at 10
            // covers 10 to 11 and a SignedInt at 11 covers 11 to 11. The sums are computed as int,
            // so 65535 plus two registers minus one gives 65536 rather than wrapping.
            return Utilities.DoIntersect(RegisterAddress, RegisterAddress + NumberOfRegisters - 1,
                other.RegisterAddress, other.RegisterAddress + other.NumberOfRegisters - 1);
        }

        public int CompareTo(SlaveResource other)
        {
            return ComparerOfSlaveResources(this, other);
        }

        private static int ComparerOfSlaveResources(SlaveResource x, SlaveResource y)
        {
            // The format is ignored, so two resources at the same slave and register compare as
            // equal even if one is SignedInt and the other IEEE754.
            if (x.SlaveAddress == y.SlaveAddress && x.RegisterAddress == y.RegisterAddress)
            {
                return 0;
            }

            int result = x.SlaveAddress.CompareTo(y.SlaveAddress);

            if (result == 0)
            {
                return x.RegisterAddress.CompareTo(y.RegisterAddress);
            }

            return result;
        }
    }
}
