using System;

namespace Dalvato.Go.DataAcquisition.Common.GUIBinding
{
    /// <summary>
    /// Indicates that the property shall be a candidate to be bound with a GUI's control of a GO's project.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class BindToGUIAttribute : Attribute
    {
        /// <summary>
        /// Shortcut for the two-argument constructor with publishTo3rdParty set to false.
        /// </summary>
        public BindToGUIAttribute(string description)
            : this(description, false)
        {
        }

        /// <summary>
        /// At most one per property, and not inherited by overriding properties.
        /// </summary>
        public BindToGUIAttribute(string description, bool publishTo3rdParty)
        {
            Description = description;
            PublishTo3rdParty = publishTo3rdParty;
        }

        public string Description
        {
            get;
            set;
        }

        public bool PublishTo3rdParty
        {
            get;
            set;
        }
    }
}
