/*
 * Forwards client script blocks to the page's startup scripts, keyed by key alone.
 */
using System.Web.UI;

namespace System.Web.UI {
    public class ClientScriptManager {
        private readonly Page _page;

        internal ClientScriptManager(Page page) {
            _page = page;
        }

        public void RegisterClientScriptBlock(Type type, string key, string script) {
            _page.RegisterStartupScript(key, script);
        }
    }
}
