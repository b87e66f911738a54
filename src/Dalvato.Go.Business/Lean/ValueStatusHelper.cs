/*
 * Converts an AcquiredValueState to the acquisition ValueStatus.
 */
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    public static class ValueStatusHelper
    {
        /// <summary>
        /// Error, NoLink and Unknown map to their namesakes. Ok and any other state map to
        /// NotMapped, which GetAcquiredValueState in AcquiredValue turns back into Ok.
        /// </summary>
        public static ValueStatus ToValueStatus(this AcquiredValueState state)
        {
            switch (state)
            {
                case AcquiredValueState.Error:
                    return ValueStatus.Error;

                case AcquiredValueState.NoLink:
                    return ValueStatus.NoLink;

                case AcquiredValueState.Unknown:
                    return ValueStatus.Unknown;
            }

            return ValueStatus.NotMapped;
        }
    }
}
