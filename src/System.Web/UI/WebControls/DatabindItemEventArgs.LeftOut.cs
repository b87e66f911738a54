/*
 * Carries a bound item together with its text and HTML, and all three must be non-null at
 * construction. Item cannot change afterwards. Text may later be set to any value, including null,
 * while the Html setter rejects null.
 */
using System;

namespace System.Web.UI.WebControls
{
    public sealed class DatabindItemEventArgs : EventArgs
    {
        #region -- Variables --

        private Object _item;
        private String _text;
        private String _html;

        #endregion -- Variables --

        #region -- Constructors --

        public DatabindItemEventArgs(Object item, String text, String html)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (text == null) throw new ArgumentNullException("text");
            if (html == null) throw new ArgumentNullException("html");

            _item = item;
            _text = text;
            _html = html;
        }

        #endregion -- Constructors --

        #region -- Properties --

        public Object Item => _item;

        public String Text
        {
            get => _text;
            set => _text = value;
        }

        public String Html
        {
            get => _html;
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _html = value;
            }
        }
        #endregion -- Properties --
    }
}
