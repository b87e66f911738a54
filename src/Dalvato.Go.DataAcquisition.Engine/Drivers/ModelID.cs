using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

    /// <summary>
    /// A device model: the mask (the family a driver covers) and the poly (the model within it).
    /// Two models are equal when mask and poly are; the name is only carried along.
    /// </summary>
    [Serializable]
    public class ModelID : INewDaModelIdentification, IEquatable<ModelID>
    {
        /// <summary>
        /// The mask of devices that have no driver of their own (the virtual ones below).
        /// </summary>
        public const ushort VirtualDeviceMaskId = ushort.MaxValue;

        public const ushort AutoDiscoveryMicronetPolyId = 1;
        public const ushort AutoDiscoveryModbusPolyId = 2;
        public const ushort SupervisorDevicePolyId = 3;
        public const ushort TestVirtualDevicePolyId = 4;

        public ModelID(uint mask, uint poly)
        {
            Mask = mask;
            Poly = poly;
        }

        public ModelID(INewDaModelIdentification identification)
            : this(identification.MaskId, identification.PolyId)
        {
            ModelName = (identification as ModelID)?.ModelName;
        }

        public uint Mask { get; }

        public uint Poly { get; }

        public string ModelName { get; set; }

        public ushort MaskId => (ushort)Mask;

        public ushort PolyId => (ushort)Poly;

        public bool Equals(ModelID other)
        {
            return !ReferenceEquals(other, null) && other.Mask == Mask && other.Poly == Poly;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ModelID);
        }

        public override int GetHashCode()
        {
            return (int)(Mask * 397 ^ Poly);
        }

        public override string ToString()
        {
            return Mask + "." + Poly;
        }
    }
}
