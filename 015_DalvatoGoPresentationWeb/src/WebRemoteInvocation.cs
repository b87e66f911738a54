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

        /// <summary>
        /// The signed-in user's culture, as the pages keep it in the session.
        /// </summary>
        protected string CultureCode
        {
            get { return (string)Session["UserCultureCode"]; }
        }

        public override void RequestProcessingTask(HttpContext context)
        {
            Context = context;
            Process();
        }

        protected abstract void Process();

        /// <summary>
        /// The same culture as a CultureInfo, as the pages' CultureInfo gives it.
        /// </summary>
        protected System.Globalization.CultureInfo CultureInfo
        {
            get { return System.Globalization.CultureInfo.GetCultureInfo(CultureCode); }
        }
    }
}
