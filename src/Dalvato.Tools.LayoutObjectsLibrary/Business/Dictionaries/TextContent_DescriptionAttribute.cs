/*
 * A Description attribute whose text is the constructor's key localized through
 * AttributesDictionary.LocalizeKeyName.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextContent_DescriptionAttribute : DescriptionAttribute 
    {
        public TextContent_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
