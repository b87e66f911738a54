namespace System.Web
{
    /// <summary>
    /// A server call a page makes by requesting "&lt;Key&gt;.rix"; HttpRemoteInvocationHandler finds
    /// the subtypes in the application's assembly and runs the one whose Key is asked for.
    /// </summary>
    public abstract class RemoteInvocation
    {
        /// <summary>
        /// The name, without ".rix", the invocation answers to.
        /// </summary>
        public abstract string Key { get; }

        /// <summary>
        /// True: one instance serves every request; false: a new instance per request.
        /// </summary>
        public virtual bool IsSingleInstance
        {
            get { return true; }
        }

        public abstract void RequestProcessingTask(HttpContext context);
    }
}
