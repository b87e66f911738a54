/*
 * Serializable model identity made of a mask id, a poly revision and a name. Equality and the
 * operators look only at mask and poly, so two identifications that differ only in name are equal.
 * MaskAndPoly builds the matching struct without the name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class ModelIdentification : INewDaModelIdentification, IDeepCloneable<ModelIdentification>, ICloneable, IEquatable<ModelIdentification>
    {
        private string _modelName;

        public MaskAndPoly MaskAndPoly => new MaskAndPoly {MaskId = MaskId, PolyId = PolyId};

        /// <summary>
        /// The Mask Identification
        /// </summary>
        [DataMember(EmitDefaultValue = true, Name = "mask")]
        [DefaultValue(-1)]
        public ushort MaskId { get; set; }

        /// <summary>
        /// The name of the Device
        /// </summary>
        [DataMember(Name = "modelName")]
        public string ModelName
        {
            // A null name is stored as given but read as an empty string, so ToString and callers
            // need no null check.
            get { return _modelName ?? ""; }
            set { _modelName = value; }
        }

        /// <summary>
        /// The poly revision
        /// </summary>
        [DataMember(EmitDefaultValue = true, Name = "poly")]
        [DefaultValue(-1)]
        public ushort PolyId { get; set; }

        #region Operators

        public static bool operator !=(ModelIdentification x, ModelIdentification y)
        {
            return !(x == y);
        }

        public static bool operator ==(ModelIdentification x, ModelIdentification y)
        {
            // When x is null the result is whether y is null too; the cast keeps that test from
            // calling this operator again.
            return x?.Equals(y) ?? (object) y == null;
        }

        #endregion Operators

        public object Clone()
        {
            return DeepClone();
        }

        public ModelIdentification DeepClone()
        {
            // The fields are two numbers and an immutable string, so the memberwise copy is
            // already independent of the source.
            var clone = MemberwiseClone() as ModelIdentification;
            if (clone == null)
            {
                return null;
            }

            return clone;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ModelIdentification);
        }

        public bool Equals(ModelIdentification other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (MaskId != other.MaskId)
                return false;

            if (PolyId != other.PolyId)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal objects hashing alike whatever their mask and poly;
            // hashed collections then decide by Equals alone.
            return 0;
        }

        public override string ToString()
        {
            return $"{MaskId}/{PolyId} {ModelName}".Trim();
        }
    }
}
