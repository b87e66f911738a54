using System;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.ScheduledActions.Actions
{
    /// <summary>
    /// Inherence type profile for export action
    /// </summary>
    [Serializable]
    public enum ProfileType
    {
        /// <summary>
        /// Historical profile 
        /// </summary>
        [XmlEnum("historical")]
        Historical,
        /// <summary>
        /// Filtering profile
        /// </summary>
        [XmlEnum("filtering")]
        Filtering
    }
}
