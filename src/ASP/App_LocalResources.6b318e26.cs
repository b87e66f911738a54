/*
 * Two static classes each create, on first read of their ResourceManager property, a resource
 * manager for one local resource base name in the assembly that holds the class, and keep it for
 * later reads. The first class also reads the "objGrid.ResourceKey" string through that manager.
 * Each other property goes through the getter, so no call order is needed.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Reflection;
using System.Web.Compilation;

namespace ASP {
    /// <summary>
    /// ASP.UC_showalarmsdetail_aspx_cs 的强类型解析类
    /// </summary>
    public static class __ResXResources_UC_showalarmsdetail {
        /// <summary>
        /// Null until the first read of ResourceManager, then shared by every caller in the
        /// application domain.
        /// </summary>
        private static System.Resources.ResourceManager _resMgr;

        /// <summary>
        /// 实现缓存的静态资源管理器
        /// </summary>
        internal static ResourceManager ResourceManager {
            get {
                // The check and assignment take no lock, so concurrent first reads may each build
                // a manager; any of them looks up the same base name in the same assembly.
                if (object.ReferenceEquals(_resMgr, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ASP.App_LocalResources.UC_ShowAlarmsDetail.aspx", typeof(__ResXResources_UC_showalarmsdetail).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }

        /// <summary>
        /// objGrid 资源
        /// </summary>
        internal static object _objGrid_ResourceKey {
            get {
                // Looked up for the current UI culture; the property is typed object although the
                // value comes back as a string, or null when the key is absent.
                return ResourceManager.GetString("objGrid.ResourceKey");
            }
        }
    }

    /// <summary>
    /// ASP.UC_toolbar_ascx_cs 的强类型解析类
    /// </summary>
    public static class __ResXResources_UC_toolbar {
        private static System.Resources.ResourceManager _resMgr;

        /// <summary>
        /// 实现缓存的静态资源管理器
        /// </summary>
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resMgr, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ASP.App_LocalResources.UC_ToolBar.ascx", typeof(__ResXResources_UC_toolbar).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
    }
}
