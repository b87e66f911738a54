/*
 * A Description attribute whose text comes from localizing the constructor key via
 * AttributesDictionary.LocalizeKeyName.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextFont_DescriptionAttribute : DescriptionAttribute 
    {
        public TextFont_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
