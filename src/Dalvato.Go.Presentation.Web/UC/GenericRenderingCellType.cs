/*
 * Nine ways a generic cell renders, from plain text to inputs and links.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public enum GenericRenderingCellType
    {
        Text,
        TextBox,
        TextArea,
        CheckBox,
        Radio,
        Select,
        Literal,
        DirectOutput,
        Link
    }

}
