/*
 * Outcome of a parameter write overall, including no device selected.
 */
namespace Dalvato.Go.Business.Parameters.WriteReport
{
    public enum ParameterWriteResultOverall
    {
        AllOk,
        SomeErrors,
        NoDeviceSelected
    }
}
