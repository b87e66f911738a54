using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Gives a property its archive sub-property id; one per property and not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class ArchivePropertyAttribute : Attribute
    {
        // An ArchiveProperty that specifies this value as sub-property id indicates "the whole value", e.g.
        // if a parameter has subproperties for flags 0..7, then a subproperty with NO_SUB_PROPERTY_ID will
        // store the byte representing the whole value (0..255)
        public const uint NO_SUB_PROPERTY_ID = 0xFFFF;

        // An ArchiveProperty that specifies this value as sub-property id indicates a property that should
        // not be (directly) serialized, although its constituents may be.
        public const uint DONT_INCLUDE_PROPERTY_ID = 0xFFFFFFFF;

        private uint _id;
        private bool _isLegacy;

        /// <summary>
        /// Non-legacy property with the given id.
        /// </summary>
        public ArchivePropertyAttribute(uint id) : this(id, false)
        {
        }

        public ArchivePropertyAttribute(uint id, bool isLegacy)
        {
            // Zero is no property id, so passing it throws; the whole value takes NO_SUB_PROPERTY_ID.
            if (id == 0)
            {
                throw new Exception("An ArchiveProperty id " + id +
                                    " must be non-zero. Use the constant NO_SUB_PROPERTY_ID if the field is not a real sub property.");
            }

            _id = id;
            _isLegacy = isLegacy;
        }

        public uint Id
        {
            get { return _id; }
        }

        public bool IsLegacy
        {
            get { return _isLegacy; }
        }
    }
}
