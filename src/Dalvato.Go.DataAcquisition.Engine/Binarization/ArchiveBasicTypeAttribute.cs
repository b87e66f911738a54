/*
 * Marks a single field with a Type, which the constructor stores and BasicType returns unchanged;
 * subclasses don't inherit it.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class ArchiveBasicTypeAttribute : Attribute
    {
        private Type _basicType;

        public ArchiveBasicTypeAttribute(Type basicType)
        {
            _basicType = basicType;
        }

        public Type BasicType { get { return _basicType; } }
    }
}
