/*
 * Names component sets: data acquisition, media factory, or All.
 */
namespace Dalvato.Go.Business.Helpers
{
    public enum ComSet
    {
        DataAcquisition,
        MediaFactory,
        All
    }
}
