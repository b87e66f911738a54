/*
 * A WebControl subclass that adds nothing and renders as a span.
 */
namespace System.Web.UI
{
    public sealed class Timer : WebControl
    {
        public Timer() : base() { }
    }
}
