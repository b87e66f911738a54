/*
 * Groups response values into four maps from string to string, for images, numbers, statuses and
 * text, each starting empty. An AcceleratePolling flag starts as true.
 */
namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    using System.Collections.Generic;

    public class ResponseResourceValueSet
    {
        public bool AcceleratePolling = true;

        public Dictionary<string, string> Image = new Dictionary<string, string>();

        public Dictionary<string, string> Numeric = new Dictionary<string, string>();

        public Dictionary<string, string> Status = new Dictionary<string, string>();

        public Dictionary<string, string> Text = new Dictionary<string, string>();
    }
}
