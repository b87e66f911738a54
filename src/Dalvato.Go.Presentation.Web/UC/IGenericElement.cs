/*
 * Contract for an element returning its Father element, its GenericGrid and structured control
 * name.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public interface IGenericElement
    {
        IGenericElement Father();
        GenericGrid Grid();
        string StructuredControlName();
    }
}
