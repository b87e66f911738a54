/*
 * Collects attribute pairs and CSS class names, then on every property read lists each collection
 * with Distinct and a space separator.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class Quirks
    {
        public string Attributes => StringHelper.Listing(_attributes.Distinct(), " ");

        public string Classes => StringHelper.Listing(_classes.Distinct(), " ");

        private readonly List<string> _attributes = new List<string>();
        private readonly List<string> _classes = new List<string>();

        public void AddAttribute(string newAttribute, string value)
        {
            // Distinct compares the whole name="value" text, so one name added with two different
            // values appears twice.
            _attributes.Add(newAttribute + "=\"" + value + "\"");
        }

        public void AddClass(string newClass)
        {
            _classes.Add(newClass);
        }
    }
}
