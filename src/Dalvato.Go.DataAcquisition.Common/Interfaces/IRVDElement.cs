/*
 * Base of all RVD elements: an id, a position and an element type.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDElement
    {
        int Id { get; }
        int XPos { get; }
        int YPos { get; }

        RVDType RVDType { get; }
    }
}
