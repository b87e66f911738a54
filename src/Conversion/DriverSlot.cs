using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Conversion
{
    /// <summary>
    /// Holds the parts of a driver together with its slot index.
    /// </summary>
    internal abstract class DriverSlot
    {
        /// <summary>
        /// Both fields are fixed at construction, so a slot's parts and index never change for its
        /// lifetime.
        /// </summary>
        private readonly DriverParts parts;
        private readonly int index;

        /// <summary>
        /// Checks whether the given value is handled by this slot.
        /// </summary>
        public abstract bool Accepts(object value);

        /// <summary>
        /// The index is stored as given, with no range check, so zero or negative values pass
        /// through.
        /// </summary>
        public DriverSlot(DriverParts parts, int index)
        {
            this.parts = parts;
            this.index = index;
        }

        public DriverParts Parts
        {
            get
            {
                return parts;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }
    }
}
