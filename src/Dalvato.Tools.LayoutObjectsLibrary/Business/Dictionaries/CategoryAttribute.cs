/*
 * Declares property-grid category attributes that take a key, not a literal category name: each
 * constructor passes the key through AttributesDictionary.LocalizeKeyName and hands the result to
 * System.ComponentModel.CategoryAttribute. The attributes group properties by that resulting
 * string.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    /// <summary>
    /// All these classes have the same constructor and differ only in type, so reflection can
    /// filter attributes by class while grouping still uses the string.
    /// </summary>
    public class Container_CategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// The key is converted when the attribute instance is constructed, so the base class
        /// stores the converted string rather than the key.
        /// </summary>
        public Container_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Device_CategoryAttribute : CategoryAttribute
    {
        public Device_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Host_CategoryAttribute : CategoryAttribute
    {
        public Host_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Image_CategoryAttribute : CategoryAttribute
    {
        public Image_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Link_CategoryAttribute : CategoryAttribute
    {
        public Link_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Multivalue_CategoryAttribute : CategoryAttribute
    {
        public Multivalue_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Slider_CategoryAttribute : CategoryAttribute
    {
        public Slider_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Text_CategoryAttribute : CategoryAttribute
    {
        public Text_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }

    public class Viewer_CategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Grouping uses the converted string, so two keys that map to the same string share one
        /// category.
        /// </summary>
        public Viewer_CategoryAttribute(string keyName) : base(AttributesDictionary.LocalizeKeyName(keyName)) { }
    }
}
