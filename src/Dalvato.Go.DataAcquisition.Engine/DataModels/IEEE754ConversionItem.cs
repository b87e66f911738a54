using System;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Converts between the IEEE 754 bytes of a floating point type T and values of type U;
    /// values out of the range of the other type are clamped to its limits.
    /// </summary>
    public class IEEE754ConversionItem<T, U> : IEEE754ConversionItemBase<U> where T : IComparable<T> where U : IComparable<U>
    {
        private readonly Func<byte[], int, T> _fromBytes;
        private readonly Func<T, byte[]> _toBytes;
        private readonly Func<U, T> _toFloating;
        private readonly Func<T, U> _fromFloating;
        private readonly T _maxFloating;
        private readonly T _minFloating;
        private readonly U _maxValue;
        private readonly U _minValue;

        public IEEE754ConversionItem(NumericDataValueBinarySize size, Func<byte[], int, T> fromBytes, Func<T, byte[]> toBytes, Func<U, T> toFloating, Func<T, U> fromFloating, T maxFloating, T minFloating, U maxValue, U minValue)
            : base(size)
        {
            _fromBytes = fromBytes;
            _toBytes = toBytes;
            _toFloating = toFloating;
            _fromFloating = fromFloating;
            _maxFloating = maxFloating;
            _minFloating = minFloating;
            _maxValue = maxValue;
            _minValue = minValue;
        }

        public override U FromIEEE754(byte[] bytes)
        {
            T floating = _fromBytes(bytes, 0);
            if (floating.CompareTo(_maxFloating) >= 0)
            {
                return _maxValue;
            }

            if (floating.CompareTo(_minFloating) <= 0)
            {
                return _minValue;
            }

            return _fromFloating(floating);
        }

        public override byte[] ToIEEE754(U value)
        {
            if (value.CompareTo(_maxValue) >= 0)
            {
                return _toBytes(_maxFloating);
            }

            if (value.CompareTo(_minValue) <= 0)
            {
                return _toBytes(_minFloating);
            }

            return _toBytes(_toFloating(value));
        }
    }
}
