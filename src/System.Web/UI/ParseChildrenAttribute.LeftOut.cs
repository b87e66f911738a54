using System;

namespace System.Web.UI
{
    /// <summary>
    /// Allowed on any target, at most once, and inherited by derived classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public sealed class ParseChildrenAttribute : Attribute
    {
        /// <summary>
        /// Un ParseChildrenAttribute che determina se gli elementi annidati devono trasformarsi in controlli server o essere trattati come proprietà di un controllo restituito dal server.
        /// </summary>
        public ParseChildrenAttribute(bool parseChildren)
        {
            this._parseChildren = parseChildren;
        }

        private readonly bool _parseChildren;
        public bool ParseChildren
        {
            get
            {
                return this._parseChildren;
            }
        }
    }
}
