using System;
using System.ComponentModel.Design;

namespace Dalvato.Tools.LayoutDesigner.Hosting
{
    /// <summary>
    /// Switches the surface's tab-order mode: the framework's design-time TabOrder (internal to
    /// System.Design) is created over the designer host to show and edit the tab indexes, and
    /// disposed to leave the mode. Hooking while the mode is on leaves it.
    /// </summary>
    public class TabOrderHooker
    {
        private IDisposable _tabOrder;

        public void HookTabOrder(IDesignerHost host)
        {
            if (_tabOrder != null)
            {
                DisposeTabOrder();
                return;
            }
            Type tabOrderType = typeof(ComponentDesigner).Assembly.GetType("System.Windows.Forms.Design.TabOrder", true);
            _tabOrder = (IDisposable)Activator.CreateInstance(tabOrderType, new object[] { host });
        }

        public void DisposeTabOrder()
        {
            if (_tabOrder == null)
            {
                return;
            }
            _tabOrder.Dispose();
            _tabOrder = null;
        }
    }
}
