/*
 * Mutable value type holding a numeric value's binary size, an integer position and a byte of
 * flags. The constructor sets all three fields, and each property reads or replaces one field with
 * no range or validity check.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Conversion
{
    /// <summary>
    /// As a struct it is copied on assignment, so setting a property on a copy leaves the original
    /// descriptor unchanged.
    /// </summary>
    internal struct NumericValueDescriptor
    {
        private Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValueBinarySize _binarySize;
        private int _position;
        private byte _flags;

        internal NumericValueDescriptor(

            Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValueBinarySize binarySize,
            int position,
            byte flags)
        {
            _binarySize=binarySize;
            _position = position;
            _flags = flags;
        }

        internal Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValueBinarySize BinarySize
        {
            get 
            {
                return _binarySize;
            }
            set
            {
                _binarySize = value;
            }
        }

        internal int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        internal byte Flags
        {
            get
            {
                return _flags;
            }
            set
            {
                _flags = value;
            }
        }
    }
}
