/*
 * Tracks which components are selected on the design surface as an ordered list whose first entry
 * is the primary selection. SetSelectedComponents either replaces the list or, for click-style
 * requests, applies Ctrl/Shift toggling or single-item replacement. It raises SelectionChanging
 * before the update and SelectionChanged after it. The constructor subscribes to the host's
 * ComponentRemoved, so removing a selected component resets the selection to the root component. A
 * RightMousePressed flag, when set, makes the next selection request do nothing.
 */
using Dalvato.Go.Constants;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    public class LayoutSelectionService : ISelectionService
    {
        #region Private fields

        private IDesignerHost _host;
        /// <summary>
        /// Order matters: index 0 is PrimarySelection, and toggling inserts at the front.
        /// </summary>
        private ArrayList _selectedComponents;
        #endregion

        #region Public RightMousePressed

        public bool RightMousePressed { get; set; }
        #endregion

        #region Constructor

        public LayoutSelectionService(IDesignerHost host)
        {
            _host = host;
            _selectedComponents = new ArrayList();

            RightMousePressed = false;

            // attach event to monitor for component removed

            IComponentChangeService service = (IComponentChangeService)_host.GetService(typeof(IComponentChangeService));
            // The host must already provide IComponentChangeService when this runs;
            // LayoutDesignerHost registers itself before creating this service.
            service.ComponentRemoved += new ComponentEventHandler(this.OnComponentRemoved);
        }
        #endregion

        #region ISelectionService Members

        /// <summary>
        /// Returns if a component is selected
        /// </summary>
        public bool GetComponentSelected(object component)
        {
            bool blnRetVal = false;

            blnRetVal = _selectedComponents.Contains(component);

            return blnRetVal;
        }

        /// <summary>
        /// Returns collection of selected components
        /// </summary>
        public ICollection GetSelectedComponents()
        {
            // Returns a copied array, so callers cannot change the selection through it.
            return _selectedComponents.ToArray();
        }


        /// <summary>
        /// Set the components selected.
        /// <para>Default: Replace</para>
        /// </summary>
        public void SetSelectedComponents(ICollection components)
        {
            this.SetSelectedComponents(components, SelectionTypes.Replace);
        }

     

        public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
        {
            var rightMouse = new RightMouseMessageFilter(false, this);

            System.Windows.Forms.Application.AddMessageFilter(rightMouse);

            // While the flag is set, the request is dropped: the flag is reset, no event is raised
            // and the selection stays as it was.
            if (RightMousePressed)
            {
                System.Console.WriteLine(" ==> [LayoutSelectionService] Mouse Right Click!");
                RightMousePressed = false;
                return;
            }

            bool ctrlPressed = false;
            bool shiftPressed = false;

            if (this.SelectionChanging != null)
            {
                this.SelectionChanging(this, EventArgs.Empty);
            }

            // Null or empty input selects the root component.
            if (components == null || components.Count == 0)
            {
                components = new object[] { _host.RootComponent };
            }

            // Modifier keys are read only for requests that include the Click flag; other types
            // behave as if no key is held.
            if ((selectionType & SelectionTypes.Click) == SelectionTypes.Click)
            {
                ctrlPressed = (Control.ModifierKeys & Keys.Control) == Keys.Control;
                shiftPressed = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
            }

            // Replace clears the list and then adds each non-null component once, in input order,
            // so the first one given becomes primary.
            if (selectionType == SelectionTypes.Replace)
            {
                // useful when a Wizard is executed because clear previous selected components to put on top the new components.
                _selectedComponents.Clear();

                foreach (IComponent component in components)
                {
                    if (component != null)
                    {
                        if (!_selectedComponents.Contains(component))
                        {
                            _selectedComponents.Add(component);
                        }
                    }
                }
            }
            else
            {
                // Remove components that are no longer selected.
                if (_selectedComponents.Count == 1 && !ctrlPressed && !shiftPressed)
                {
                    // With exactly one item selected and no modifier held, any incoming component
                    // that is not already selected clears the list first.
                    foreach (IComponent component in components)
                    {
                        if (!_selectedComponents.Contains(component))
                        {
                            _selectedComponents.Clear();
                        }
                    }
                }

                foreach (IComponent component in components)
                {
                    if (component != null)
                    {
                        // With Ctrl or Shift, each component is toggled: an unselected one is
                        // inserted at the front and becomes primary, and a selected one is
                        // removed. Example: with [A] selected, Ctrl-click B gives [B, A], and
                        // Ctrl-click A then gives [B].
                        if (ctrlPressed || shiftPressed)
                        {
                            if (_selectedComponents.Contains(component))
                            {
                                _selectedComponents.Remove(component);
                            }
                            else
                            {
                                _selectedComponents.Insert(0, component);
                            }
                        }
                        else
                        {
                            // Without a modifier, each component replaces the whole list, so when
                            // several are passed only the last one stays selected. Both branches
                            // end with the same single-item list.
                            if (_selectedComponents.Contains(component))
                            {
                                _selectedComponents.Clear();
                                _selectedComponents.Insert(0, component);
                            }
                            else
                            {
                                _selectedComponents.Clear();
                                _selectedComponents.Add(component);
                            }
                        }
                    }
                }
            }

            // SelectionChanged is raised after every handled request, whether or not the list
            // actually changed.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region PrimarySelection

        public object PrimarySelection
        {
            get
            {
                // Null only when the list is empty.
                if (_selectedComponents.Count > 0)
                {
                    return _selectedComponents[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Number of selected components
        /// </summary>
        public int SelectionCount { get { return _selectedComponents.Count; } }

        /// <summary>
        /// Event raised on selectechanging
        /// </summary>
        public event EventHandler SelectionChanging;

        /// <summary>
        /// selectedchanged event
        /// </summary>
        public event EventHandler SelectionChanged;
        #endregion

        #region ComponentIsSurfaceForm
        private bool ComponentIsSurfaceForm(IComponent component)
        {
            return component is Form && component.Site.Name == Go.Constants.LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME;
        }
        #endregion

        #region OnSelectionChangeEvent
        /// <summary>
        /// Handler exceptions are caught and discarded, so a failing subscriber does not interrupt
        /// the caller.
        /// </summary>
        internal void OnSelectionChanging(System.EventArgs e)
        {
            try
            {
                if (this.SelectionChanging != null)
                {
                    this.SelectionChanging(this, e);
                }
            }
            catch (System.Exception)
            {
            }
        }

        internal void OnSelectionChanged(System.EventArgs e)
        {
            try
            {
                if (this.SelectionChanged != null)
                {
                    this.SelectionChanged(this, e);
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region OnComponentRemoved

        /// <summary>
        /// onremove, make sure we don't keep our component collections from maintaining component references they shouldn't
        /// </summary>
        internal void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            // Only the removal of a selected component changes the selection. The list then ends
            // up holding just the root component, whatever else was selected, and the
            // ComponentEventArgs is passed on as the event argument.
            if (_selectedComponents.Contains(e.Component))
            {
                try
                {
                    this.OnSelectionChanging(e);
                }
                catch (System.Exception)
                {
                }

                _selectedComponents.Remove(e.Component);

                if (_selectedComponents.Count == 0)
                {
                    _selectedComponents.Add(_host.RootComponent);
                }

                _selectedComponents.Clear();
                _selectedComponents.Add(_host.RootComponent);

                this.OnSelectionChanged(e);
            }
        }
        #endregion

    }
}
