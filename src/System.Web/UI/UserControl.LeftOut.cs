/*
 * A TemplateControl with no additions, which Parser creates for ascx files that lack an Inherits
 * directive.
 */
namespace System.Web.UI
{
    public class UserControl : TemplateControl
    {
        public UserControl() : base() { }
    }
}
