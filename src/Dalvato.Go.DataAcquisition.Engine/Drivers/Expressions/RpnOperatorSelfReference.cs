/*
 * Cross-reference operator that takes no parameters. Its configuration text must be null or empty,
 * and everything else comes from RpnOperatorAccessCoordinatesCrossReference.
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
    [ArchiveType(15241)]
    public class RpnOperatorSelfReference : RpnOperatorAccessCoordinatesCrossReference
    {
        public RpnOperatorSelfReference() : base()
        {

        }

        /// <summary>
        /// This replaces the base parsing entirely, so no reference is read from the text. Both
        /// null and "" succeed.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            // Must be empty
            if(String.IsNullOrEmpty(test))
            {
                return true;
            }
            
            return false;
        }
    }
}
