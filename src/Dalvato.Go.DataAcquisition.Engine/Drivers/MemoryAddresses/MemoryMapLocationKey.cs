/*
 * Abstract key for MemoryMap locations. Two keys are equal only when they have the same concrete
 * type and the same TypeOfMemoryAddress and the subclass's SpecializedEquals agrees. Hashing and
 * text come from the subclass alone.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(10010)]
    [XmlInclude(typeof(VirtualMemoryMapLocationKey))]
    [XmlInclude(typeof(RealMemoryMapLocationKey))]
    public abstract class MemoryMapLocationKey : IEquatable<MemoryMapLocationKey>
    {
        //#region Attributes
        private Type _typeOfMemoryAddress;
        private const uint TYPE_OF_MEMORY_ADDRESS_PID = 1;
        //#endregion

        //#region Constructors
        protected MemoryMapLocationKey() {}
        //#endregion

        //#region Properties

        [ArchiveProperty(1)]
        public Type TypeOfMemoryAddress
        {
            get { return this._typeOfMemoryAddress; }
            set { this._typeOfMemoryAddress = value; }
        }


        //#endregion

        //#region Methods

        public override Int32 GetHashCode() {
            // TypeOfMemoryAddress is not mixed into the hash; only the subclass hash is used.
            return this.SpecializedGetHashCode();
        }

        /// <summary>
        /// EqualityComparer&lt;T&gt;.Default, used by dictionaries, calls this IEquatable method; a
        /// null other throws NullReferenceException.
        /// </summary>
        public Boolean Equals(MemoryMapLocationKey other) {
            if (this.GetType() != other.GetType() || this.TypeOfMemoryAddress != other.TypeOfMemoryAddress) {
                return false;
            }
            return this.SpecializedEquals(other);
        }

        public override String ToString() { 
            return this.SpecializedToString();
        }

        protected abstract Boolean SpecializedEquals(MemoryMapLocationKey other);

        protected abstract Int32 SpecializedGetHashCode();

        protected abstract String SpecializedToString();

        //#endregion
    }
}
