using System;

namespace System.Web.Script.Serialization
{
    /// <summary>
    /// Specifies a property or field should be ignored by the JavaScriptSerializer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    internal sealed class ScriptIgnoreAttribute : Attribute 
    {
    }
}
