/*
 * Cross-reference operator with no members of its own. All parsing and solving comes from
 * RpnOperatorAccessCoordinatesCrossReference, and only its type and archive id 15243 set it apart.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15243)]
    public class RpnOperatorParameterReference : RpnOperatorAccessCoordinatesCrossReference
    {
        public RpnOperatorParameterReference() : base()
        {

        }
    }
}
