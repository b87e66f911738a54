using System;
using System.Reflection;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.Attributes
{
    /// <summary>
    /// Marks a member with a label, so reflection finds it by role rather than by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class MemberLabelAttribute : Attribute
    {
        public MemberLabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; }
    }

    public static class AttributeExtensions
    {
        /// <summary>
        /// The member's own attribute of type A, or null.
        /// </summary>
        public static A GetAttribute<A>(this MemberInfo member) where A : Attribute
        {
            return ReflectionHelper.GetAttribute<A>(member);
        }
    }
}
