/*
 * Attribute holding one true/false flag, set in its constructor and read back through
 * ParseChildren; it can be applied to any target and is inherited.
 */
using System;

namespace System.Web.UI
{
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public sealed class ParseChildrenAttribute : Attribute
    {
        /// <exclude/>
		private bool _parseChildren;
		/// <exclude/>
        public ParseChildrenAttribute(bool parseChildren)
        {
            _parseChildren = parseChildren;
        }
 
        public bool ParseChildren
        {
            get { return _parseChildren; }
        }
    }
}
