
/*
 * Declares user controls as template controls that add no members of their own.
 */
namespace System.Web.UI
{
    public class UserControl : TemplateControl
    {

    }
}
