/*
 * Outcome of a parameter write on one device, including lost link.
 */
namespace Dalvato.Go.Business.Parameters.WriteReport
{
    public enum ParameterWriteResultDevice
    {
        AllOk,
        NoLink,
        SomeErrors
    }
}
