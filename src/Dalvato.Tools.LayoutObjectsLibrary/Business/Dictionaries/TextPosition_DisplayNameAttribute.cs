/*
 * A DisplayName attribute whose name is AttributesDictionary.LocalizeKeyName applied to the given
 * key.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextPosition_DisplayNameAttribute : DisplayNameAttribute 
    {
        public TextPosition_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
