/*
 * A Description attribute; its text is the given key localized by
 * AttributesDictionary.LocalizeKeyName.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextResource_DescriptionAttribute : DescriptionAttribute 
    {
        public TextResource_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
