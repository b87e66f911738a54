using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Templates
{
    /// <summary>
    /// Template language: specifies the kind of format of the string.
    /// </summary>
    internal enum AlarmTemplateType
    {
        /// <summary>
        /// None, incorrect or non supported.
        /// </summary>
        None,
        /// <summary>
        /// The template is a valid XML subset.
        /// </summary>
        Xml,
        /// <summary>
        /// The template is a plain text.
        /// </summary>
        Format
    }
}
