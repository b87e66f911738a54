/*
 * Declares the callback shape that receives the SystemMailWrapper whose send completed.
 */
namespace Dalvato.Go.Routing.Common
{
    public delegate void SystemMailWrapperResult(SystemMailWrapper smw);
}
