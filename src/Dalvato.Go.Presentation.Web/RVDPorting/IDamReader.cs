/*
 * Declares one contract: reading a byte buffer for a network handle and address.
 */
namespace Dalvato.Go.Presentation.Web.RVDPorting
{
    public interface IDamReader
    {
        byte[] ReadBuffer(int networkHandle, int address);
    }
}
