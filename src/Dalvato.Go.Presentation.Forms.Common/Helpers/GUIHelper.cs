using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Dalvato.Go.Presentation.Forms.Common.Helpers
{
    /// <summary>
    /// Helper API for CommonForms
    /// </summary>
    public class GUIHelper
    {
        /// <summary>
        /// Fill the combobox with all values of generic enum <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type of the enum</typeparam>
        /// <param name="cb">ComboBox for which fill the combox items</param>
        public static void FillComboBox<T>(ComboBox cb)
        {
            List<string> enumValues = EnumList(typeof(T));
            cb.Items.Clear();

            if (enumValues.Count > 0)
            {
                foreach (string v in enumValues)
                {
                    cb.Items.Add(v);
                }
                // Selects the first entry so GetEnum has a string to parse right after filling.
                cb.SelectedItem = cb.Items[0];
            }
        }

        /// <summary>
        /// Return the selected enumerator.
        /// </summary>
        /// <typeparam name="T">Type of the enumerator to return.</typeparam>
        /// <param name="cb">ComboBox from which find the seledted item.</param>
        /// <returns>Enumerator associated to current selected item.</returns>
        public static T GetEnum<T>(ComboBox cb)
        {
            string item = cb.SelectedItem as string;
            // Matching ignores case, and a name that is not a member of T throws. With nothing
            // selected, or a non-string item, item is null and Enum.Parse throws.
            return (T)Enum.Parse(typeof(T), item, true);
        }

        /// <summary>
        /// Get the public field list available in input type (must be an enum).
        /// </summary>
        /// <param name="anEnum">An enum type</param>
        /// <returns>The public fields of <paramref name="anEnum"/> or an empty list.</returns>
        private static List<string> EnumList(Type anEnum)
        {
            List<string> liste = new List<string>();
            // A non-enum T yields an empty list, so FillComboBox leaves the box cleared with no
            // selection.
            if (anEnum.IsEnum)
            {
                // Public static fields of an enum type are exactly its named members. The instance
                // field value__ is excluded by these flags.
                FieldInfo[] fieldInfos = anEnum.GetFields(BindingFlags.Public | BindingFlags.Static);
                foreach (FieldInfo e in fieldInfos)
                {
                    liste.Add(e.Name);
                }
            }
            return liste;
        }
    }
}
