namespace Dalvato.Go.Business.Actions
{
    using System.Collections.Generic;

    using Parameters;

    /// <summary>
    /// A parameter map written on one device (the commands page's on-demand parameter writing): the
    /// overall state and, by parameter index, each parameter's label, value and result.
    /// </summary>
    public sealed partial class WriteParameterMapAction
    {
        public sealed class MapWritingFeedback
        {
            public enum MapWritingOverallState
            {
                Ok,
                MapIncompatible
            }

            public MapWritingOverallState Overall { get; set; }

            public Dictionary<int, MapWritingResult> ParameterResults { get; } = new Dictionary<int, MapWritingResult>();
        }

        public sealed class MapWritingResult
        {
            public string Label { get; set; }

            public string Value { get; set; }

            public ParameterWritingResult Result { get; set; }
        }
    }
}
