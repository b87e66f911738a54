/*
 * Read and write progress of a device parameter instance, from NeverRead onward.
 */
namespace Dalvato.Go.Business.Parameters
{
    public enum DeviceParameterInstanceState
    {
        NeverRead,
        Reading,
        Read,
        Writing
    }
}
