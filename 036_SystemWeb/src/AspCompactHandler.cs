using System;
using System.Reflection;
using System.Web.UI;

namespace System.Web {
    public class AspCompactHandler: IHttpHandler {
        public void ProcessRequest(HttpContext context) {
            RequestCache.Clear();

            var parser = new Parser(context.Application.GetType().Assembly, context);
            var page = (Page)parser.LoadControl(context.Request.Filename);

            page.BindEventHandlers();

            page.ProcessRequest(context);
            page.RestoreViewState();
            page.OnLoad(EventArgs.Empty);
            page.CheckEvents();
            page.OnPreRender(EventArgs.Empty);
            page.SaveViewState();

            page.RenderPage(context.Response);
            context.Response.Flush();
        }

        public bool IsReusable {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
