namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration of all possible types of template binds (template ownership on resources or alarms)
    /// </summary>
    public enum TemplateBindTypes
    {
        /// <summary>
        /// None is 0, the default for a value that was never set.
        /// </summary>
        None = 0,
        Embedded = 1,
        External = 2
    }
}
