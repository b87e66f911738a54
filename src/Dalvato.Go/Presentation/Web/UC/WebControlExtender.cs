/*
 * Extension methods that treat a WebControl's CssClass as a whitespace-separated set of class
 * names. Adding and removing both check HasClass first, so adding a name already present or
 * removing one that is absent leaves CssClass untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public static class WebControlExtender
    {
        public static void AddClass(this WebControl control, string className)
        {
            if (!HasClass(control, className))
            {
                // The name is appended after a space, so an empty CssClass becomes " hiddenLabel";
                // the leading space is harmless because splitting drops empty words.
                control.CssClass = control.CssClass + " " + className;
            }
        }

        public static IEnumerable<string> CssClasses(this WebControl control)
        {
            return WebControlExtender.SplitWords(control.CssClass);
        }

        public static bool HasClass(this WebControl control, string className)
        {
            // This is a whole-word test, so "hidden" does not match "hiddenLabel".
            return CssClasses(control).Contains(className);
        }

        public static void RemoveClass(this WebControl control, string className)
        {
            if (!HasClass(control, className))
            {
                return;
            }

            var classNames = CssClasses(control).Where(n => !n.Equals(className));
            // Rejoining with single spaces also tidies the spacing, e.g. "a  hiddenLabel b"
            // becomes "a b".
            control.CssClass = String.Join(" ", classNames);
        }

        public static void SetClass(this WebControl control, string className, bool condition)
        {
            if(condition)
            {
                AddClass(control, className);
            }
            else
            {
                RemoveClass(control, className);
            }
        }

        public static void ToggleClass(this WebControl control, string className)
        {
            if (HasClass(control, className))
            {
                RemoveClass(control, className);
            }
            else
            {
                AddClass(control, className);
            }
        }

        public static List<string> SplitWords(string text, params char[] wordSeparators)
        {
            // With no separators passed, as CssClasses calls it, string.Split splits on
            // whitespace; trimming and dropping empties then removes the blanks left by repeated
            // spaces.
            var stringSplit = new List<string>(text.Split(wordSeparators));
            for (int idx=0; idx<stringSplit.Count; ++idx)
            {
                stringSplit[idx] = stringSplit[idx].Trim();
            }
            stringSplit.RemoveAll(string.IsNullOrEmpty);
            stringSplit.TrimExcess();
            return stringSplit;
        }
    }
}
