using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// Router data that carries the media to use, primary at index 0 and secondary at index 1.
    /// </summary>
    public interface IMediaPrioritized
    {
        MediumCompatibility[] MediaPriority { get; }
    }
}
