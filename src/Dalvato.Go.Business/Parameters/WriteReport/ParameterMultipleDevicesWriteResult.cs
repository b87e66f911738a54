/*
 * Gathers per-device write results into one overall verdict, and keeps label dictionaries and a
 * skipped-label list that this class only stores.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Parameters.WriteReport
{
    public sealed class ParameterMultipleDevicesWriteResult
    {
        #region Fields & Properties

        List<ParameterDeviceResult> _deviceResults;

        public List<ParameterDeviceResult> DeviceResults
        {
            get { return _deviceResults ?? (_deviceResults = []); }
        }

        public ParameterWriteResultOverall Overall
        {
            get
            {
                // An empty device list is reported as no device selected, not as success.
                if (DeviceResults.Count == 0)
                {
                    return ParameterWriteResultOverall.NoDeviceSelected;
                }

                // A device reporting NoLink or SomeErrors makes the overall result SomeErrors.
                return DeviceResults.All(r => r.DeviceResult == ParameterWriteResultDevice.AllOk) ? ParameterWriteResultOverall.AllOk : ParameterWriteResultOverall.SomeErrors;
            }
        }

        Dictionary<string, string> _readAndWrittenParameters;

        public Dictionary<string, string> ReadAndWrittenParameters
        {
            get { return _readAndWrittenParameters ?? (_readAndWrittenParameters = new Dictionary<string, string>()); }
            // Null may be assigned; the next get then replaces it with a fresh empty dictionary.
            set { _readAndWrittenParameters = value; }
        }

        public List<string> SkippedLabels { get; set; }

        #endregion
    }
}
