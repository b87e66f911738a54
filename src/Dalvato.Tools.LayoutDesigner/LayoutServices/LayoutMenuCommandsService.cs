using Dalvato.Tools.LayoutObjectsLibrary;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.LayoutServices
{
    /// <summary>
    /// Class that provides the service pertaining to the menu commands
    /// </summary>
	internal class LayoutMenuCommandsService : IMenuCommandService
	{
        private ContextMenu _contextMenu;

        /// <summary>
        /// Object used to interact with the designer
        /// </summary>
		private IDesignerHost _designerHost;

        /// <summary>
        /// Global collection verbs used by designer
        /// </summary>
		private DesignerVerbCollection _globalVerbs;

        /// <summary>
        /// Last selected component to which do operation
        /// </summary>
		private IComponent _lastSelectedComponent;

        /// <summary>
        /// List of available menu commands
        /// </summary>
        private ArrayList _menuCommands;

        /// <summary>
        /// Menu item verb dictionary
        /// </summary>
        private IDictionary<MenuItem, DesignerVerb> _menuItemVerbMapping;


        /// <summary>
        /// Constructor to create a ILMenuCommandService object.
        /// </summary>
        /// <param name="designerhost"></param>
		public LayoutMenuCommandsService(IDesignerHost designerhost)
		{
			_designerHost           = designerhost;
			_menuCommands           = new ArrayList();
			_globalVerbs            = new DesignerVerbCollection();
			_menuItemVerbMapping    = new Dictionary<MenuItem, DesignerVerb>();
			_contextMenu            = new ContextMenu();
			_lastSelectedComponent  = null;
		}

        /// <summary>
        /// Add a command to the menu command service
        /// </summary>
        /// <param name="command">The command to be added</param>
		public void AddCommand(MenuCommand command)
		{
			// Command IDs must be unique; adding a second command with the same ID throws.
			if(command == null)
            throw new ArgumentException("Cannot Add null command");
			if(FindCommand(command.CommandID) != null)
            throw new InvalidOperationException("Cannot Add Command to Menu: the CommandID of the specified MenuCommand is already present");
			_menuCommands.Add(command);
		}

        /// <summary>
        /// Remove a command from the menu command service.
        /// </summary>
        /// <param name="command">The command to be removed</param>
		public void RemoveCommand(MenuCommand command)
		{
			if(command == null)
            throw new ArgumentException("Cannot Remove null command");
			_menuCommands.Remove(command);
		}

        /// <summary>
        /// Find a command in the menu command service.
        /// </summary>
        /// <param name="commandID">The commandID of the command to be found</param>
		public MenuCommand FindCommand(CommandID commandID)
		{
			foreach( MenuCommand command in _menuCommands )
			{
				if(object.Equals(command.CommandID, commandID))
                {
                    return command;
                }
			}
			return null;
		}

        /// <summary>
        /// A verb is a command on a component which can be invoked through a menu
        /// linked to that component. This function provides a means to add a new 
        /// verb.
        /// </summary>
        /// <param name="verb">The verb to be added</param>
		public void AddVerb(DesignerVerb verb)
		{
			if(verb == null)
				throw new ArgumentException("AddGlobalVerb: Verb is null!");

			// Add it to our global verbs collection
			_globalVerbs.Add(verb);
			// Create a new Menu Item entry for it and create a mapping for it

			var menuItem = new MenuItem(verb.Text);
			menuItem.Click += menuItem_Click;
			_menuItemVerbMapping.Add(menuItem, verb);
			_contextMenu.MenuItems.Add(menuItem);
		}

        /// <summary>
        /// This function provides the ability to remove a verb.
        /// </summary>
        /// <param name="verb">The verb to be removed.</param>
		public void RemoveVerb(DesignerVerb verb)
		{
			if(verb == null)
				throw new ArgumentException("RemoveVerb - Verb is null!");

			// Remove it from our global verbs collection
			_globalVerbs.Remove(verb);
			MenuItem removedItem = null;

            // Delete it from the menu item mapping
            foreach ( KeyValuePair<MenuItem, DesignerVerb> pair in _menuItemVerbMapping )
			{
				if(pair.Value == verb)
				{
					removedItem = pair.Key;
					break;
				}
			}

			if(removedItem != null)
            {
                _menuItemVerbMapping.Remove(removedItem);
                _contextMenu.MenuItems.Remove(removedItem);
            }
		}

		public bool GlobalInvoke(CommandID commandID)
		{
			var command = FindCommand(commandID);

			if(command != null)
			{
				command.Invoke();
				return true;
			}
			return false;
		}

		public void ShowContextMenu(CommandID menuID, int x, int y)
		{
			// The local verbs are rebuilt only when the selection changes, which keeps the global
			// items in place. The menu is shown only for a Control; any other selection produces
			// no menu.
			IComponent component = ((ISelectionService)_designerHost.GetService(typeof(ISelectionService))).PrimarySelection as IComponent;
			Control parent = new Control();
			// Controllo se il componente è stato modificato dall'ultima selezione, in caso affermativo re-imposto il context menu
			if (_lastSelectedComponent != component)
			{
				this.ResetContextMenu();
        IDesigner designer = _designerHost.GetDesigner(component);

        if (designer != null)
				{
					foreach (DesignerVerb verb in designer.Verbs)
					{
						this.ManageLocalVerb(verb);
					}
				}
			}

            // Mostrare context menu in base alla tipologia di selezione;

            // Se sono in un container continuo a mostrare il context menu del container
            if (component is Control)
            {
                parent = (Control)component;

                System.Drawing.Point screen = parent.PointToScreen(new System.Drawing.Point(0, 0));
                // The screen coordinates are converted into coordinates relative to the selected
                // control.
                _contextMenu.Show(parent, new Point(x - screen.X, y - screen.Y));
            }

			_lastSelectedComponent = component;
		}

		#region Methods

		/// <summary>
		/// This function fires when item selected in the context menu has been clicked on.
		/// </summary>
		/// <param name="sender">the sender of the item</param>
		/// <param name="e">Other parameters relating to clicked item</param>
		private void menuItem_Click(object sender, EventArgs e)
		{
			if (sender is MenuItem) // Be sure
			{
				var menuItemSelected = sender as MenuItem;
				// Ok run some code for the menu item that was clicked
				if(menuItemSelected != null)
				{
					// Get the designer verb and verify its not null 
					var designerVerb = _menuItemVerbMapping[menuItemSelected];
					if (designerVerb != null)
						try
						{
							designerVerb.Invoke();
						}
						catch (Exception ex)
						{
							LayoutObjectsLibrary.EnvironmentHost.UIService.ShowError(ex);
						}
				}
			}
		}
		/// <summary>
		/// This fucntion manage local verbs.
		/// </summary>
		/// <param name="localVerb">Local verb.</param>
		private void ManageLocalVerb(DesignerVerb localVerb)
		{
			if (localVerb == null)
				throw new ArgumentException("localVerb is null!");

			// A local verb is skipped when a global verb or an existing menu item already has the
			// same text, so verb texts act as keys.
			if (!VerifyGlobalVerbPresence(localVerb))
			{
				var menuItem = new MenuItem(localVerb.Text);
				menuItem.Click += menuItem_Click;
				_menuItemVerbMapping.Add(menuItem, localVerb);
				_contextMenu.MenuItems.Add(menuItem);
			}
		}
		/// <summary>
		/// This function verifies that local verb is also global
		/// </summary>
		/// <param name="verb">Verb.</param>
		private bool VerifyGlobalVerbPresence(DesignerVerb verb)
		{
			if (_globalVerbs != null && _globalVerbs.Count > 0)
				foreach (var globalVerb in _globalVerbs)
					if (((DesignerVerb)globalVerb).Text.Equals(verb.Text))
						return true;

			foreach (var localVerb in _menuItemVerbMapping.Values)
				if (localVerb.Text.Equals(verb.Text))
					return true;

			return false;
		}


		/// <summary>
		/// Resets context menu.
		/// </summary>
		private void ResetContextMenu()
		{
			if (_contextMenu != null && _contextMenu.MenuItems != null && _contextMenu.MenuItems.Count > 0)
			{
				// The items are copied first because the menu collection is changed during the
				// loop; items are kept when their text matches a global verb.
				var items = new MenuItem[_contextMenu.MenuItems.Count];
				_contextMenu.MenuItems.CopyTo(items, 0);
				foreach (var menuItem in items)
				{
					if (!IsMenuItemInGlobalList(menuItem.Text))
					{
						_contextMenu.MenuItems.Remove(menuItem);
						_menuItemVerbMapping.Remove(menuItem);
					}
				}
			}
		}

		/// <summary>
		/// This function verifies that menuitem is included in global list.
		/// </summary>
		/// <param name="itemVerbText">Item verb text.</param>
		private bool IsMenuItemInGlobalList(string itemVerbText)
		{
			if (_globalVerbs != null && _globalVerbs.Count > 0)
				foreach (var verb in _globalVerbs)
					if (((DesignerVerb)verb).Text.Equals(itemVerbText))
						return true;

			return false;
		}

		/// <summary>
		/// This function remove local verb from context menu
		/// </summary>
		/// <param name="verb">Verb.</param>
		private void RemoveLocalVerb(DesignerVerb verb)
		{
			if (verb == null)
				throw new ArgumentException("verb");

			var menuItem = GetMenuItemFromVerb(verb);

			// Remove the menu item for this verb (if it exists
			// Delete it from the menu item mapping
			if (menuItem != null)
			{
				_menuItemVerbMapping.Remove(menuItem);
				_contextMenu.MenuItems.Remove(menuItem);
			}
		}

		/// <summary>
		/// This function gets menu item from verb
		/// </summary>
		/// <param name="verb">Verb.</param>
		private MenuItem GetMenuItemFromVerb(DesignerVerb verb)
		{
			MenuItem retVal = null;
			if (_menuItemVerbMapping != null && _menuItemVerbMapping.Count > 0)
			{
				foreach (KeyValuePair<MenuItem, DesignerVerb> pair in _menuItemVerbMapping)
				{
					if (pair.Value == verb)
					{
						retVal = pair.Key;
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Handles item selection and sets related properties.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void OnSecondItemSelected(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handles item selection and sets related properties.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void OnFirstItemSelected(object sender, System.EventArgs e)
		{
		}

		#endregion
		
		#region Properties
		/// <summary>
		/// Returns the global verbs followed by the verbs of the primary selection's designer, as a
		/// new collection built on each call.
		/// </summary>
		public DesignerVerbCollection Verbs
		{
			get
			{
				// Construct the composite collection of verbs
				var retVal = new DesignerVerbCollection();
				if (_globalVerbs != null && _globalVerbs.Count > 0)
			        retVal.AddRange(_globalVerbs);

				var primarySelection = (_designerHost.GetService(typeof(ISelectionService)) as ISelectionService).PrimarySelection as IComponent;
        if (primarySelection != null )
				{
					IDesigner selectedDesigner = _designerHost.GetDesigner(primarySelection);
					if (selectedDesigner != null && selectedDesigner.Verbs != null && selectedDesigner.Verbs.Count > 0)
				        retVal.AddRange(selectedDesigner.Verbs);
				}

				return retVal;
			}
		}

		#endregion
	}
}
