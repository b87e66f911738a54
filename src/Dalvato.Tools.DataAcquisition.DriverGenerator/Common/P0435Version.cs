/*
 * Version states, where Default aliases NotEvaluated at zero.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public enum P0435Version
    {
        NotEvaluated,
        Default = NotEvaluated,
        Unrecognized,
        V3_16,
        V4_1
    }
}
