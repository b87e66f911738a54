/*
 * A template control that keeps its content templates in a dictionary of controls created on first
 * access.
 */
using System.Collections;

namespace System.Web.UI
{
    public class MasterPage : TemplateControl
    {
        private IDictionary _contentTemplates;

        public IDictionary ContentTemplates
        {
            get
            {
                return _contentTemplates ?? (_contentTemplates = new CompactDictionary<Control>());
            }
        }
    }
}
