namespace System.Web
{
    /// <summary>
    /// HTTP runtime.
    /// </summary>
    public class HttpRuntime
    {
        /// <summary>
        /// This class holds no state, and the constructor does nothing.
        /// </summary>
        public HttpRuntime()
        {
        }
    }
}
