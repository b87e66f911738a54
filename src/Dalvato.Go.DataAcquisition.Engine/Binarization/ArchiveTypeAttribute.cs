/*
 * Tags a class, struct or enum with a numeric key and, optionally, a Type. Several of these may be
 * applied, so one type can carry more than one key.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum,
                AllowMultiple = true, Inherited = false)]
    public sealed class ArchiveTypeAttribute : Attribute
    {
        /// <summary>
        /// Type stays null with this constructor.
        /// </summary>
        public ArchiveTypeAttribute(uint key)
        {
            _key = key;
        }

        public ArchiveTypeAttribute(uint key, Type type)
        {
            _key = key;
            _type = type;
        }

        public uint Key
        {
            get { return _key; }
        }
        public Type Type
        {
            get { return _type; }
        }

        private uint _key;
        private Type _type;
    }
}
