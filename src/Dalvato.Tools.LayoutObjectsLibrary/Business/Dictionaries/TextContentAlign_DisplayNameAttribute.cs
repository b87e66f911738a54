/*
 * A DisplayName attribute whose shown name is the given key passed through
 * AttributesDictionary.LocalizeKeyName when constructed.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    public class TextContentAlign_DisplayNameAttribute : DisplayNameAttribute 
    {
        public TextContentAlign_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
