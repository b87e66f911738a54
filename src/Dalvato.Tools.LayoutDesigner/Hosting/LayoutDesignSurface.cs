/*
 * Design surface for the layout designer that wraps the standard DesignSurface with helpers to
 * register services, create the single root component and add child controls to it. A root is
 * created either from a designer loader or from a type. It is then named and styled by its kind
 * (form, user control, control or plain component), and for controls it is given a size and a
 * fixed location. Child controls can only be created after the root exists, and they are parented
 * to it. A lazily created TabOrderHooker handles tab-order editing on the surface's designer host.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design;
using Dalvato.Go.Common;
using System.ComponentModel.Design.Serialization;
using System.Drawing;

using System.Collections.Generic;
using System.Drawing.Design;
using System.Collections;
using Dalvato.Go.Constants;

namespace Dalvato.Tools.LayoutDesigner.Hosting
{
    public class LayoutDesignSurface : DesignSurface
    {
        private const string _className = "LayoutDesignSurface";

        private TabOrderHooker _tabOrderHooker;

        public LayoutDesignSurface()
            : base()
        {}

        public LayoutDesignSurface(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {}

        public LayoutDesignSurface(Type rootComponentType)
            : base(rootComponentType)
        { }

        // proprietà
        public BasicDesignerLoader Loader { get; set; }
        public IServiceContainer GetServiceContainer
        {
            get
            {
                return this.ServiceContainer;
            }
        }

        /// <summary>
        /// Any existing registration for the type is removed first because AddService throws when
        /// the type is already present; this makes the call a replace. Failures are shown to the
        /// user rather than thrown.
        /// </summary>
        public void InitService(Type typeofService, object instanceOfService)
        {
            try
            {
                ServiceContainer.RemoveService(typeofService, false);
                ServiceContainer.AddService(typeofService, instanceOfService);
            }
            catch (Exception ex)
            {
                Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost.UIService.ShowError(ex);
            }
        }

        public IDesignerHost GetDesignerHost()
        {
            return (IDesignerHost)GetService(typeof(IDesignerHost));
        }

        /// <summary>
        /// Returns null when the surface view is not a Control; otherwise it docks the view to fill
        /// its parent each time it is fetched.
        /// </summary>
        public Control GetControlView()
        {
            Control c = View as Control;
            if (c == null)
            {
                return null;
            }
            c.Dock = DockStyle.Fill;
            return c;
        }

        public IComponent CreateRootComponent(Type controlType, Size controlSize)
        {
            return CreateRootComponentCore(controlType, controlSize, null);
        }
        public IComponent CreateRootComponent(DesignerLoader loader, Size controlSize)
        {
            return CreateRootComponentCore(null, controlSize, loader);
        }
        public IComponent CreateRootComponent(Type controlType, Size controlSize, BasicDesignerLoader loader)
        {
            return CreateRootComponentCore(controlType, controlSize, loader);
        }

        /// <summary>
        /// Returns null without loading when there is no designer host or a root already exists, so
        /// each surface gets at most one root. A loader takes precedence over controlType; when
        /// both are null, BeginLoad receives a null type.
        /// </summary>
        private IComponent CreateRootComponentCore(Type controlType, Size controlSize, DesignerLoader loader)
        {
            try
            {
                IDesignerHost idh = GetDesignerHost();
                if (idh == null) { return null; }
                if (idh.RootComponent != null) { return null; }

                if (loader != null)
                {
                    BeginLoad(loader);
                    // BeginLoad reports problems through LoadErrors instead of throwing, so the
                    // count is checked to turn a failed load into an exception.
                    if (LoadErrors.Count > 0)
                    {
                        throw new Exception("LayoutDesignSurfaceCreateRootComponentCore() - Exception: the BeginLoad(loader) failed!");
                    }
                }
                else
                {
                    BeginLoad(controlType);
                    if (LoadErrors.Count > 0)
                    {
                        throw new Exception("LayoutDesignSurfaceCreateRootComponentCore() - Exception: the BeginLoad(Type) failed! " + "Some error during " + controlType.ToString() + " loading");
                    }
                }

                IDesignerHost ihost = GetDesignerHost();
                SetRootComponentProperties(idh, ihost, controlSize);
                return ihost.RootComponent;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Requires an existing root: with no host or no root it returns null. The host creates and
        /// sites the component, its designer is initialized with defaultValues (null is allowed),
        /// and then size and location are applied. The result must be a Control, since the
        /// parenting step casts to Control.
        /// </summary>
        public Control CreateControl(Type controlType, Size controlSize, Point controlLocation, IDictionary defaultValues = null)
        {
            try
            {
                IDesignerHost idh = GetDesignerHost();
                if (idh == null) { return null; }
                if (idh.RootComponent == null) { return null; }

                // creo la componente grafica
                IComponent ic = idh.CreateComponent(controlType);
                if (ic == null) { return null; }

                // inizializzo la componente
                IDesigner idesigner = idh.GetDesigner(ic);
                if (idesigner == null) { return null; }
                // Only designers implementing IComponentInitializer get the chance to apply
                // default values for a freshly created component.
                if (LayoutHelper.IsATypeOf<IComponentInitializer>(idesigner))
                {
                    ((IComponentInitializer)idesigner).InitializeNewComponent(defaultValues);
                }

                // Size and Location are looked up by name and set only if the component exposes
                // them; a missing property is skipped silently.
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(ic);
                PropertyDescriptor pd = pdc.Find("Size", false);
                if (pd != null)
                {
                    pd.SetValue(ic, controlSize);
                }
                PropertyDescriptor pd2 = pdc.Find("Location", false);
                if (pd2 != null)
                {
                    pd2.SetValue(ic, controlLocation);
                }

                // imposto il main container come Parent
                ((Control)ic).Parent = idh.RootComponent as Control;
               
                return ic as Control;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Types are tested from most to least specific because a Form and a UserControl are also
        /// Controls and every Control is a Component. For example, a Form root matches the first
        /// branch, gets a light grey view and the form root name, and is then sized. A plain
        /// Component or an unknown type is only coloured, so size and location are left alone.
        /// </summary>
        private void SetRootComponentProperties(IDesignerHost designerHost, IDesignerHost ihost, System.Drawing.Size controlSize)
        {
            Control control;

            bool setControlProperty = true;

            IComponent rootComponent = designerHost.RootComponent;

            if (LayoutHelper.IsATypeOf<Form>(rootComponent))
            {
                control = View as Control;
                control.BackColor = System.Drawing.Color.LightGray;

                rootComponent.Site.Name = LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME;
            }
            else if (LayoutHelper.IsATypeOf<UserControl>(rootComponent))
            {
                control = View as Control;
                control.BackColor = System.Drawing.Color.Gray;

                rootComponent.Site.Name = LayoutHelper.ROOT_COMPONENT_TYPEOF_USERCONTROL_NAME;
            }
            else if (LayoutHelper.IsATypeOf<Control>(rootComponent))
            {
                control = View as Control;
                control.BackColor = System.Drawing.Color.LightGray;

                rootComponent.Site.Name = LayoutHelper.ROOT_COMPONENT_TYPEOF_CONTROL_NAME;
            }
            else if (LayoutHelper.IsATypeOf<Component>(rootComponent))
            {
                control = View as Control;
                control.BackColor = System.Drawing.Color.White;

                rootComponent.Site.Name = LayoutHelper.ROOT_COMPONENT_TYPEOF_COMPONENT_NAME;
                setControlProperty = false;
            }
            else
            {
                control = View as Control;
                control.BackColor = System.Drawing.Color.Red;
                setControlProperty = false;
            }

            if (setControlProperty)
            {
                // The descriptors are read from the view control but applied to the root
                // component, so only properties the view also exposes are set.
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(control);
                PropertyDescriptor pd = pdc.Find("Size", false);
                if (pd != null)
                {
                    pd.SetValue(ihost.RootComponent, controlSize);
                }
                PropertyDescriptor pd2 = pdc.Find("Location", false);
                if (pd2 != null)
                {
                    pd2.SetValue(ihost.RootComponent, _defaultLocation);
                }
            }
        }

        /// <summary>
        /// Every root control is placed at the same host location from LayoutHelper.
        /// </summary>
        private Point _defaultLocation = LayoutHelper.HOST_LOCATION;

        /// <summary>
        /// Created on first read, so InvokeTabOrder and DisposeTabOrder always have an instance to
        /// work with unless null is assigned explicitly.
        /// </summary>
        public TabOrderHooker TabOrderManager
        {
            get
            {
                if (_tabOrderHooker == null)
                {
                    _tabOrderHooker = new TabOrderHooker();
                }
                return _tabOrderHooker;
            }
            set
            {
                _tabOrderHooker = value;
            }
        }

        public void InvokeTabOrder()
        {
            TabOrderManager.HookTabOrder(GetDesignerHost());
        }

        public void DisposeTabOrder()
        {
            TabOrderManager.DisposeTabOrder();
        }
    }
}
