/*
 * Target-address counterpart of the Micronet source brick, also one byte long through its Micronet
 * coordinate type. It is stateless, and its clone is a fresh instance.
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
    [ArchiveType(16111u)]
    public class CpbMicronetTargetAddress : CpbTargetAddress
    {
        public CpbMicronetTargetAddress()
        {
        }

        protected override CpbAddress SpecializedClone()
        {
            return new CpbMicronetTargetAddress();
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
