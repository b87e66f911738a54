/*
 * A Description attribute holding the given key after AttributesDictionary.LocalizeKeyName has
 * localized it.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextDevice_DescriptionAttribute : DescriptionAttribute 
    {
        public TextDevice_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
