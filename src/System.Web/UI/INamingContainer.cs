namespace System.Web.UI
{
    /// <summary>
    /// Marks a control that is a naming container for its child controls.
    /// </summary>
    public interface INamingContainer
    {
    }
}
