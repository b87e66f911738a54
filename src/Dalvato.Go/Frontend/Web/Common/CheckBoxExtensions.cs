/*
 * Reads a checkbox's state straight from the posted form: browsers post "on" for a ticked box
 * without a value attribute and nothing for an unticked one, giving false.
 */
using System.Web.UI.WebControls;

namespace Dalvato.Go.Frontend.Web.Common
{
    public static class CheckBoxExtensions
    {
        public static bool IsChecked(this CheckBox checkBox)
        {
            string keyValue = checkBox.Page.Request.Form[checkBox.UniqueID];
            return keyValue == "on";
        }
    }
}
