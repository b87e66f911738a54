/*
 * Hosts a design surface. One object serves as the designer host, component container, change
 * service, extender service, type-filter service and designer-event service, registers itself for
 * each in a parent service container, and answers every GetService request from that container.
 * Adding a component gives it a site under a unique name and creates its designer; the first
 * component added becomes the root and gets a root designer. Both are recorded in tables keyed by
 * name and by component. Transactions nest on a stack, and LayoutDesignerTransaction calls back
 * into the host on commit or cancel to raise the closing events and pop. A LayoutSelectionService
 * is created with the host and follows its component removals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;

namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    /// <summary>
    /// The Name extender property declared here is served by GetName and SetName below, for every
    /// object that CanExtend accepts.
    /// </summary>
    [ProvideProperty("Name", typeof(IComponent))]
    public class LayoutDesignerHost : IDesignerHost, IServiceContainer, IServiceProvider, IContainer, IDisposable, IComponentChangeService, IExtenderProvider, ITypeDescriptorFilterService, IExtenderListService, IExtenderProviderService, IDesignerEventService
	{
		/// <summary>
		/// Every service lookup and registration is forwarded to this container; the host keeps no
		/// services of its own.
		/// </summary>
		private IServiceContainer _parent;
		private IComponent _rootComponent;
		/// <summary>
		/// Maps site name to component; its keys are what ContainsName checks for uniqueness.
		/// </summary>
		private Hashtable _components;
		/// <summary>
		/// Maps each component to the designer created for it in Add.
		/// </summary>
		private Hashtable _designers;
		private ArrayList _extenderProviders;
		/// <summary>
		/// Holds the open DesignerTransaction objects with the innermost on top; its count drives
		/// InTransaction and the last-transaction flag of the close events.
		/// </summary>
		private Stack _transactions;

		/// <summary>
		/// The lookup is by site name, compared case-sensitively as string keys in a Hashtable are.
		/// </summary>
		internal bool ContainsName(string name)
		{
			return _components.Contains(name);
		}

		public LayoutDesignerHost(IServiceContainer parentServiceContainer)
		{
			_parent = parentServiceContainer;
			_components = new Hashtable();
			_designers = new Hashtable();
			_transactions = new Stack();
			_parent.AddService(typeof(IDesignerHost), this);
			_parent.AddService(typeof(IContainer), this);
			_parent.AddService(typeof(IComponentChangeService), this);
			_parent.AddService(typeof(ITypeDescriptorFilterService), this);
			// The list must exist before AddExtenderProvider runs, because that method ignores
			// calls while the list is null.
			_extenderProviders = new ArrayList();
			_parent.AddService(typeof(IExtenderListService), this);
			_parent.AddService(typeof(IExtenderProviderService), this);
			// Registering the host itself as an extender is what puts the Name property on every
			// component.
			AddExtenderProvider((IExtenderProvider)this);
			// This comes after the service registrations because the selection service's
			// constructor fetches IComponentChangeService through the host and subscribes to
			// ComponentRemoved.
			_parent.AddService(typeof(ISelectionService), new LayoutSelectionService(this));
		}
        #region IServiceContainer

        /// <summary>
        /// Forwards to the parent, so services added through this host and services added directly
        /// to the parent are found the same way.
        /// </summary>
        public object GetService(Type serviceType)
		{
			return _parent.GetService(serviceType);
		}

		public void AddService(Type serviceType, object serviceInstance)
		{
			_parent.AddService(serviceType, serviceInstance);
		}

		public void AddService(Type serviceType, object serviceInstance, bool promote)
		{
			_parent.AddService(serviceType, serviceInstance, promote);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			_parent.AddService(serviceType, callback);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			_parent.AddService(serviceType, callback, promote);
		}

		public void RemoveService(Type serviceType)
		{
			_parent.RemoveService(serviceType);
		}

		public void RemoveService(Type serviceType, bool promote)
		{
			_parent.RemoveService(serviceType, promote);
		}
        #endregion

        public void Activate()
		{
			ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
			// Selects the root component; Activated is raised only when a selection service is
			// available.
			if (selectionService != null)
			{
				selectionService.SetSelectedComponents(new object[1]
				{
					_rootComponent
				});
				if (this.Activated != null)
				{
					this.Activated(this, EventArgs.Empty);
				}
			}
		}

		public IComponent CreateComponent(Type componentClass)
		{
			return CreateComponent(componentClass, null);
		}

		public IComponent CreateComponent(Type componentClass, string name)
		{
			// The type needs a public parameterless constructor; with a null name, Add asks
			// INameCreationService for one.
			IComponent component = (IComponent)Activator.CreateInstance(componentClass);
			Add(component, name);
			return component;
		}

		public DesignerTransaction CreateTransaction()
		{
			return CreateTransaction(null);
		}

		public DesignerTransaction CreateTransaction(string description)
		{
			// TransactionOpening fires only for the outermost transaction, before it is pushed;
			// TransactionOpened fires for every transaction.
			if (_transactions.Count == 0 && this.TransactionOpening != null)
			{
				this.TransactionOpening(this, EventArgs.Empty);
			}
			DesignerTransaction designerTransaction = (description != null) ? new LayoutDesignerTransaction(this, description) : new LayoutDesignerTransaction(this);
			_transactions.Push(designerTransaction);
			if (this.TransactionOpened != null)
			{
				this.TransactionOpened(this, EventArgs.Empty);
			}
			return designerTransaction;
		}

		internal void OnTransactionClosing(bool commit)
		{
			if (this.TransactionClosing != null)
			{
				// The second argument is true only for the last open transaction, because
				// OnTransactionClosed pops after raising its event. For two nested transactions,
				// the inner close sees Count 2 (false) and the outer close sees Count 1 (true).
				this.TransactionClosing(this, new DesignerTransactionCloseEventArgs(commit, _transactions.Count == 1));
			}
		}

		internal void OnTransactionClosed(bool commit)
		{
			if (this.TransactionClosed != null)
			{
				this.TransactionClosed(this, new DesignerTransactionCloseEventArgs(commit, _transactions.Count == 1));
			}
			// Popping after the event keeps InTransaction and TransactionDescription reporting
			// this transaction to Closed handlers.
			_transactions.Pop();
		}

		public void DestroyComponent(IComponent component)
		{
			// The removal runs inside a transaction, so listeners receive opening and closing
			// events around it. A component sited in another container is left untouched, but the
			// transaction is still opened and committed.
			DesignerTransaction designerTransaction = CreateTransaction("Destroy Component");
			if (component.Site.Container == this)
			{
				// Changing is raised before removal and Changed after disposal, both with no
				// member, which marks a change to the whole component.
				OnComponentChanging(component, null);
				Remove(component);
				component.Dispose();
				OnComponentChanged(component, null, null, null);
			}
			designerTransaction.Commit();
		}

		public IDesigner GetDesigner(IComponent component)
		{
			if (component != null)
			{
				// Returns null both for null and for a component with no recorded designer.
				return (IDesigner)_designers[component];
			}
			return null;
		}

		public Type GetType(string typeName)
		{
			// Prefers the resolution service from the parent container. The fallback Type.GetType
			// searches only the calling assembly and mscorlib unless the name is
			// assembly-qualified.
			ITypeResolutionService typeResolutionService = (ITypeResolutionService)GetService(typeof(ITypeResolutionService));
			if (typeResolutionService != null)
			{
				return typeResolutionService.GetType(typeName);
			}
			return Type.GetType(typeName);
		}
        #region IDesignerHost

        public bool Loading
		{
			get
			{
				// Always reports not loading; nothing in this class raises LoadComplete.
				return false;
			}
		}

		public bool InTransaction
		{
			get
			{
				return _transactions.Count > 0;
			}
		}

		public IContainer Container
		{
			get
			{
				return this;
			}
		}

		public IComponent RootComponent
		{
			get
			{
				return _rootComponent;
			}
		}

		public string RootComponentClassName
		{
			get
			{
				// Throws a NullReferenceException if read before any component has been added,
				// since the root is then null.
				return _rootComponent.GetType().Name;
			}
		}

		public string TransactionDescription
		{
			get
			{
				if (InTransaction)
				{
					// Describes the innermost open transaction.
					return ((DesignerTransaction)_transactions.Peek()).Description;
				}
				return null;
			}
		}

		public event EventHandler Activated;

		public event EventHandler Deactivated;

		public event EventHandler LoadComplete;

		public event DesignerTransactionCloseEventHandler TransactionClosed;

		public event DesignerTransactionCloseEventHandler TransactionClosing;

		public event EventHandler TransactionOpened;

		public event EventHandler TransactionOpening;
        #endregion

        #region IContainer

        public void Add(IComponent component)
		{
			Add(component, null);
		}

		public void Add(IComponent component, string name)
		{
			if (component == null)
			{
				throw new ArgumentNullException("Cannot add null component to the container");
			}
			// A component sited in another container is first taken out of that container.
			if (component.Site != null && component.Site.Container != this)
			{
				component.Site.Container.Remove(component);
			}
			if (name == null)
			{
				// The name comes from the parent's INameCreationService, which receives this host
				// as the container to check names against.
				name = ((INameCreationService)GetService(typeof(INameCreationService))).CreateName(this, component.GetType());
			}
			// A duplicate name, whether given or generated, throws before the component is
			// touched.
			if (ContainsName(name))
			{
				throw new ArgumentException("A component with this name already exists in the container.");
			}
			// The site is attached before ComponentAdding fires and before the designer is
			// created, so both the handlers and Initialize see a sited component.
			LayoutDesignSite layoutDesignSite = new LayoutDesignSite(this, name);
			layoutDesignSite.SetComponent(component);
			component.Site = layoutDesignSite;
			if (this.ComponentAdding != null)
			{
				this.ComponentAdding(this, new ComponentEventArgs(component));
			}
			IDesigner designer;
			// An empty table means this is the first component. It becomes the root and must get
			// an IRootDesigner; later components get a plain IDesigner.
			if (_components.Count == 0)
			{
				designer = TypeDescriptor.CreateDesigner(component, typeof(IRootDesigner));
				_rootComponent = component;
			}
			else
			{
				designer = TypeDescriptor.CreateDesigner(component, typeof(IDesigner));
			}
			if (designer != null)
			{
				designer.Initialize(component);
				_designers[component] = designer;
			}
			else
			{
				// Without a designer, the component loses its site again and is never entered in
				// the name table.
				component.Site = null;
				throw new InvalidOperationException($"Failed to create designer associated to component {name}");
			}
			if (component is IExtenderProvider)
			{
				((IExtenderProviderService)GetService(typeof(IExtenderProviderService))).AddExtenderProvider((IExtenderProvider)component);
			}
			// The name table is filled only after the designer has been created, so ContainsName
			// finds a name only for a fully added component.
			_components.Add(component.Site.Name, component);
			if (this.ComponentAdded != null)
			{
				this.ComponentAdded(this, new ComponentEventArgs(component));
			}
		}

		public void Remove(IComponent component)
		{
			// Null components and components sited in another container are ignored without error.
			if (component == null || (component.Site != null && component.Site.Container != this))
			{
				return;
			}
			if (this.ComponentRemoving != null)
			{
				this.ComponentRemoving(this, new ComponentEventArgs(component));
			}
			if (component is IExtenderProvider)
			{
				((IExtenderProviderService)GetService(typeof(IExtenderProviderService))).RemoveExtenderProvider((IExtenderProvider)component);
			}
			ISite site = component.Site;
			// The entry is dropped by site name and the designer by component, and the designer is
			// disposed before ComponentRemoved fires. The site is cleared last so handlers can
			// still read the component's name.
			_components.Remove(site.Name);
			IDesigner designer = (IDesigner)_designers[component];
			if (designer != null)
			{
				designer.Dispose();
				_designers.Remove(component);
			}
			if (this.ComponentRemoved != null)
			{
				this.ComponentRemoved(this, new ComponentEventArgs(component));
			}
			component.Site = null;
		}

		public ComponentCollection Components
		{
			get
			{
				// Returns a snapshot array, so later adds or removes do not change a collection
				// already handed out.
				IComponent[] array = new IComponent[0];
				if (_components.Count != 0)
				{
					array = new IComponent[_components.Count];
					_components.Values.CopyTo(array, 0);
				}
				return new ComponentCollection(array);
			}
		}

		void IDisposable.Dispose()
		{
			// Iterates over a copy of the keys so the table can change while components are
			// disposed; Clear afterwards empties it.
			foreach (object key in new ArrayList(_components.Keys))
			{
				IComponent component = (IComponent)_components[key];
				_components.Remove(component);
				component.Dispose();
			}
			_components.Clear();
		}
        #endregion

        #region IComponentChangeService

        public event ComponentEventHandler ComponentAdded;

        public event ComponentEventHandler ComponentAdding;

        public event ComponentChangedEventHandler ComponentChanged;

        public event ComponentChangingEventHandler ComponentChanging;

        public event ComponentEventHandler ComponentRemoved;

        public event ComponentEventHandler ComponentRemoving;

        public event ComponentRenameEventHandler ComponentRename;

        /// <summary>
        /// These methods only raise events; the host keeps no change state of its own.
        /// </summary>
        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            if (this.ComponentChanged != null)
            {
                this.ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
            }
        }

        public void OnComponentChanging(object component, MemberDescriptor member)
        {
            if (this.ComponentChanging != null)
            {
                this.ComponentChanging(this, new ComponentChangingEventArgs(component, member));
            }
        }

        internal void OnComponentRename(object component, string oldName, string newName)
        {
            if (this.ComponentRename != null)
            {
                this.ComponentRename(this, new ComponentRenameEventArgs(component, oldName, newName));
            }
        }
        #endregion

        #region IExtenderProvider

        public bool CanExtend(object extendee)
        {
            // Every IComponent, sited or not, is offered the Name property; GetName and SetName
            // then throw for unsited ones.
            return extendee is IComponent;
        }

        [DesignOnly(true)]
        [Category("Design")]
        [Browsable(true)]
        [ParenthesizePropertyName(true)]
        [Description("The variable used to refer to this component in source code.")]
        public string GetName(IComponent component)
        {
            if (component.Site == null)
            {
                throw new InvalidOperationException("Component is not sited.");
            }
            return component.Site.Name;
        }

        public void SetName(IComponent component, string name)
        {
            if (component.Site == null)
            {
                throw new InvalidOperationException("Component is not sited.");
            }
            // The host performs no duplicate-name check here; the assignment goes straight to the
            // site.
            component.Site.Name = name;
        }
        #endregion

        #region ITypeDescriptorFilterService

        /// <summary>
        /// The designer pre-filters and post-filters the dictionary in place. The return value,
        /// which TypeDescriptor uses to decide whether the filtered result may be cached, is true
        /// only when the component has a designer in this host.
        /// </summary>
        public bool FilterAttributes(IComponent component, IDictionary attributes)
        {
            IDesigner designer = GetDesigner(component);
            if (designer is IDesignerFilter)
            {
                ((IDesignerFilter)designer).PreFilterAttributes(attributes);
                ((IDesignerFilter)designer).PostFilterAttributes(attributes);
            }
            return designer != null;
        }

        public bool FilterEvents(IComponent component, IDictionary events)
        {
            IDesigner designer = GetDesigner(component);
            if (designer is IDesignerFilter)
            {
                ((IDesignerFilter)designer).PreFilterEvents(events);
                ((IDesignerFilter)designer).PostFilterEvents(events);
            }
            return designer != null;
        }

        public bool FilterProperties(IComponent component, IDictionary properties)
        {
            IDesigner designer = GetDesigner(component);
            if (designer is IDesignerFilter)
            {
                ((IDesignerFilter)designer).PreFilterProperties(properties);
                ((IDesignerFilter)designer).PostFilterProperties(properties);
            }
            return designer != null;
        }
        #endregion

        #region IExtenderProviderService

        public IExtenderProvider[] GetExtenderProviders()
        {
            // Returns a copy, so callers can iterate while providers are added or removed.
            IExtenderProvider[] array = new IExtenderProvider[_extenderProviders.Count];
            _extenderProviders.CopyTo(array, 0);
            return array;
        }

        public void AddExtenderProvider(IExtenderProvider provider)
        {
            // Duplicates are ignored, so each provider appears at most once.
            if (_extenderProviders != null && !_extenderProviders.Contains(provider))
            {
                _extenderProviders.Add(provider);
            }
        }

        public void RemoveExtenderProvider(IExtenderProvider provider)
        {
            if (_extenderProviders != null && _extenderProviders.Contains(provider))
            {
                _extenderProviders.Remove(provider);
            }
        }
        #endregion

        #region IDesignerEventService

        /// <summary>
        /// This host is the only designer it reports: ActiveDesigner and Designers return itself,
        /// and none of the designer events declared below is raised in this class.
        /// </summary>
        public IDesignerHost ActiveDesigner
        {
            get
            {
                return this;
            }
        }

        public DesignerCollection Designers
        {
            get
            {
                return new DesignerCollection(new IDesignerHost[1]
                {
                    this
                });
            }
        }

        public event ActiveDesignerEventHandler ActiveDesignerChanged;

        public event DesignerEventHandler DesignerCreated;

        public event DesignerEventHandler DesignerDisposed;

        public event EventHandler SelectionChanged;
        #endregion
    }
}
