/*
 * Pairs a resource's full coordinates with the descriptor it came from.
 */
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Lean
{
    public sealed class LeanResourcePoint
    {
        public ResourceCoordinates Coordinates { get; set; }

        public LeanResourceDescriptor Descriptor { get; set; }
    }
}
