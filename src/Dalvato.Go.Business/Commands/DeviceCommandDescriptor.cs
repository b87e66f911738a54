using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Commands
{
    public sealed class DeviceCommandDescriptor : IEquatable<DeviceCommandDescriptor>, IComparable<DeviceCommandDescriptor>, IEqualityComparer<DeviceCommandDescriptor>
    {
        private List<CommandArgumentDescriptor> _arguments;

        private bool IsExtended { get; set; }
        public List<CommandArgumentDescriptor> Arguments
        {
            // Returns a copy, so callers cannot change the descriptor's arguments through this
            // property.
            get { return new List<CommandArgumentDescriptor>(_arguments); }
            private set { _arguments = value; }
        }
        public TranslatableDescription Description { get; private set; }
        public ResourceId Id { get; private set; }
        public string P0435Label { get; private set; }

        internal static DeviceCommandDescriptor Create(IDaNetworkCommand command)
        {
            return new DeviceCommandDescriptor
            {
                Id = command.ResourceId,
                P0435Label = command.Label,
                Description = command.Description,
                IsExtended = command.IsExtended,
                Arguments = command.GetCommandArgumentCollection().ArgumentList.ConvertAll(CommandArgumentDescriptor.Create)
            };
        }


        /// <summary>
        /// Returns a value that indicates whether the values of two DeviceCommandDescriptor objects are not equal.
        /// </summary>
        public static bool operator !=(DeviceCommandDescriptor a, DeviceCommandDescriptor b)
        {
            return !(AreEquals(a, b));
        }
        /// <summary>
        /// Returns a value indicating whether two instances of DeviceCommandDescriptor are equal.
        /// </summary>
        public static bool operator ==(DeviceCommandDescriptor a, DeviceCommandDescriptor b)
        {
            return AreEquals(a, b);
        }


        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other"/>. Greater than zero This instance follows <paramref name="other"/> in the sort order.
        /// </returns>
        /// <param name="other">An object to compare with this instance.</param>
        public int CompareTo(DeviceCommandDescriptor other)
        {
            // Sort order is: non-extended commands first (false sorts before true), then by Id,
            // then by argument count. A null other throws.
            int extendedComparision = IsExtended.CompareTo(other.IsExtended);
            if (extendedComparision != 0)
                return extendedComparision;

            int idComparision = Id.CompareTo(other.Id);
            if (idComparision != 0)
                return idComparision;

            // Arguments builds a fresh list on every access. Argument count affects ordering but
            // not equality, so CompareTo can be non-zero for descriptors that compare equal.
            return Arguments.Count.CompareTo(other.Arguments.Count);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(DeviceCommandDescriptor other)
        {
            // Resolves to the IEqualityComparer overload, so it gets the same null and type checks
            // as ==.
            return Equals(this, other);
        }

        public bool Equals(DeviceCommandDescriptor x, DeviceCommandDescriptor y)
        {
            return AreEquals(x, y);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public int GetHashCode(DeviceCommandDescriptor obj)
        {
            return ((((obj.Description != null) ? obj.Description.GetHashCode() : 0)*397) ^ ((obj.Id != null) ? obj.Id.GetHashCode() : 0))*397 ^ obj.IsExtended.GetHashCode();
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} {1}", Id, P0435Label);
        }


        private static bool AreEquals(DeviceCommandDescriptor x, DeviceCommandDescriptor y)
        {
            // Reference equality is checked first, so two nulls are equal, and this avoids
            // recursing into the overloaded == operator.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (ReferenceEquals(x, null))
            {
                return false;
            }

            if (ReferenceEquals(y, null))
            {
                return false;
            }

            if (x.GetType() != y.GetType())
            {
                return false;
            }

            // The label and the arguments do not take part in equality. Description and Id are
            // compared with their own == operators.
            return x.Description == y.Description && x.Id == y.Id && x.IsExtended == y.IsExtended;
        }
    }
}
