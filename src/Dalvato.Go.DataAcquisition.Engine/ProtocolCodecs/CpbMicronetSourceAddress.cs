/*
 * Source-address brick bound to Micronet coordinates, so the inherited BrickLength resolves to one
 * byte. It has no state, so cloning just creates a new instance.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Binarization;
    using static Binarization.BinarizationImplementationCoverage;
    using static DataAcquisition.Constants.CPB;
    using Common;
    using System.Xml.Serialization;

    [Serializable]
    [ArchiveType(16110u)]
    public class CpbMicronetSourceAddress : CpbSourceAddress
    {
        public CpbMicronetSourceAddress()
        {
        }

        protected override CpbAddress SpecializedClone()
        {
            return new CpbMicronetSourceAddress();
        }

        protected override Type AddressType
        {
            get
            {
                return typeof(MicronetNetworkCoordinates);
            }
        }
    }
}
