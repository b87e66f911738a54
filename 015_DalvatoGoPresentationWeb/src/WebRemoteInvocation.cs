using System.Web;

namespace Dalvato.Go.Presentation.Web
{
    /// <summary>
    /// Base of the web pages' remote invocations: each request's context is kept for Process,
    /// which reads Request and Session and writes its answer to Response.
    /// </summary>
    public abstract class WebRemoteInvocation : RemoteInvocation
    {
        protected HttpContext Context { get; private set; }

        protected HttpRequest Request
        {
            get { return Context.Request; }
        }

        protected HttpResponse Response
        {
            get { return Context.Response; }
        }

        protected HttpSession Session
        {
            get { return Context.Session; }
        }

        public override void RequestProcessingTask(HttpContext context)
        {
            Context = context;
            Process();
        }

        protected abstract void Process();
    }
}
