/*
 * Empty common base for virtual resource types such as LeanVirtualRandomAnalog, which the type
 * library returns.
 */
namespace Dalvato.Go.Business.Lean
{
    public abstract class LeanVirtualResourceType
    {
    }
}
