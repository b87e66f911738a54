/*
 * Carries one data-bound item with its text and HTML rendering, so handlers can read the item and
 * replace the output.
 */
using System;

namespace System.Web.UI.WebControls
{

    public sealed class DatabindItemEventArgs : EventArgs
    {
        #region FIELDS

        private object _item;
        private string _text;
        private string _html;

        #endregion

        #region CONSTRUCTORS

        public DatabindItemEventArgs(object item, string text, string html)
        {
            // All three values must be non-null on construction; each null one throws with its
            // parameter name.
            if (item == null) throw new ArgumentNullException("item");
            if (text == null) throw new ArgumentNullException("text");
            if (html == null) throw new ArgumentNullException("html");
            _item = item;
            _text = text;
            _html = html;
        }
        #endregion

        #region PROPERTIES

        public object Item { get { return _item; } }

        public string Text
        {
            get { return _text; }
            // Unlike Html, this setter accepts null.
            set { _text = value; }
        }

        public string Html
        {
            get { return _html; }
            set
            {
                // Html may be replaced but never with null.
                if (value == null) throw new ArgumentNullException("value");
                _html = value;
            }
        }
        #endregion
    }

}
