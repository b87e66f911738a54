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
            get { return System.Globalization.CultureInfo.CreateSpecificCulture(CultureCode); }
        }

        protected Helpers.SessionHelper SessionHelper
        {
            get { return new Helpers.SessionHelper(Context); }
        }

        /// <summary>
        /// A numeric label of the dictionary's group 1, as the pages' Translate gives it.
        /// </summary>
        protected string Translate(short labelCode)
        {
            return global::Dalvato.Go.Dictionary.DictionaryFacade.GetDictionaryItem(CultureCode, 1, labelCode);
        }

        protected string Translate(global::Dalvato.Go.Constants.TranslationEntry entry)
        {
            return entry.Translate(CultureCode);
        }

        /// <summary>
        /// Answers with the result as JSON, in the form the Web API gives an ActionResult (ActionResultDto).
        /// </summary>
        protected void WriteResponse(global::Dalvato.Go.BusinessObjects.ActionResult result)
        {
            Response.Write(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new { Type = (int)result.Type, result.IsSuccessful, Message = result.GetMessage(CultureInfo) }));
        }
    }
}
