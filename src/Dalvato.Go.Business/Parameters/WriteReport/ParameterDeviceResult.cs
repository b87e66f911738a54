/*
 * Holds one device's write outcome and folds its per-parameter results into a single device
 * verdict.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using System.Linq;

namespace Dalvato.Go.Business.Parameters.WriteReport
{
    public sealed class ParameterDeviceResult
    {
        List<ParameterResult> _parameterResults = new();

        #region Fields & Properties

        public DeviceCoordinates DeviceCoordinates { get; set; }

        public ParameterWriteResultDevice DeviceResult
        {
            get
            {
                // A lost link overrides any parameter results; otherwise every result must be Ok,
                // so an empty list counts as AllOk.
                if (IsNoLink) return ParameterWriteResultDevice.NoLink;
                return ParameterResults.All(r => r.Result == ParameterWriteResultParameter.Ok) ? ParameterWriteResultDevice.AllOk : ParameterWriteResultDevice.SomeErrors;
            }
        }

        /// <summary>
        /// The getter is private, so outside code can only set this flag; DeviceResult is what
        /// reads it.
        /// </summary>
        public bool IsNoLink { private get; set; }

        public List<ParameterResult> ParameterResults
        {
            get { return _parameterResults ?? (_parameterResults = []); }
        }

        #endregion
    }
}
