/*
 * Holds one parameter's write outcome, with its value and measurement unit kept as plain strings.
 */
namespace Dalvato.Go.Business.Parameters.WriteReport
{
    public sealed class ParameterResult
    {
        #region Fields & Properties

        public string Label { get; set; }

        public string MeasurementUnit { get; set; }

        public ParameterWriteResultParameter Result { get; set; }

        public string Value { get; set; }

        #endregion
    }
}
