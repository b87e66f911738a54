/*
 * Hosts a layout designer made of a design surface whose root Form is the layout, a toolbox, a
 * network resource tree, a property grid and a message panel. Each new, opened or imported layout
 * replaces the surface and registers its services, managers and event hooks again. Selecting a
 * component shows its Attributes object in the grid. Per-control Resize and LocationChanged
 * handlers copy geometry back into those attributes. Saving writes the surface XML, the form
 * attributes and an aggregate list as temporary files, moves them into place, then reloads the
 * saved layout.
 */
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutDesigner.EnvironmentHost;
using Dalvato.Tools.LayoutDesigner.Hosting;
using Dalvato.Tools.LayoutDesigner.LayoutServices;
using Dalvato.Tools.LayoutDesigner.Managers;
using Dalvato.Tools.LayoutDesigner.Serialization;
using Dalvato.Tools.LayoutObjectsLibrary;
using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
using Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation;
using Dalvato.Tools.LayoutObjectsLibrary.PictureWidget;
using Dalvato.Tools.LayoutObjectsLibrary.Properties;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TextTranslation = Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation.Translation;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// Manages the LayoutDesigner application. 
    /// </summary>
    public sealed class LayoutSurfaceHost : Form
    {
        #region PRIVATE_MEMBERS
        /// <summary>
        /// Represents the layout surface where the host is designed
        /// </summary>
        private LayoutDesignSurface _designSurface;
        /// <summary>
        /// Contains the form where the layout is designed. "The form host"
        /// </summary>
        private Form _formHost;
        /// <summary>
        /// Contains the layout-specific attributes for the form
        /// </summary>
        private FormHostData _formHostDataAttributes;
        /// <summary>
        /// Rebuilt from scratch on each save. SerializeLayout adds one entry per AggregateControl
        /// and writes the list beside the layout. InitializeFormHost later reads that file back and
        /// matches each entry to a component by its site name to restore position, size, name and
        /// device text.
        /// </summary>
        private FormHostAggregateListSerializable _formHostAggregateListSerializable;

        /// <summary>
        /// Handles the global verbs, Duplicate, Aggregate, DisAggregate
        /// </summary>
        private GlobalVerbsManager _globalVerbsManager;
        /// <summary>
        /// Handles the import and export operations
        /// </summary>
        private ImportExportManager _importExportManager;
        /// <summary>
        /// Registered LoadingType for loading the devicenetwork
        /// </summary>
        private NetworkLoadType _loadingType;
        /// <summary>
        /// Menu commands service
        /// </summary>
        private LayoutMenuCommandsService _menuCommandService;
        private ServiceContainer _serviceContainer;
        /// <summary>
        /// Selected toolboxItem
        /// </summary>
        private ToolboxItem _toolboxItemSelected;
        /// <summary>
        /// Created in FillListToolbox, which runs only while the toolbox list is still empty.
        /// lstToolbox_MouseDown asks it for the right-click context menu, so it must exist before
        /// the first right click on the list.
        /// </summary>
        private ToolboxManager tbxManager;


        /// <summary>
        /// Manage the file history lenght
        /// </summary>
        private LayoutHistoryManager _historyManager;

        /// <summary>
        /// True while the property grid has focus, set by its Enter and Leave handlers.
        /// ExecuteDeleteCommand returns early while it is true, so pressing Delete inside a grid
        /// cell edits that value instead of destroying the selected components on the surface.
        /// </summary>
        private bool isPropertyGridInEditing = false;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutSurfaceHost" /> class.
        /// </summary>
        public LayoutSurfaceHost()
        {
            // Closing the window runs exitMenuItem_Click. The automatic layout saving setting
            // therefore also applies when the window is closed from its frame, not only from the
            // Exit menu item.
            FormClosed += LayoutSurfaceHost_FormClosed;

            // Runs before InitializeComponent and InitializeStrings, so the dictionary files are
            // copied into the working directory before the first translated menu text is
            // requested. A failure only shows an error, and construction goes on.
            this.RefreshTelevisGoDictionaries();

            // The designer-generated controls must exist before any step below touches the menus,
            // the tree view, the view panel or the property grid.
            this.InitializeComponent();
            // Adds an application-wide message filter for the Delete key and hands it this form
            // instance, which exposes ExecuteDeleteCommand publicly.
            this.InitializeMessageFilteringDeleteKeyDownPressed();
            // Overwrites the designer texts of the listed menu items with translations. Items not
            // listed there keep the text set in InitializeComponent.
            this.InitializeStrings();

            // The window caption carries the application version from VersionManager, formatted by
            // its ToString.
            Text = String.Format("Layout Designer - {0}", VersionManager.GetApplicationVersionMMB().ToString());
            // Creates missing working folders before any layout is loaded or saved. A folder that
            // cannot be created is reported and skipped, and the others are still checked.
            InitializeWorkingFolders();
            // Passing true also loads the automatic snapshot file into the resource tree when that
            // file exists. That load sets _loadingType, which decides how dragged tree nodes
            // become drop text.
            InitializeTreeView(true);
            // Starts with an empty layout, so the surface, its services, the selection hook and
            // the property grid are ready before the window is shown.
            CreateNewFormSurface();

            // Only LoadLayout uses the history manager, and nothing in this constructor reaches
            // LoadLayout, so creating it last is enough.
            this._historyManager = new LayoutHistoryManager();
        }

        /// <summary>
        /// Gets the underlying design surface associated with this host
        /// </summary>
        public LayoutDesignSurface TheDesignSurface
        {
            get
            {
                // Null after CleanSurface until New, Open or Import builds another surface.
                // Callers that use it must check for null.
                return _designSurface;
            }
        }

        #region PRIVATE_METHODS
        /// <summary>
        /// Initializes the localized strings.
        /// </summary>
        private void InitializeStrings()
        {
            // Each menu text is looked up by dictionary key. Some keys are looked up in a specific
            // dictionary kind, such as Common or Global, instead of the default one.
            layoutMenuItem.Text = TextTranslation.Translate(DictionaryConstants.LAYOUT);
            newLayoutMenuItem.Text = TextTranslation.Translate(DictionaryConstants.NEW);
            cleanMenuItem.Text = TextTranslation.Translate(DictionaryConstants.CLOSE);
            openMenuItem.Text = TextTranslation.Translate(DictionaryConstants.OPEN);
            // The Browse entry under Open reuses the OPEN key but reads it from the Common
            // dictionary, so its text can differ from the parent Open item.
            openLoadNew.Text = TextTranslation.Translate(DictionaryConstants.OPEN, DictionaryKind.Common);
            saveMenuItem.Text = TextTranslation.Translate(DictionaryConstants.SAVE);
            saveAsMenuItem.Text = TextTranslation.Translate(DictionaryConstants.SAVE_AS);
            exportMenuItem.Text = TextTranslation.Translate(DictionaryConstants.Export);
            exitMenuItem.Text = TextTranslation.Translate(DictionaryConstants.EXIT);

            menuItemNetwork.Text = TextTranslation.Translate(DictionaryConstants.NETWORK);
            // Network Load and Network Clean reuse the generic OPEN and CLOSE keys rather than
            // keys of their own.
            miNetworkLoad.Text = TextTranslation.Translate(DictionaryConstants.OPEN);
            miNetworkClean.Text = TextTranslation.Translate(DictionaryConstants.CLOSE);

            cmdMenuItem.Text = TextTranslation.Translate(DictionaryConstants.COMMANDS);
            delMiCommand.Text = TextTranslation.Translate(DictionaryConstants.DELETE_SELECTED_OBJECT, DictionaryKind.Global);
            duplicateMiCommand.Text = TextTranslation.Translate(DictionaryConstants.DUPLICATE);
            aggregateMiCommand.Text = TextTranslation.Translate(DictionaryConstants.LAYOUT_GROUP);
            disaggregateMiCommand.Text = TextTranslation.Translate(DictionaryConstants.LAYOUT_UNGROUP);
            selectAllMiCommand.Text = TextTranslation.Translate(DictionaryConstants.SELECT_ALL, DictionaryKind.Global);

            toolsMenuItem.Text = TextTranslation.Translate(DictionaryConstants.TOOLS);
            optionsMenuItem.Text = TextTranslation.Translate(DictionaryConstants.SETTINGS);
        }


        /// <summary>
        /// Initializes the services for the LayoutDesignSurface
        /// </summary>
        /// <param name="designSurface"></param>
        private void InitializeSurfaceServices(LayoutDesignSurface designSurface)
        {
            // Registers the service implementations this designer relies on with the new surface
            // before any loader runs. The toolbox service is the lstToolbox control itself, so the
            // same list serves every surface.
            designSurface.InitService(typeof(INameCreationService), new LayoutNameCreationService());
            designSurface.InitService(typeof(IUIService), new LayoutUIService(this));
            // The selection service is built from this surface's designer host. It must therefore
            // be created after the surface exists and before any handler subscribes to its
            // SelectionChanged event.
            designSurface.InitService(typeof(ISelectionService), new LayoutSelectionService(designSurface.GetDesignerHost()));
            designSurface.InitService(typeof(IToolboxService), this.lstToolbox);
            // Items dragged from the toolbox are dropped onto the panel that hosts the surface
            // view.
            this.lstToolbox.DesignPanel = this.pnlViewHost;

            // The toolbox list outlives each surface. It is filled, and its Click and MouseDown
            // handlers attached, only the first time, while it is empty. Later surfaces reuse the
            // same items and handlers, so the handlers are never attached twice.
            if (this.lstToolbox.Items.Count == 0)
            {
                FillListToolbox();
            }
            // A new menu command service, a new verbs manager and a new import/export manager are
            // made for every surface, because each one is bound to the host or surface passed in
            // here. The previous instances are replaced, so the menu handlers always act on the
            // current surface.
            _menuCommandService = new LayoutMenuCommandsService(designSurface.GetDesignerHost());
            designSurface.InitService(typeof(IMenuCommandService), _menuCommandService);
            _globalVerbsManager = new GlobalVerbsManager(designSurface.GetServiceContainer, this);
            _globalVerbsManager.AddGlobalVerbs();
            _importExportManager = new ImportExportManager(designSurface);
        }
        #region WorkingFoldersMethods
        /// <summary>
        /// Static: it runs from the constructor before any surface exists and only touches the file
        /// system.
        /// </summary>
        private static void InitializeWorkingFolders()
        {
            // Each folder has its own try block. One folder that cannot be created does not stop
            // the remaining folders from being checked and created.
            foreach (string folder in LayoutHelper.WorkingFolders)
            {
                try
                {
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                }
                catch (Exception ex)
                {
                    // The translated error text gets the failing folder path put into its first
                    // placeholder, so the user sees which folder failed.
                    UIService.ShowError(ex, String.Format(TextTranslation.Translate(DictionaryConstants.ERROR_CREATING_WORKING_FOLDER), folder));
                }
            }
        }
        #endregion


        /// <summary>
        /// Called after a layout is loaded or imported, when components came from a file rather
        /// than from a selection with NeedDesignInitialization set, so each one gets its Resize and
        /// LocationChanged handlers.
        /// </summary>
        private void IntializeControlsEvents()
        {
            // Walks every component in the designer host's container, the root Form included, and
            // lets InitializeCustomEvents pick handlers by type.
            foreach (IComponent component in this._designSurface.GetDesignerHost().Container.Components)
            {
                InitializeCustomEvents(component);
            }
        }

        /// <summary>
        /// Attaches geometry handlers by component type. The TextBoxControl and
        /// TextBoxCommandControl checks do not return, while every later branch except the last
        /// returns after its match. A component matching several types therefore gets handlers from
        /// each non-returning branch, up to the first returning one.
        /// </summary>
        public void InitializeCustomEvents(System.ComponentModel.IComponent component)
        {
            if (component.IsATypeOf<TextBoxControl>())
            {
                InitializeTextBoxControlEvents((TextBoxControl)component);
            }
            if (component.IsATypeOf<TextBoxCommandControl>())
            {
                InitializeTextBoxCommandControlEvents((TextBoxCommandControl)component);
            }
            if (component.IsATypeOf<TextBoxParameterControl>())
            {
                InitializeTextBoxParameterControlEvents((TextBoxParameterControl)component);
                return;
            } if (component.IsATypeOf<PictureBoxControl>())
            {
                InitializePictureBoxControlEvents((PictureBoxControl)component);
                return;
            }
            if (component.IsATypeOf<PictureLabelAggregateControl>())
            {
                InitializePictureLabelControlEvents((PictureLabelAggregateControl)component);
                return;
            }
            if (component.IsATypeOf<ImageTextPattern>())
            {
                InitializeImageTextPatternEvents((ImageTextPattern)component);
                return;
            }
            if (component.IsATypeOf<DigitalResource>())
            {
                InitializeDigitalResourceEvents((DigitalResource)component);
                return;
            }
            if (component.IsATypeOf<AnalogResource>())
            {
                InitializeAnalogResourceEvents((AnalogResource)component);
                return;
            }
            if (component.IsATypeOf<DeviceStatus>())
            {
                InitializeDeviceStatusEvents((DeviceStatus)component);
                return;
            }
            if (component.IsATypeOf<CommandControl>())
            {
                InitializeCommandEvents((CommandControl)component);
                return;
            }
            if (component.IsATypeOf<AggregateControl>())
            {
                // AggregateControl is checked last. A component that matches any earlier returning
                // type never reaches this check.
                InitializeAggregateControlEvents((AggregateControl)component);
            }
        }

        /// <summary>
        /// Registers the message filter that handles the Delete key
        /// </summary>
        private void InitializeMessageFilteringDeleteKeyDownPressed()
        {
            // The false flag and this form go to the filter's constructor. The filter is added to
            // the whole application's message loop, not only to this window.
            System.Windows.Forms.Application.AddMessageFilter(new DeleteKeyDownMessageFilter(false, this));
        }

        /// <summary>
        /// if a valid path for the TelevisGo Dictionary folder is exist, then dictionary are copyed
        /// </summary>
        private void RefreshTelevisGoDictionaries()
        {
            try
            {
                // The source folder comes from the application settings. Nothing is copied when
                // the setting names a folder that does not exist, because Directory.Exists returns
                // false then.
                string televisGoDictionaryPath = Dalvato.Tools.LayoutDesigner.Properties.Settings.Default.TelevisGoDictionaryFolder;
                if (Directory.Exists(televisGoDictionaryPath))
                {
                    // The destination is a Dictionaries folder under the process's current
                    // directory, not necessarily the executable's folder, so it depends on where
                    // the program was started.
                    string destinationFolder = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "Dictionaries");
                    // Copies the whole source folder into the destination. The two false flags are
                    // passed through unchanged to CopyOrMoveAll.
                    FileSystemHelper.CopyOrMoveAll(televisGoDictionaryPath, destinationFolder, false, false);
                }
            }
            catch(Exception ex)
            {
                // Any exception, including one from reading settings, is shown and swallowed.
                // Construction then continues with whatever dictionary files are already present.
                UIService.ShowError(ex);
            }
        }
        #endregion PRIVATE_METHODS


        #region CommandsMenu

        /// <summary>
        /// Handles the Click event of the cutMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cutMiCommand_Click(object sender, System.EventArgs e)
        {
            ((IMenuCommandService)this._designSurface.GetDesignerHost().GetService(typeof(IMenuCommandService))).GlobalInvoke(StandardCommands.Cut);
        }
        /// <summary>
        /// Handles the Click event of the copyMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void copyMiCommand_Click(object sender, System.EventArgs e)
        {
            ((IMenuCommandService)this._designSurface.GetDesignerHost().GetService(typeof(IMenuCommandService))).GlobalInvoke(StandardCommands.Copy);
        }
        /// <summary>
        /// Handles the Click event of the pasteMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pasteMiCommand_Click(object sender, System.EventArgs e)
        {
            // Looks up the menu command service that InitializeSurfaceServices registered for the
            // current surface.
            IMenuCommandService iMenuCommandService = ((IMenuCommandService)this._designSurface.GetDesignerHost().GetService(typeof(IMenuCommandService)));
            // Copy is invoked just before Paste, so the current selection is placed on the
            // clipboard and Paste then inserts a copy of it, not whatever the clipboard held
            // before.
            iMenuCommandService.GlobalInvoke(StandardCommands.Copy);
            iMenuCommandService.GlobalInvoke(StandardCommands.Paste);
        }
        /// <summary>
        /// Handles the Click event of the delMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void delMiCommand_Click(object sender, System.EventArgs e)
        {
            // A click while no surface exists, for example after Close, does nothing instead of
            // reaching the designer host.
            if (this._designSurface == null)
            {
                return;
            }
            ((IMenuCommandService)this._designSurface.GetDesignerHost().GetService(typeof(IMenuCommandService))).GlobalInvoke(StandardCommands.Delete);
        }

        /// <summary>
        /// Delete de element selected in Window Design
        /// </summary>
        public void ExecuteDeleteCommand()
        {
            // Skipped while the property grid is being edited, so the Delete key edits text there.
            // Also skipped when no surface exists.
            if (isPropertyGridInEditing || this._designSurface == null)
            {
                return;
            }
            ISelectionService selectionService = (ISelectionService)this._designSurface.GetDesignerHost().GetService(typeof(ISelectionService));
            // Each selected component except the root Form is destroyed through the designer host.
            // The Form is skipped, so the layout surface itself survives a delete even when it is
            // part of the selection.
            foreach (Object component in selectionService.GetSelectedComponents())
            {
                if (component.IsNotATypeOf<Form>())
                {
                    this._designSurface.GetDesignerHost().DestroyComponent((System.ComponentModel.IComponent)component);
                }
            }
            // After deleting, the form's attributes are shown in the grid. ManageSelectionForm
            // creates them first if they are missing.
            ManageSelectionForm();
        }


        /// <summary>
        /// Handles the Click event of the selectAllMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void selectAllMiCommand_Click(object sender, System.EventArgs e)
        {
            // Same guard as Delete: with no surface the command is ignored.
            if (this._designSurface == null)
            {
                return;
            }
            ((IMenuCommandService)this._designSurface.GetDesignerHost().GetService(typeof(IMenuCommandService))).GlobalInvoke(StandardCommands.SelectAll);
        }

        /// <summary>
        /// Handles the Click event of the aggregateMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void aggregateMiCommand_Click(object sender, System.EventArgs e)
        {
            // Aggregate, Disaggregate and Duplicate are passed to the per-surface
            // GlobalVerbsManager, so they act on whichever surface InitializeSurfaceServices set
            // up last.
            this._globalVerbsManager.AggregateHandler(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the disaggregateMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void disaggregateMiCommand_Click(object sender, System.EventArgs e)
        {
            this._globalVerbsManager.DisaggregateHandler(sender, e);
        }
        /// <summary>
        /// Handles the Click event of the add2ToolboxMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void add2ToolboxMiCommand_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Handles the Click event of the duplicateMiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void duplicateMiCommand_Click(object sender, System.EventArgs e)
        {
            this._globalVerbsManager.DuplicateEventHandler(sender, e);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Method used to handle event when in design surface the active selection of element changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSelectionChangedSurface(object sender, EventArgs e)
        {
            // Runs on every selection change of the current surface. LoadLayout and
            // CreateNewFormSurface subscribe it once for each surface they create.
            ISelectionService selectionServices = this._designSurface.GetDesignerHost().GetService(typeof(ISelectionService)) as ISelectionService;
            // With nothing selected the grid is emptied. The message panel is cleared further
            // down, because PrimarySelection is then null as well.
            if (selectionServices.SelectionCount == 0)
            {
                this.propertyGrid1.SelectedObject = null;
            }
            else
            {
                // Copies the selection into an array sized exactly to SelectionCount, so the
                // single selected item can be read by index.
                object[] selectedItems = new object[selectionServices.SelectionCount];
                selectionServices.GetSelectedComponents().CopyTo(selectedItems, 0);

                //Select and manage panel with messages
                if (selectedItems.Length == 1)
                {
                    // The Form check is a separate if, not part of the chain below. After
                    // ManageSelectionForm runs, the type chain is still evaluated for the same
                    // item.
                    if (selectedItems[0].IsATypeOf<Form>())
                    {
                        ManageSelectionForm();
                    }
                    // The first matching branch wins, so the order matters for any component that
                    // matches more than one type. Each branch passes the component to its
                    // ManageSelection method, which sets the grid and usually the message panel
                    // image and name.
                    if (selectedItems[0].IsATypeOf<TextBoxControl>())
                    {
                        TextBoxControl textBoxControl = (TextBoxControl)selectedItems[0];
                        this.ManageSelectionTextBoxControl(textBoxControl);
                    }
                    else if (selectedItems[0].IsATypeOf<TextBoxCommandControl>())
                    {
                        TextBoxCommandControl textBoxCommandControl = (TextBoxCommandControl)selectedItems[0];
                        this.ManageSelectionTextBoxCommandControl(textBoxCommandControl);
                    }
                    else if (selectedItems[0].IsATypeOf<TextBoxParameterControl>())
                    {
                        TextBoxParameterControl textBoxCommandControl = (TextBoxParameterControl)selectedItems[0];
                        this.ManageSelectionTextBoxParameterControl(textBoxCommandControl);
                    }
                    else if (selectedItems[0].IsATypeOf<PictureBoxControl>())
                    {
                        PictureBoxControl pictureBoxControl = (PictureBoxControl)selectedItems[0];
                        this.ManageSelectionPictureBoxControl(pictureBoxControl);
                    }
                    else if (selectedItems[0].IsATypeOf<PictureLabelAggregateControl>())
                    {
                        PictureLabelAggregateControl pictureLabelAggregateControl = (PictureLabelAggregateControl)selectedItems[0];
                        this.ManageSelectionPicureLabelAggregateControl(pictureLabelAggregateControl);
                    }
                    else if (selectedItems[0].IsATypeOf<AggregateControl>())
                    {
                        AggregateControl aggregateControl = (AggregateControl)selectedItems[0];
                        this.ManageSelectionAggregateControl(aggregateControl);
                    }
                    else if (selectedItems[0].IsATypeOf<ImageTextPattern>())
                    {
                        ImageTextPattern pictureLabelControl = (ImageTextPattern)selectedItems[0];
                        this.ManageSelectionImageTextPatternControl(pictureLabelControl);
                    }
                    else if (selectedItems[0].IsATypeOf<CommandControl>())
                    {
                        CommandControl select_cc = (CommandControl)selectedItems[0];
                        this.ManageSelectionCommandControl(select_cc);
                    }
                    else if (selectedItems[0].IsATypeOf<DigitalResource>())
                    {
                        DigitalResource select_d = (DigitalResource)selectedItems[0];
                        this.ManageSelectionDigitalResource(select_d);
                    }
                    else if (selectedItems[0].IsATypeOf<DeviceStatus>())
                    {
                        DeviceStatus select_ds = (DeviceStatus)selectedItems[0];
                        this.ManageSelectionDeviceStatus(select_ds);
                    }
                    else if (selectedItems[0].IsATypeOf<AnalogResource>())
                    {
                        AnalogResource select_a = (AnalogResource)selectedItems[0];
                        this.ManageSelectionAnalogResource(select_a);
                    }
                }
                else
                {
                    // With two or more selected components the grid shows nothing. Attributes are
                    // edited one component at a time.
                    propertyGrid1.SelectedObjects = null;
                }
            }
            // Redraws the grid, so values changed by the ManageSelection methods or by design
            // initialization are shown right away.
            propertyGrid1.Refresh();
            // The message text shows the primary selection's name, type, location and size. It is
            // cleared when nothing is primarily selected.
            if (selectionServices.PrimarySelection == null)
            {
                this.messageWindow1.RichTbxMessages.Text = string.Empty;
            }
            else
            {
                this.ManageMessages(selectionServices);
            }
        }

        #region Selection handlers
        /// <summary>
        /// Handles the Analog Resource with the UI logic
        /// </summary>
        /// <param name="ar"></param>
        private void ManageSelectionAnalogResource(AnalogResource ar)
        {
            // Design initialization runs only when no toolbox item with a description is selected
            // and the attributes still ask for it. It therefore happens at most once per
            // component.
            if (_toolboxItemSelected == null || String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                if (ar.Attributes.NeedDesignInitialization)
                {
                    this.InitializeAnalogResourceAttributesFromDesign(ar);
                }
            }
            // The flag is cleared even when initialization above was skipped because a described
            // toolbox item was selected. That component then never gets design initialization
            // later.
            ar.Attributes.NeedDesignInitialization = false;
            // The grid edits the component's Attributes object rather than the control itself. The
            // Resize and LocationChanged handlers keep that object in step with the control's
            // geometry.
            this.propertyGrid1.SelectedObject = ar.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.AnalogSlider;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.ANALOG_INDICATOR);
        }

        /// <summary>
        /// Handles the Device Status with the UI logic
        /// </summary>
        /// <param name="ds"></param>
        private void ManageSelectionDeviceStatus(DeviceStatus ds)
        {
            // Same pattern as for analog resources: optional one-time design initialization, then
            // the flag is cleared and the attributes and a fixed icon and label are shown.
            if (_toolboxItemSelected == null || String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                if (ds.Attributes.NeedDesignInitialization)
                {
                    this.InitializeDeviceStatusAttributesFromDesign(ds);
                }
            }
            ds.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = ds.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.DeviceStatus;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.DEVICE_STATUS);
        }

        /// <summary>
        /// Handles the Digital Resource with the UI logic
        /// </summary>
        /// <param name="dr"></param>
        private void ManageSelectionDigitalResource(DigitalResource dr)
        {
            // Digital resources follow the same steps. The panel label uses the dynamic image
            // text.
            if (_toolboxItemSelected == null || String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                if (dr.Attributes.NeedDesignInitialization)
                {
                    this.InitializeDigitalResourceAttributesFromDesign(dr);
                }
            }
            dr.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = dr.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Digital;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.DYNAMIC_IMAGE);
        }

        /// <summary>
        /// Handles the Command control with the UI logic
        /// </summary>
        /// <param name="cc"></param>
        private void ManageSelectionCommandControl(CommandControl cc)
        {
            // Unlike the other handlers, this one leaves the message panel image and name
            // unchanged, so they still show the previous selection.
            if (_toolboxItemSelected == null || String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                if (cc.Attributes.NeedDesignInitialization)
                {
                    this.InitializeCommandControlAttributesFromDesign(cc);
                }
            }
            cc.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = cc.Attributes;
        }

        /// <summary>
        /// Handles the Image Text Pattern Control with the UI logic
        /// </summary>
        /// <param name="itc2"></param>
        private void ManageSelectionImageTextPatternControl(ImageTextPattern itc2)
        {
            // Image-text patterns follow the same one-time initialization rule as the resource
            // controls.
            if (_toolboxItemSelected == null || String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                if (itc2.Attributes.NeedDesignInitialization)
                {
                    this.InitializeImageTextPatternAttributesFromDesign(itc2);
                }
            }
            itc2.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = itc2.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Picture_Text;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.IMAGE_WITH_DINAMIC_LABEL);
        }

        /// <summary>
        /// Handles the Aggregate Control with the UI logic
        /// </summary>
        /// <param name="aggregateControl"></param>
        private void ManageSelectionAggregateControl(AggregateControl aggregateControl)
        {
            // An aggregate dropped from a toolbox entry that has a description gets its event
            // handlers and is built from the saved aggregation named by that description.
            // Otherwise it gets one-time design initialization.
            if (_toolboxItemSelected != null && !String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                this.InitializeAggregateControlEvents(aggregateControl);
                // InitializeAggregateFromXMLSettings clears _toolboxItemSelected, so the next
                // selection of this or any other component takes the design path.
                this.InitializeAggregateFromXMLSettings(aggregateControl, _toolboxItemSelected.Description);
            }
            else if (aggregateControl.Attributes.NeedDesignInitialization)
            {
                this.InitializeAggregateAttributesFromDesign(aggregateControl);
            }
            aggregateControl.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = aggregateControl.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutDesigner.Properties.Resources.contact_new;
            // For aggregates the message panel shows the aggregate's own name instead of a
            // translated type name.
            this.messageWindow1.ControlName.Text = aggregateControl.Attributes.AggregateName;
        }

        /// <summary>
        /// Handles the Picture Label Aggregate Control with the UI logic
        /// </summary>
        /// <param name="ptac"></param>
        private void ManageSelectionPicureLabelAggregateControl(PictureLabelAggregateControl ptac)
        {
            // As for aggregates, a described toolbox item means the control is filled from that
            // item's saved text and picture settings. That call also clears the toolbox selection.
            if (_toolboxItemSelected != null && !String.IsNullOrEmpty(_toolboxItemSelected.Description))
            {
                this.InitializePictureLabelFromXMLSettings(ptac, _toolboxItemSelected.Description);
            }
            else if (ptac.Attributes.NeedDesignInitialization)
            {
                this.InitializePictureLabelAttributesFromDesign(ptac);
            }
            ptac.Attributes.NeedDesignInitialization = false;
            this.propertyGrid1.SelectedObject = ptac.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutDesigner.Properties.Resources.applications_system;
            // The shown name is the fixed toolbox display name from LayoutHelper, not a translated
            // string.
            this.messageWindow1.ControlName.Text = LayoutHelper.TB_AGGREGATE_ITEM_DISPLAY_NAME;
        }


        /// <summary>
        /// Handles the Picture with the UI logic
        /// </summary>
        /// <param name="pbc"></param>
        private void ManageSelectionPictureBoxControl(PictureBoxControl pbc)
        {
            // Picture and text box handlers ignore the toolbox selection. They clear the flag only
            // after design initialization has actually run.
            if (pbc.Attributes.NeedDesignInitialization)
            {
                this.InitializePictureBoxAttributesFromDesign(pbc);
                pbc.Attributes.NeedDesignInitialization = false;
            }
            this.propertyGrid1.SelectedObject = pbc.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Picture;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.IMAGE);
        }

        /// <summary>
        /// Handles the Parameter control with the UI logic
        /// </summary>
        /// <param name="tbpc"></param>
        private void ManageSelectionTextBoxParameterControl(TextBoxParameterControl tbpc)
        {
            if (tbpc.Attributes.NeedDesignInitialization)
            {
                this.InitializeTextBoxParameterControlFromDesign(tbpc);
                tbpc.Attributes.NeedDesignInitialization = false;
            }
            this.propertyGrid1.SelectedObject = tbpc.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Parameters;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.PARAMETER);
        }

        /// <summary>
        /// Handles the Command control with the UI logic
        /// </summary>
        /// <param name="tbcc"></param>
        private void ManageSelectionTextBoxCommandControl(TextBoxCommandControl tbcc)
        {
            if (tbcc.Attributes.NeedDesignInitialization)
            {
                this.InitializeTextBoxCommandControlFromDesign(tbcc);
                tbcc.Attributes.NeedDesignInitialization = false;
            }
            this.propertyGrid1.SelectedObject = tbcc.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Commands;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.COMMAND);
        }

        /// <summary>
        /// Handles the TextControl event and the UI logic
        /// </summary>
        /// <param name="tbc"></param>
        private void ManageSelectionTextBoxControl(TextBoxControl tbc)
        {
            if (tbc.Attributes.NeedDesignInitialization)
            {
                this.InitializeTextBoxControlFromDesign(tbc);
                tbc.Attributes.NeedDesignInitialization = false;
            }
            this.propertyGrid1.SelectedObject = tbc.Attributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutDesigner.Properties.Resources.model_label;
            this.messageWindow1.ControlName.Text = TextTranslation.Translate(DictionaryConstants.DYNAMIC_LABEL);
        }

        /// <summary>
        /// Handles the Form call with the UI logic
        /// </summary>
        private void ManageSelectionForm()
        {
            // Attributes can be null after CleanSurface, and are then rebuilt from the current
            // form's design values. If _formHost is also null they stay null, and the lines below
            // need them.
            if (this._formHostDataAttributes == null)
            {
                InitializeFormHostDataAttributes(deserializeLayout: true);
            }
            this.propertyGrid1.SelectedObject = this._formHostDataAttributes;
            this.messageWindow1.ControlImage.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.LayoutDesigner;
            // The panel shows the layout's title as the control name.
            this.messageWindow1.ControlName.Text = this._formHostDataAttributes.HostTitle;
        }
        #endregion

        /// <summary>
        /// Manage messages when selection changes
        /// </summary>
        /// <param name="selectionService"></param>
        private void ManageMessages(
            ISelectionService selectionService)
        {
            // Checked again here so the method also works when called with an empty selection.
            if (selectionService.PrimarySelection == null)
            {
                this.messageWindow1.RichTbxMessages.Text = string.Empty;
                return;
            }
            // The cast to Control assumes every selectable component on this surface is a control
            // with a site.
            IComponent component = (IComponent)selectionService.PrimarySelection;
            // Example: a text box named textBoxControl1 at (10,20) sized 100 by 20 shows as
            // "PrimarySelection: textBoxControl1 (TextBoxControl {X=10,Y=20} {Width=100,
            // Height=20})", using the standard ToString forms of Point and Size.
            this.messageWindow1.RichTbxMessages.Text =
                string.Format("PrimarySelection: {0} ({1} {2} {3})",
                        component.Site.Name, component.GetType().Name,
                        ((Control)component).Location, ((Control)component).Size);
        }
        #endregion

        #region Toolbox

        /// <summary>
        /// Gets control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propertyGrid1_Enter(object sender, EventArgs e)
        {
            // Entering the grid marks it as being edited, which makes ExecuteDeleteCommand ignore
            // the Delete key.
            isPropertyGridInEditing = true;
        }

        private void propertyGrid1_Leave(object sender, EventArgs e)
        {
            // Leaving the grid lets Delete remove selected components again.
            isPropertyGridInEditing = false;
        }

        /// <summary>
        /// Fills the ListboxControl with the ToolboxItems
        /// </summary>
        private void FillListToolbox()
        {
            // The handlers are attached here rather than in InitializeComponent. This method runs
            // only while the list is empty, so each handler is attached once.
            this.lstToolbox.Click += new System.EventHandler(this.lstToolbox_Click);
            this.lstToolbox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstToolbox_MouseDown);

            // The manager receives the list and adds the toolbox items to it. It is kept in a
            // field to build the right-click context menu later.
            this.tbxManager = new ToolboxManager(lstToolbox);
            this.tbxManager.AddItems();
        }

        private void lstToolbox_Paint(object sender, PaintEventArgs e)
        {
            lstToolbox.GetToolboxItems();
        }

        /// <summary>
        /// Handles the MouseDown event of the lstToolbox controll.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void lstToolbox_MouseDown(object sender, MouseEventArgs e)
        {
            Point mousePosition = Point.Empty;
            ListBox list = sender as ListBox;
            // When the list's name equals the translated unselect text, the toolbox selection is
            // cleared instead of being read from the click point.
            if (list.Name == TextTranslation.Translate(DictionaryConstants.UNSELECT_OBJECT_TO_DESIGN))
            {
                _toolboxItemSelected = null;
            }
            else
            {
                // Otherwise the item under the mouse becomes selected and its ToolboxItem is
                // remembered. The ManageSelection methods later check that item's Description to
                // choose between saved settings and design initialization.
                lstToolbox.SelectedItem = list.IndexFromPoint(e.X, e.Y);
                _toolboxItemSelected = this.lstToolbox.GetSelectedToolboxItem();
            }
            // A right click also opens the toolbox manager's context menu at the click point, in
            // list coordinates.
            if (e.Button == MouseButtons.Right)
            {
                mousePosition.X = e.X;
                mousePosition.Y = e.Y;
                ContextMenu contexMenu = this.tbxManager.CreateContextMenu();
                contexMenu.Show(this.lstToolbox, mousePosition);
            }
        }

        /// <summary>
        /// Handles the Click event of the lstToolbox controll.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lstToolbox_Click(object sender, System.EventArgs e)
        {
        }
        #endregion Toolbox


        #region ReseourceTreeView
        /// <summary>
        /// Initialize the tree view of resource (tvNetwork)
        /// </summary>
        private void InitializeTreeView(bool loadAutomaticSnapshot)
        {
            try
            {
                // The tree is rebuilt from scratch. Old nodes, including the designer's Node0
                // placeholder, are removed and a single root with translated text is added.
                this.tvNetwork.Nodes.Clear();

                #region Root node
                TreeNode root = new TreeNode();
                root.Name = "Configuration";
                // The root text is the new-configuration label, a colon, then the network and open
                // labels joined by a hyphen.
                root.Text = string.Format("{0}: {1}-{2}", TextTranslation.Translate(DictionaryConstants.NEW_CONFIGURATION, DictionaryKind.Common), TextTranslation.Translate(DictionaryConstants.NETWORK), TextTranslation.Translate(DictionaryConstants.OPEN));
                this.tvNetwork.Nodes.Add(root);
                #endregion

                // Callers that fill the tree themselves pass false and get only the root node.
                if (!loadAutomaticSnapshot)
                {
                    return;
                }

                #region Sub nodes
                // The automatic snapshot file is loaded only when it exists. Without it the tree
                // keeps just the root, and _loadingType keeps its previous value.
                if (System.IO.File.Exists(LayoutHelper.TV_AUTOMATICSNAPSHOTBACKUP_FILENAME))
                {
                    this.tvNetwork.ImageList = this.imgListNetwork;
                    // Replaces the designer's default image index 0 with -1 before filling.
                    this.tvNetwork.ImageIndex = -1;
                    this.tvNetwork.SelectedImageIndex = -1;
                    this.Cursor = Cursors.WaitCursor;

                    // The returned load type decides how tvNetwork_ItemDrag turns a dragged node
                    // into drop text.
                    this._loadingType = TreeViewManager.FillTreeView(this.tvNetwork, LayoutHelper.TV_AUTOMATICSNAPSHOTBACKUP_FILENAME);

                    this.Cursor = Cursors.Default;
                    // Resource nodes are reordered once the tree is filled and the cursor is back
                    // to normal.
                    TreeViewManager.OrderResosurcesNodes(this.tvNetwork);
                }
                #endregion
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
            }
        }

        private void miNetworkLoad_Click(object sender, System.EventArgs e)
        {
            // Resets the tree to just the root node, then fills it from FillTreeView with no file
            // name, unlike the startup path, which passes the snapshot file.
            this.InitializeTreeView(false);
            this.tvNetwork.ImageList = this.imgListNetwork;
            this.tvNetwork.ImageIndex = -1;
            this.tvNetwork.SelectedImageIndex = -1;
            this.Cursor = Cursors.WaitCursor;

            // _loadingType is replaced by whatever this load reports, which changes how later
            // drags are interpreted.
            this._loadingType = TreeViewManager.FillTreeView(this.tvNetwork, null);


            this.Cursor = Cursors.Default;
            TreeViewManager.OrderResosurcesNodes(this.tvNetwork);
        }

        private void miNetworkClean_Click(object sender, System.EventArgs e)
        {
            // Clears every node, including the root. _loadingType keeps its last value.
            this.tvNetwork.Nodes.Clear();
        }

        private void tvNetwork_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Builds the drop text from the dragged node. For template and naming-rule exports it
            // is the text between the first < and the first >. For a current configuration it is
            // the node's Name. Any other load type starts no drag.
            string text = ((TreeNode)e.Item).Text;
            string nodeName = ((TreeNode)e.Item).Name;
            string filteredText = string.Empty;
            switch (_loadingType)
            {
                case NetworkLoadType.ControllerTemplatesExport:
                case NetworkLoadType.NetworkNamingRulesExport:
                    // Example: "Pump <P1> run" gives indexes 5 and 8, so Substring(6, 2) yields
                    // "P1". Without both brackets the text stays empty, and the empty string is
                    // still dragged.
                    if (text.Contains("<") && text.Contains(">"))
                    {
                        int indexOfinf = text.IndexOf('<');
                        int indexOfsup = text.IndexOf('>');
                        filteredText = text.Substring(indexOfinf + 1, indexOfsup - indexOfinf - 1);
                    }
                    break;
                case NetworkLoadType.CurrentConfigurationResponse:
                    filteredText = nodeName; //value to filter the UGENT,CP480
                    break;
                default:
                    return;
            }
            IDesignerHost host = this._designSurface.GetDesignerHost();
            ISelectionService shellSrv = (ISelectionService)host.GetService(typeof(ISelectionService));
            shellSrv.SetSelectedComponents(null);
            // DoDragDrop blocks until the drop completes or is cancelled, so the grid refresh
            // below sees any changes the drop made.
            DoDragDrop(filteredText, DragDropEffects.Copy);
            propertyGrid1.Refresh();
        }
        #endregion ReseourceTreeView

        #region MenuLayoutActions(Import)
        /// <summary>
        /// Handles the Click event of the saveMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void saveMenuItem_Click(object sender, System.EventArgs e)
        {
            // Nothing is saved while no layout attributes exist, for example right after Close.
            if (this._formHostDataAttributes == null)
            {
                return;
            }

            String layoutTitle = this._formHostDataAttributes.HostTitle;
            // A layout without a title has no folder name yet, so Save behaves as Save As.
            if (String.IsNullOrEmpty(layoutTitle))
            {
                saveAsMenuItem_Click(sender, e);
            }
            else
            {
                // Each layout is saved into a folder named after its title under the saved-layouts
                // path, and the files inside use the title as base name. For example, title Plant
                // gives folder Plant containing Plant plus the XML extension.
                string savingFolder = System.IO.Path.Combine(LayoutHelper.PATH_LAYOUTS_SAVED, layoutTitle);
                // cleanContents false keeps any files already in the folder. The save then
                // overwrites only the files it writes itself.
                LayoutHelper.VerifyFolder(savingFolder, cleanContents: false);
                this.ManageSerializationAndReloadLayout(savingFolder, layoutTitle);
            }
            // Warns afterwards if memory use looks high, since a successful save rebuilds the
            // whole surface through LoadLayout.
            EvaluateMemoryUsage();
        }

        /// <summary>
        /// Handles the Click event of the saveAsMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void saveAsMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this._formHostDataAttributes == null)
            {
                return;
            }
            // The current title is offered to the save dialog as the suggested file name.
            String oldTitle = this._formHostDataAttributes.HostTitle;
            string newFilePath = LayoutHelper.SaveXmlFileNameUsingFileDialog(LayoutHelper.PATH_LAYOUTS_SAVED, oldTitle);
            // An empty path is reported as a save error, and nothing is written.
            if (String.IsNullOrEmpty(newFilePath))
            {
                UIService.ShowError(TextTranslation.Translate(DictionaryConstants.LAYOUT_SAVE_ERROR));
                return;
            }
            else
            {
                // Example: choosing Plant.xml in some folder gives that folder, title Plant and
                // destination folder Plant inside it. This mirrors the folder-per-title scheme
                // that Save uses.
                string newFolder = System.IO.Path.GetDirectoryName(newFilePath);
                string newTitle = System.IO.Path.GetFileNameWithoutExtension(newFilePath);
                string newDestination = System.IO.Path.Combine(newFolder, newTitle);
                LayoutHelper.VerifyFolder(newDestination, cleanContents: false);
                string newHostTitle = newTitle;
                // The title changes before serializing, so the saved form attributes carry the new
                // name. If saving fails, ManageSerializationAndReloadLayout resets it to the
                // default name.
                this._formHostDataAttributes.HostTitle = newHostTitle;
                this.ManageSerializationAndReloadLayout(newDestination, newHostTitle);
            }
            EvaluateMemoryUsage();
        }

        /// <summary>
        /// serialize de layout and reload for avoid refresh of surface and host
        /// </summary>
        /// <param name="newDestination"></param>
        /// <param name="newTitle"></param>
        private void ManageSerializationAndReloadLayout(string newDestination, string newTitle)
        {

            // The layout files take the title as base name inside the destination folder, for
            // example Plant/Plant, to which SerializeLayout adds the extensions.
            string newFilePath = Path.Combine(newDestination, newTitle);
            bool serializationResult = this.SerializeLayout(newDestination, newFilePath);
            // On success the saved XML is loaded again. This rebuilds the surface from the written
            // files and adds the file to the open history.
            if (serializationResult == true)
            {
                string xmlFileName = string.Format("{0}.{1}", newFilePath, LayoutHelper.FILE_DEFAULT_XML_EXTENSION);
                this.LoadLayout(xmlFileName);
            }
            else
            {
                // On failure the title becomes the default designer name. A later plain Save then
                // writes to that default folder rather than to the one that failed.
                this._formHostDataAttributes.HostTitle = LayoutHelper.DESIGNER_DEFAULT_NAME;
            }
        }

        /// <summary>
        /// serializes the surface class members, date is sotred in a folder contains the layout.xml, and every .form,and other components
        /// </summary>
        /// <param name="destinationFolder"></param>
        /// <param name="destinationFileName"></param>
        /// <returns></returns>
        private bool SerializeLayout(string destinationFolder, string destinationFileName)
        {
            // All paths start empty. A temporary path that stays empty is skipped in the move
            // step, because File.Exists returns false for an empty string.
            string fileFullPath = String.Empty;
            string tmpFileFullPath = String.Empty;
            string formFilePath = String.Empty;
            string tmpformFilePath = String.Empty;

            string aggregationFilePath = String.Empty;
            string tmpaggregationFilePath = String.Empty;

            #region Serialize Surface
            try
            {
                // Every file is first written under a temporary name: the final name plus
                // Helper.TmpExtension. The real files are replaced only after all three writes
                // succeed, so a failure in any write leaves the earlier saved files as they were.
                fileFullPath = string.Format("{0}.{1}", destinationFileName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION);
                tmpFileFullPath = fileFullPath + Helper.TmpExtension;
                ((BasicLayoutXMLLoader)this._designSurface.Loader).Save(tmpFileFullPath, true);
            }
            catch (Exception ex)
            {
                // Each stage shows its error and returns false. The caller then resets the title
                // instead of reloading.
                UIService.ShowError(ex, Helper.ErrorOnSavingLayout);
                return false;
            }
            #endregion Serialize Surface

            #region Serialize Form
            try
            {
                #region ResetLists
                // A fresh list on every save, so aggregates deleted since the last save are not
                // written again.
                this._formHostAggregateListSerializable = new FormHostAggregateListSerializable();
                #endregion ResetLists

                ComponentCollection comps = this._designSurface.GetDesignerHost().Container.Components;
                foreach (Component child in comps)
                {
                    // Aggregates are not written as separate files. Their location, container
                    // size, name and device text are recorded together with the component's site
                    // name, which InitializeFormHost matches on load.
                    if (child.IsATypeOf<AggregateControl>())
                    {
                        AggregateControl aggregateControl = (AggregateControl)child;
                        FormHostAggregateObjectSerializable formHostAggregateObjectSerializable = new FormHostAggregateObjectSerializable();
                        formHostAggregateObjectSerializable.AggregateLocation = aggregateControl.Location;
                        formHostAggregateObjectSerializable.AggregateSize = aggregateControl.Attributes.ContainerSize;
                        formHostAggregateObjectSerializable.AggregateName = aggregateControl.Attributes.AggregateName;
                        formHostAggregateObjectSerializable.AggregateDeviceName = aggregateControl.Attributes.TextDevice;
                        // The aggregate path field is always written empty.
                        formHostAggregateObjectSerializable.AggregatePath = "";
                        formHostAggregateObjectSerializable.AggregateComponentName = child.Site.Name;
                        this._formHostAggregateListSerializable.AddObject(formHostAggregateObjectSerializable);
                    }
                    else
                    {
                        #region The host, where layout is designed
                        // Every other component goes through SerializeComponent, but only the Form
                        // produces a file. Its returned path is kept for the move step.
                        var serializedFile = this.SerializeComponent(child, destinationFolder);
                        if (child.IsATypeOf<Form>())
                        {
                            formFilePath = serializedFile;
                            tmpformFilePath = formFilePath + Helper.TmpExtension;
                        }
                        #endregion The host, where layout is designed
                    }
                }

                // The aggregate list has a fixed file name inside the layout folder and is written
                // even when it holds no aggregates.
                aggregationFilePath = string.Format("{0}", System.IO.Path.Combine(destinationFolder, LayoutHelper.FORMHOST_AGGREGATE_LIST));
                tmpaggregationFilePath = aggregationFilePath + Helper.TmpExtension;
                this._formHostAggregateListSerializable.Serialize(tmpaggregationFilePath);
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex, Helper.ErrorOnSavingLayout);
                return false;
            }
            #endregion Serialize Form

            #region Move Files
            try
            {
                // Each temporary file is copied over its final name, overwriting any older file,
                // and then deleted.
                if (File.Exists(tmpFileFullPath))
                {
                    File.Copy(tmpFileFullPath, fileFullPath, true);
                    File.Delete(tmpFileFullPath);
                }

                if (File.Exists(tmpformFilePath))
                {
                    File.Copy(tmpformFilePath, formFilePath, true);
                    File.Delete(tmpformFilePath);
                }

                if (File.Exists(tmpaggregationFilePath))
                {
                    File.Copy(tmpaggregationFilePath, aggregationFilePath, true);
                    File.Delete(tmpaggregationFilePath);
                }
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
                return false;
            }
            #endregion Move Files
            return true;
        }

        /// <summary>
        /// Writes the form-level attributes to
        /// "&lt;folder&gt;/&lt;ROOT_COMPONENT_TYPEOF_FORM_NAME&gt;.&lt;FORM_HOST_SERIALIZATION_EXTENSION&gt;" plus the
        /// temporary extension. It returns the path without that extension, which SerializeLayout
        /// uses as the final name. For any other component it writes nothing and returns an empty
        /// string.
        /// </summary>
        private string SerializeComponent(Component component, string folder)
        {
            string file = string.Empty;
            if (component.IsATypeOf<Form>())
            {
                #region The host, where layout is designed
                var formHostDataSerializable = new FormHostDataSerializable();
                // The serializable copy is filled from the current _formHostDataAttributes, so
                // those attributes must exist when the root Form is serialized.
                formHostDataSerializable.SerializeFromAttributes(this._formHostDataAttributes, ref formHostDataSerializable);
                file = string.Format("{0}.{1}", System.IO.Path.Combine(folder, LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME), LayoutHelper.FORM_HOST_SERIALIZATION_EXTENSION);
                string tmpFile = file + Helper.TmpExtension;
                formHostDataSerializable.Serialize(tmpFile);
                #endregion The host, where layout is designed
            }
            return file;
        }

        /// <summary>
        /// Loads the specified XML filename to the surface, The Graphic element of Designer
        /// </summary>
        /// <param name="xmlFileName">  The complete path of the xml surface</param>
        private void LoadLayout(string xmlFileName)
        {
            try
            {
                // A null name leaves the current layout open and untouched.
                if (xmlFileName == null)
                {
                    return;
                }
                if (this._designSurface != null)
                {
                    // The current surface is torn down before the new one is built, so an
                    // exception later in this method leaves the previous layout closed.
                    this.CleanSurface();
                }

                // The path is added to the history and the Open submenu is refreshed before
                // loading, so a file that then fails to load still appears there.
                this.ManageLayoutHistory(xmlFileName);

                this._designSurface = new LayoutDesignSurface();
                this.InitializeSurfaceServices(this._designSurface);

                BasicLayoutXMLLoader basicLayoutXMLLoader = null;
                Helper.CallGC();
                basicLayoutXMLLoader = new BasicLayoutXMLLoader(xmlFileName);
                // BeginLoad reads the XML into the new surface. The same loader is then stored on
                // the surface so SerializeLayout can cast it back and call Save on it.
                this._designSurface.BeginLoad(basicLayoutXMLLoader);
                this._designSurface.Loader = basicLayoutXMLLoader;

                // The loaded root must be a Form. A null root means the XML held no layout, and
                // loading stops after an error message.
                this._formHost = (Form)this._designSurface.GetDesignerHost().RootComponent;
                if (this._formHost == null)
                {
                    UIService.ShowError(TextTranslation.Translate(DictionaryConstants.LAYOUT_XML_ERROR));
                    return;
                }

                #region HostConfiguration
                // Reads the form attributes and the aggregate list stored next to the XML file.
                // This needs _formHost, which is set above.
                InitializeFormHost(InitializationSurfaceType.OpenAsNewSurface, xmlFileName);
                Control es = this._designSurface.GetControlView();
                // The panel holds only the current surface view, so any previous view is removed
                // before the new one is docked into it.
                if (this.pnlViewHost.Controls.Count > 0)
                {
                    this.pnlViewHost.Controls.Clear();
                }
                es.Parent = pnlViewHost;
                es.Dock = DockStyle.Fill;
                es.Visible = true;
                ISelectionService selectionServices = this._designSurface.GetDesignerHost().GetService(typeof(ISelectionService)) as ISelectionService;
                // Each new surface needs its own SelectionChanged subscription, because the
                // selection service is recreated together with the surface.
                selectionServices.SelectionChanged += OnSelectionChangedSurface;
                this.propertyGrid1.SelectedObject = this._formHostDataAttributes;
                #endregion

                // Loaded components get their Resize and LocationChanged handlers here, since they
                // were created by the loader and not through a toolbox drop.
                IntializeControlsEvents();
            }
            catch (Exception ex)
            {
                // The error is shown here, as for a document that is not a layout, and is not
                // passed on to the menu handlers.
                UIService.ShowError(ex);
            }
        }

        private void openLoadNew_Click(object sender, System.EventArgs e)
        {
            // The Browse entry opens the file dialog exactly as clicking Open does.
            openMenuItem_Click(sender, e);
        }
        /// <summary>
        /// Handles the Click event of the openMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void openMenuItem_Click(object sender, System.EventArgs e)
        {
            // With automatic saving on, the current layout is saved before another one replaces
            // it.
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            // The dialog starts in the saved-layouts folder. Its result goes straight to
            // LoadLayout, which ignores a null name.
            string xmlFileName = LayoutHelper.OpenXmlFileNameFromFileDialog(LayoutHelper.PATH_LAYOUTS_SAVED);
            LoadLayout(xmlFileName);
            EvaluateMemoryUsage();
        }

        private void miOpenHistoric1_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            // Each history entry keeps its full path in Tag, set by ManageLayoutHistory. The
            // item's visible text is only the file name without extension.
            string filename = (string)((MenuItem)sender).Tag;
            LoadLayout(filename);
            EvaluateMemoryUsage();
        }

        private void miOpenHistoric2_Click(object sender, EventArgs e)
        {
            // Same steps as the first history entry. Only the clicked menu item, and so its Tag,
            // differs.
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            string filename = (string)((MenuItem)sender).Tag;
            LoadLayout(filename);
            EvaluateMemoryUsage();
        }

        private void miOpenHistoric3_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            string filename = (string)((MenuItem)sender).Tag;
            LoadLayout(filename);
            EvaluateMemoryUsage();
        }

        private void miOpenHistoric4_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            string filename = (string)((MenuItem)sender).Tag;
            LoadLayout(filename);
            EvaluateMemoryUsage();
        }

        private void miOpenHistoric5_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            string filename = (string)((MenuItem)sender).Tag;
            LoadLayout(filename);
            EvaluateMemoryUsage();
        }

        private void ManageLayoutHistory(string path)
        {
            // The path is added first, then a cloned queue is read. The Dequeue calls below
            // therefore empty the clone, not the history manager's own queue.
            this._historyManager.AddHistory(path);

            Queue<string> historyFilenames = this._historyManager.GetHistoriesQueueCloned();

            // Entry 0 of the Open submenu is Browse, and entries 1 to 5 are the history items. All
            // history items are hidden first, so only the current history shows.
            Menu.MenuItemCollection historyMenus = this.openMenuItem.MenuItems;
            //from the second is the history
            for (int i = 1; i < historyMenus.Count; i++)
            {
                historyMenus[i].Visible = false;
            }
            // The menu index i counts down from the queue count while entries are dequeued in
            // order. With three entries a, b, c, entry a goes to item 3, b to item 2 and c to item
            // 1. The queue may hold at most five entries, since i indexes the submenu directly.
            for (int i = historyFilenames.Count; i > 0; i--)
            {
                string filename = historyFilenames.Dequeue();
                // An empty entry leaves its menu item hidden.
                if (!String.IsNullOrEmpty(filename))
                {
                    historyMenus[i].Visible = true;
                    historyMenus[i].Text = Path.GetFileNameWithoutExtension(filename);
                    historyMenus[i].Tag = filename;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the newLayoutMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void newLayoutMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            // CreateNewFormSurface cleans up any existing surface first.
            CreateNewFormSurface();
        }
        /// <summary>
        /// Handler of the hidden Designer Layout item; it does the same as New.
        /// </summary>
        private void newFormLayoutMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            CreateNewFormSurface();
        }

        /// <summary>
        /// Handles the Click event of the cleanMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cleanMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            // Close tears the surface down without creating a new one, so _designSurface stays
            // null until New, Open or Import.
            CleanSurface();
        }

        /// <summary>
        /// Runs after the window has closed. The exit handler may still save first when automatic
        /// saving is on.
        /// </summary>
        void LayoutSurfaceHost_FormClosed(object sender, FormClosedEventArgs eventArgs)
        {
            this.exitMenuItem_Click(sender, eventArgs);
        }

        private void exitMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Properties.Settings.Default.AutomaticLayoutSaving)
            {
                saveMenuItem_Click(sender, e);
            }
            // Application.Exit closes all windows and ends the message loop.
            Application.Exit();
        }
        #endregion MenuLayoutActions

        #region MenuToolsActions
        /// <summary>
        /// Handles the Click events of the optionsMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void optionsMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the settings dialog modally; this form waits until it closes.
            var settingForm = new SettingsForm();
            settingForm.ShowDialog();
        }
        #endregion

        #region Surface_Management
        /// <summary>
        /// Creates a new instance of the form surface
        /// </summary>
        private void CreateNewFormSurface()
        {
            // CreateSurface builds a surface with a root Form and its services. The remaining
            // steps attach its view and selection to this window.
            CreateSurface();
            Control designerControl = this._designSurface.GetControlView();
            // The view is docked to fill pnlViewHost before being placed in it.
            designerControl.Dock = DockStyle.Fill;
            designerControl.Parent = this.pnlViewHost;
            ISelectionService selectionServices = this._designSurface.GetDesignerHost().GetService(typeof(ISelectionService)) as ISelectionService;
            // Subscribed once for each new surface, as LoadLayout does for loaded ones.
            selectionServices.SelectionChanged += OnSelectionChangedSurface;

            // New layouts get default attributes sized to the new form, instead of values read
            // from its design.
            InitializeFormHostDataAttributes(deserializeLayout: false);
            // The grid is set only if it shows nothing yet. CleanSurface clears it, so after an
            // earlier surface this branch runs.
            if (this.propertyGrid1.SelectedObject == null)
            {
                this.propertyGrid1.SelectedObject = this._formHostDataAttributes;
                this.ManageSelectionForm();
            }
        }

        /// <summary>
        /// Create a new designSurface and adds it in the top
        /// </summary>
        private void CreateSurface()
        {
            // Any existing surface is removed first, so only one surface and one root Form exist
            // at a time.
            if (this._designSurface != null)
            {
                CleanSurface();
            }

            this._designSurface = new LayoutDesignSurface();
            this.InitializeSurfaceServices(this._designSurface);
            // The loader is created for the Form type and given to CreateRootComponent. It is
            // stored as Loader, so SerializeLayout can cast it to BasicLayoutXMLLoader when
            // saving.
            BasicDesignerLoader basicDesignerLoader = new BasicLayoutXMLLoader(typeof(Form));

            // The root Form is created with the configured maximum designer width and height.
            this._formHost = (Form)this._designSurface.CreateRootComponent(
                typeof(Form),
                new Size(Properties.Settings.Default.DesignerMaximumSizeWidth, Properties.Settings.Default.DesignerMaximumSizeHeight),
                basicDesignerLoader);
            this._designSurface.Loader = basicDesignerLoader;
            // New surfaces take the create branch of InitializeFormHost, which needs no path.
            InitializeFormHost(InitializationSurfaceType.CreateNewSurface, path: null);

            // Components[0] is taken as the root Form. Its site is renamed to
            // LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME, the same name used for the saved form
            // attributes file, but only when it is empty or different.
            string rootName = this._designSurface.GetDesignerHost().Container.Components[0].Site.Name;
            if (String.IsNullOrEmpty(rootName) ||
                !rootName.Equals(LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME))
            {
                this._designSurface.GetDesignerHost().Container.Components[0].Site.Name = LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME;
            }
        }

        /// <summary>
        /// Cleans the layout surface
        /// </summary>
        private void CleanSurface()
        {
            // With no surface, only the surface reset and the collection call at the end run.
            if (this._designSurface != null)
            {
                IDesignerHost designerHost = this._designSurface.GetDesignerHost();
                if (designerHost.RootComponent != null)
                {
                    // The root Form is removed from the host's container before the view panel is
                    // emptied.
                    designerHost.Container.Remove(designerHost.RootComponent);
                }
                this.pnlViewHost.Controls.Clear();
                this._formHost = null;
                // Clearing the attributes makes the save handlers return early and lets
                // ManageSelectionForm rebuild them for the next form.
                this._formHostDataAttributes = null;
                this.propertyGrid1.SelectedObject = null;
                this.messageWindow1.RichTbxMessages.Text = string.Empty;
                this.messageWindow1.ControlImage.Image = null;
                this.messageWindow1.ControlName.Text = string.Empty;
                designerHost = null;
            }
            this._designSurface = null;
            Helper.CallGC();
        }
        /// <summary>
        /// Estimate if used too much memory
        /// </summary>
        private void EvaluateMemoryUsage()
        {
            // Only shows a warning; nothing is freed or closed.
            if (Helper.EstimateDangerousMemoryUsage())
            {
                UIService.ShowWarning(Helper.HighMemoryUsage);
            }
        }
        #endregion Surface_Management

        #region HostForm

        /// <summary>
        /// Initialize the formhost that is on surface
        /// </summary>
        /// <param name="initializationSurfaceType"></param>
        /// <param name="path"></param>
        private void InitializeFormHost(InitializationSurfaceType initializationSurfaceType, string path)
        {
            // Both handlers are added on every call, for each new or loaded form host.
            this._formHost.Resize += new System.EventHandler(this.formHost_Resize);
            this._formHost.Load += new System.EventHandler(FormHost_Load);
            switch (initializationSurfaceType)
            {
                case InitializationSurfaceType.CreateNewSurface:
                    // A new form is made non-top-level so it can sit inside the designer view as a
                    // child control, with no control box and a fixed caption.
                    this._formHost.TopLevel = false;
                    this._formHost.AutoSize = true;
                    this._formHost.ControlBox = false;
                    this._formHost.Text = "LAYOUT [FROM CREATE NEW]";
                    break;
                case InitializationSurfaceType.OpenAsNewSurface:
                case InitializationSurfaceType.OpenWithSurfaceJustCreated:
                    // path is the layout XML file. Its parent folder holds the form attributes
                    // file and the aggregate list written by SerializeLayout.
                    var fi = new DirectoryInfo(path);
                    var parentInfo = fi.Parent;
                    // The form file must exist. An empty result makes layoutFormFiles[0] throw,
                    // and LoadLayout reports the exception.
                    var layoutFormFiles = parentInfo.GetFiles(string.Format("{0}.{1}", LayoutHelper.ROOT_COMPONENT_TYPEOF_FORM_NAME, LayoutHelper.FORM_HOST_SERIALIZATION_EXTENSION));
                    var formHostDataSerializable = ControlSerializable<FormHostDataSerializable>.DeserializeAndInitialize(Path.Combine(Path.GetDirectoryName(path), layoutFormFiles[0].Name));
                    // A fresh attributes object gets its change handler and the border painter,
                    // then is filled first from the saved file and then from the loaded form's
                    // design values, in that order.
                    this._formHostDataAttributes = new FormHostData();
                    this._formHostDataAttributes.PropertyChanged += FormAttributesPropertyChange;
                    this._formHost.Paint += new PaintEventHandler(this.FormHost_Paint);
                    FormHostData.InitializeFromSerialization(this._formHostDataAttributes, formHostDataSerializable);
                    FormHostData.InitializeFromDesign(this._formHostDataAttributes, this._formHost);
                    this._formHost.AutoSize = true;
                    // Loaded forms are placed at the fixed host location inside the view.
                    this._formHost.Location = LayoutHelper.HOST_LOCATION;

                    var formHostAggregateListSerializableFiles = parentInfo.GetFiles(string.Format("{0}", LayoutHelper.FORMHOST_AGGREGATE_LIST));
                    // A layout saved without an aggregate list file still opens. Its aggregates
                    // are then left exactly as the loader created them.
                    if (formHostAggregateListSerializableFiles.Length == 0)
                    {
                        break;
                    }
                    var formHostAggregateListSerializable =
                        ControlSerializable<FormHostAggregateListSerializable>.DeserializeAndInitialize(
                        Path.Combine(Path.GetDirectoryName(path), formHostAggregateListSerializableFiles[0].Name));
                    // For each saved aggregate the container is searched by site name. A match
                    // gets its saved location, size, name and device text, and is then rebuilt
                    // from the aggregation named by AggregateName.
                    foreach (FormHostAggregateObjectSerializable aggregateObject in formHostAggregateListSerializable.ObjectsList)
                    {
                        foreach (IComponent component in this._designSurface.GetDesignerHost().Container.Components)
                        {
                            if (component.Site.Name.Equals(aggregateObject.AggregateComponentName))
                            {
                                // The match is cast straight to AggregateControl, so each saved
                                // component name must belong to an aggregate.
                                AggregateControl aggregateControl = (AggregateControl)component;
                                aggregateControl.Attributes.ContainerLocation = aggregateObject.AggregateLocation;
                                aggregateControl.Attributes.ContainerSize = aggregateObject.AggregateSize;
                                aggregateControl.Attributes.AggregateName = aggregateObject.AggregateName;
                                aggregateControl.Attributes.TextDevice = aggregateObject.AggregateDeviceName;
                                this.InitializeAggregateFromXMLSettings(aggregateControl, aggregateObject.AggregateName);
                            }
                        }
                    }
                    break;
                // Surfaces from import or export skip attribute loading here. Only the handlers
                // above and the cleanup and resize below apply.
                case InitializationSurfaceType.OpenWithSurfaceFromImportExport:
                    break;
                // Any other value is set up like a new surface and also placed at the host
                // location.
                default:
                    this._formHost.Location = LayoutHelper.HOST_LOCATION;
                    this._formHost.TopLevel = false;
                    this._formHost.AutoSize = true;
                    this._formHost.ControlBox = false;
                    this._formHost.Text = "LAYOUT [FROM CREATE NEW]";
                    break;
            }

            // Cleanup and resizing run for every kind of initialization, after the switch.
            WipeUselessControls();
            ManageFormResize(
                Properties.Settings.Default.DesignerMaximumSizeWidth,
                Properties.Settings.Default.DesignerMaximumSizeHeight);
        }

        /// <summary>
        /// Removes controls that after opening the surface are unusable.
        /// </summary>
        private void WipeUselessControls()
        {
            var host = this._designSurface.GetDesignerHost();
            // ToList takes a snapshot first, because DestroyComponent changes the container being
            // enumerated. A control is destroyed when its size is empty, or when it is an
            // AggregateControl without child controls.
            foreach (var badComponent in host.Container.Components.OfType<Control>()
                .Where(c => c.Size == Size.Empty || (c as AggregateControl) != null && ((c as AggregateControl).Controls.Count == 0))
                .ToList())
            {
                host.DestroyComponent(badComponent);
            }
        }

        /// <summary>
        /// validate the component, to see if alrady exist in host, if does, component is disposed for getting only one instance avoiding problems on double obj instance in surface and attributes
        /// </summary>
        /// <param name="obj"></param>
        private void VerifyAggregatedComponent(FormHostAggregateObjectSerializable obj)
        {
            // Every component whose site name equals the saved aggregate component name is
            // disposed.
            foreach (IComponent component in this._designSurface.GetDesignerHost().Container.Components)
            {
                if (component.Site.Name.Equals(obj.AggregateComponentName))
                {
                    component.Dispose();
                }
            }
        }

        /// <summary>
        /// Initialises the host-specific form attributes
        /// </summary>
        private void InitializeFormHostDataAttributes(bool deserializeLayout)
        {
            // Without a form host nothing is created, and the attributes keep their previous
            // value, which may be null.
            if (this._formHost != null)
            {
                this._formHostDataAttributes = new FormHostData();
                this._formHostDataAttributes.PropertyChanged += new PropertyChangedEventHandler(FormAttributesPropertyChange);
                // The attributes are what FormHost_Paint reads, so they are created before that
                // handler is attached.
                this._formHost.Paint += new PaintEventHandler(this.FormHost_Paint);
                if (deserializeLayout)
                {
                    // true copies values from the form as designed. false starts from defaults
                    // sized to the form.
                    FormHostData.InitializeFromDesign(this._formHostDataAttributes, this._formHost);
                }
                else
                {
                    this._formHostDataAttributes.InitializeDefaults(this._formHost.Size);
                }
            }
        }

        /// <summary>
        /// Handles the Paint event of the FormHost control.
        /// It draws the delimited area of the form Host
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void FormHost_Paint(object sender, PaintEventArgs e)
        {
            using (e)
            {
                // Draws the container area as a dashed black rectangle from the form's top-left
                // corner, then the background image according to its display mode.
                int width = this._formHostDataAttributes.ContainerAreaWidth;
                int height = this._formHostDataAttributes.ContainerAreaHeight;
                Pen p = new Pen(Color.Black, 1);
                // Dash lengths 5, 2, 1 and 3 in pen widths give a long dash, a gap, a short dash
                // and a gap, repeated.
                float[] dashValues = { 5, 2, 1, 3 };
                p.DashPattern = dashValues;
                Rectangle rect = new Rectangle(0, 0, width, height);
                e.Graphics.DrawRectangle(p, rect);
                if (this._formHostDataAttributes.HostBackgroundImage != null)
                {
                    switch (this._formHostDataAttributes.HostBackgroundImageDisplay)
                    {
                        case ImageLayoutValues.Center:
                            int imageWitdh = this._formHostDataAttributes.HostBackgroundImage.Width;
                            int imageHeight = this._formHostDataAttributes.HostBackgroundImage.Height;
                            // Centering happens only when the image is smaller than the area in
                            // both directions. Example: area 400 by 300 and image 100 by 50 give
                            // the point (150,125). If either side is not smaller, the image is
                            // stretched into the area instead.
                            if (rect.Size.Width > imageWitdh && rect.Size.Height > imageHeight)
                            {
                                int centerX = rect.Size.Width - imageWitdh > 0 ? (rect.Size.Width - imageWitdh) / 2 : 0;
                                int centerY = rect.Size.Height - imageHeight > 0 ? (rect.Size.Height - imageHeight) / 2 : 0;
                                Point centerPoint = new Point(centerX, centerY);
                                e.Graphics.DrawImage(this._formHostDataAttributes.HostBackgroundImage, centerPoint);
                            }
                            else
                            {
                                e.Graphics.DrawImage(this._formHostDataAttributes.HostBackgroundImage, rect);
                            }
                            break;
                        case ImageLayoutValues.None://true layout is not visible in Uguent, but the setting must be reemplace to Stretch
                            e.Graphics.DrawImage(this._formHostDataAttributes.HostBackgroundImage, rect);
                            break;
                        case ImageLayoutValues.Stretch:
                            e.Graphics.DrawImage(this._formHostDataAttributes.HostBackgroundImage, rect);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the resize of the form
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void formHost_Resize(object sender, System.EventArgs e)
        {
            // Before the attributes exist, which happens early while creating or loading, a resize
            // only refreshes the grid.
            if (this._formHostDataAttributes != null)
            {
                Form form = (Form)sender;
                // The form's new size becomes SurfaceSize. The form is then resized through
                // ManageFormResize under the configured maximum.
                this._formHostDataAttributes.SurfaceSize = form.Size;
                ManageFormResize(this._formHostDataAttributes.SurfaceSize.Width, this._formHostDataAttributes.SurfaceSize.Height);
            }
            propertyGrid1.Refresh();
        }

        /// <summary>
        /// Handles the change of the attributes of the form (width, height, name)
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void FormAttributesPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Applies one changed attribute to the form host by property name. Unlisted names and
            // the empty cases only lead to the focus and repaint below.
            switch (e.PropertyName)
            {
                case "Name":
                    this._formHost.Name = this._formHostDataAttributes.HostName;
                    break;
                case "BackColor":
                    Color backColor = this._formHostDataAttributes.BackColor;
                    this._formHost.BackColor = LayoutHelper.GetTransparentColorWhenNotSupported(backColor);
                    break;
                case "BackgroundImage":
                    break;
                case "BackgroundImageLayout":
                    // The display value is cast straight to ImageLayout, so the two enumerations
                    // must share numeric values.
                    this._formHost.BackgroundImageLayout = (ImageLayout)this._formHostDataAttributes.HostBackgroundImageDisplay;
                    break;
                case "FontSettings":
                    this._formHost.Font = this._formHostDataAttributes.HostFontSettings;
                    break;
                case "FontColor":
                    this._formHost.ForeColor = this._formHostDataAttributes.HostFontColor;
                    break;
                case "Title":
                    this._formHost.Text = this._formHostDataAttributes.HostTitle;
                    break;
                case "SurfaceSize":
                    this.ManageFormResize(this._formHostDataAttributes.SurfaceSize.Width, this._formHostDataAttributes.SurfaceSize.Height);
                    break;
                case "ContainerAreaHeight":
                    break;
                case "ContainerAreaWidth":
                    break;
            }
            // Refresh repaints the form, which runs FormHost_Paint. This redraws the container
            // area and background for changes, such as ContainerAreaWidth, that set nothing on the
            // form itself.
            this._formHost.Focus();
            this._formHost.Refresh();
        }

        private void FormHost_Load(object sender, EventArgs e)
        {
            // When the form host loads, it is sized to the configured maximum designer size.
            ManageFormResize(
                Properties.Settings.Default.DesignerMaximumSizeWidth,
                Properties.Settings.Default.DesignerMaximumSizeHeight);
        }

        /// <summary>
        /// Handles the resize of a form
        /// </summary>
        /// <param name="newWidth"></param>
        /// <param name="newHeight"></param>
        private bool ManageFormResize(int newWidth, int newHeight)
        {
            // MaximumSize is read from settings again on every call, so a changed setting applies
            // at the next resize.
            this._formHost.MaximumSize = new Size(
                Properties.Settings.Default.DesignerMaximumSizeWidth,
                Properties.Settings.Default.DesignerMaximumSizeHeight);
            bool result;
            try
            {
                // MoveWindow keeps the form's current Left and Top, sets the new width and height
                // and repaints. Its result is returned.
                result = MoveWindow(this._formHost.Handle, this._formHost.Left, this._formHost.Top, newWidth, newHeight, true);
            }
            catch (TypeLoadException)
            {
                // Where there is no User32 (Mono off Windows) the form is sized as a control.
                this._formHost.Size = new Size(newWidth, newHeight);
                result = true;
            }
            return result;
        }
        #endregion HostForm

        /// <summary>
        /// Win32 MoveWindow from User32. SetLastError lets the error code of a failed call be read
        /// with Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("User32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool MoveWindow(IntPtr hWnd, int x, int y, int w, int h, bool Repaint);

        #region ImageText
        /// <summary>
        /// This methods set the attributes of Pattern PictureLabel
        /// </summary>
        /// <param name="imageTextControl"></param>
        private void InitializeImageTextAttributesFromDesign(ImageTextControl imageTextControl)
        {
            // The control copies its own design state into its attributes, then gets its geometry
            // handlers.
            imageTextControl.SetAttributesFromDesign(imageTextControl);
            this.InitializeImageTextControlEvents(imageTextControl);
        }

        /// <summary>
        /// This methods initializes the events related with this pattern PictureLable
        /// </summary>
        /// <param name="imageTextControl"></param>
        private void InitializeImageTextControlEvents(ImageTextControl imageTextControl)
        {
            imageTextControl.Resize += new System.EventHandler(this.ImageTextControl_Resize);
            imageTextControl.LocationChanged += new System.EventHandler(this.ImageTextControl_LocationChanged);
        }

        /// <summary>
        /// This is useful for managing the pattern PictureLabel created from file between this tabs CDM, End, Json
        /// </summary>
        /// <param name="imageTextControl"></param>
        /// <param name="description"></param>
        private void InitializeImageTextFromXMLSettings(ImageTextControl imageTextControl, string description)
        {
            // Reads the text box and picture settings saved for the aggregation named by
            // description, under the aggregations path.
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            TextBoxDataBaseSerializable textBoxParameterAttributes = new TextBoxDataBaseSerializable();

            System.Xml.XmlReader txtreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.TEXTBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer txtdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(TextBoxDataBaseSerializable));
            textBoxParameterAttributes = (TextBoxDataBaseSerializable)txtdeserializer.Deserialize(txtreader);

            PictureBoxDataSerializable pictureBoxDataBaseSerializable = new PictureBoxDataSerializable();

            System.Xml.XmlReader pctreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.PICTUREBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer pctdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(PictureBoxDataSerializable));
            pictureBoxDataBaseSerializable = (PictureBoxDataSerializable)pctdeserializer.Deserialize(pctreader);

            #region new location locations are based on (5,5) margin
            // Shifts both parts so that the top-left-most one lands at (5,5) and their offset to
            // each other is kept. Example: text at (40,30) and picture at (20,50) give a minimum
            // of (20,30) and a delta of (15,25). The text moves to (25,5) and the picture to
            // (5,25).
            int textBoxParameterControlLocationX = Math.Min(textBoxParameterAttributes.TexBoxLocation.X, pictureBoxDataBaseSerializable.PictureBoxLocation.X);
            int textBoxParameterControlLocationY = Math.Min(textBoxParameterAttributes.TexBoxLocation.Y, pictureBoxDataBaseSerializable.PictureBoxLocation.Y);
            int currentMarginX = 5;
            int currentMarginY = 5;

            var deltaX = textBoxParameterControlLocationX - currentMarginX;
            var deltaY = textBoxParameterControlLocationY - currentMarginY;
            int newTexBoxLocationX = textBoxParameterAttributes.TexBoxLocation.X - deltaX;
            int newTexBoxLocationY = textBoxParameterAttributes.TexBoxLocation.Y - deltaY;
            int newPictureXBoxLocationX = pictureBoxDataBaseSerializable.PictureBoxLocation.X - deltaX;
            int newPictureBoxLocationY = pictureBoxDataBaseSerializable.PictureBoxLocation.Y - deltaY;
            #endregion
            #region UpdateTextBoxControl
            // Applies the saved location, size, text, alignment, font and colors to the inner text
            // box.
            imageTextControl.tbxBottom.Location = new Point(newTexBoxLocationX, newTexBoxLocationY);
            imageTextControl.tbxBottom.Size = textBoxParameterAttributes.TexBoxSize;
            imageTextControl.tbxBottom.Text = textBoxParameterAttributes.TexBoxText;
            imageTextControl.tbxBottom.TextAlign = textBoxParameterAttributes.TextBoxContentAlign;
            imageTextControl.tbxBottom.Font = textBoxParameterAttributes.TextBoxFont;
            imageTextControl.tbxBottom.ForeColor = textBoxParameterAttributes.TextBoxColor;
            imageTextControl.tbxBottom.BackColor = textBoxParameterAttributes.TextBoxBackgroundColor;
            #endregion UpdateTextBoxControl
            #region UpdatePictureControl
            imageTextControl.pictureBox1.Location = new Point(newPictureXBoxLocationX, newPictureBoxLocationY);
            imageTextControl.pictureBox1.Image = pictureBoxDataBaseSerializable.Picture;
            imageTextControl.pictureBox1.SizeMode = pictureBoxDataBaseSerializable.PictureSizeMode;
            #endregion UpdatePictureControl
            // Clears the toolbox selection, so later selections fall back to design
            // initialization.
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void ImageTextControl_Resize(object sender, System.EventArgs e)
        {
            // Sets the attributes' container size to the control's size after every resize, then
            // redraws the grid so it shows the new value.
            ImageTextControl pictureLabelControl = (ImageTextControl)sender;
            pictureLabelControl.Attributes.ContainerSize = pictureLabelControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void ImageTextControl_LocationChanged(object sender, System.EventArgs e)
        {
            ImageTextControl pictureLabelControl = (ImageTextControl)sender;
            pictureLabelControl.Attributes.ContainerLocation = pictureLabelControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion


        #region ImageTextPattern
        /// <summary>
        /// This methods set the attributes of Pattern PictureLabel
        /// </summary>
        /// <param name="imageTextControl2"></param>
        private void InitializeImageTextPatternAttributesFromDesign(ImageTextPattern imageTextControl2)
        {
            // Same two steps as for image-text controls: attributes from design, then geometry
            // handlers.
            imageTextControl2.SetAttributesFromDesign(imageTextControl2);
            this.InitializeImageTextPatternEvents(imageTextControl2);
        }

        /// <summary>
        /// This methods initializes the events related with this pattern PictureLable
        /// </summary>
        /// <param name="imageTextPattern"></param>
        private void InitializeImageTextPatternEvents(ImageTextPattern imageTextPattern)
        {
            // Resize and LocationChanged keep ContainerSize and ContainerLocation in the
            // attributes in step with drags on the surface.
            imageTextPattern.Resize += new System.EventHandler(this.ImageTextPattern_Resize);
            imageTextPattern.LocationChanged += new System.EventHandler(this.ImageTextPattern_LocationChanged);
        }

        #region Events Handles
        private void ImageTextPattern_Resize(object sender, System.EventArgs e)
        {
            ImageTextPattern imageTextPattern = (ImageTextPattern)sender;
            imageTextPattern.Attributes.ContainerSize = imageTextPattern.Size;
            this.propertyGrid1.Refresh();
        }

        private void ImageTextPattern_LocationChanged(object sender, System.EventArgs e)
        {
            ImageTextPattern imageTextPattern = (ImageTextPattern)sender;
            imageTextPattern.Attributes.ContainerLocation = imageTextPattern.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion

        #region Commands
        /// <summary>
        /// This methods initializes the attributes of a Control Command that is due from design
        /// </summary>
        /// <param name="commandControl"></param>
        private void InitializeCommandControlAttributesFromDesign(CommandControl commandControl)
        {
            commandControl.SetAttributesFromDesign(commandControl);
            this.InitializeCommandEvents(commandControl);
        }

        private void InitializeCommandEvents(CommandControl commandControl)
        {
            commandControl.Resize += new EventHandler(this.Command_Resize);
            commandControl.LocationChanged += new EventHandler(this.Command_LocationChanged);
        }

        #region Events Handles
        private void Command_Resize(object sender, EventArgs e)
        {
            CommandControl pictureBoxControl = (CommandControl)sender;
            // Copies the command control's new size into its attributes and redraws the grid.
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void Command_LocationChanged(object sender, EventArgs e)
        {
            CommandControl pictureBoxControl = (CommandControl)sender;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion Commands

        #region DigitalResource
        /// <summary>
        /// This methods initializes the attributes of a Control digitalResource that is due from design
        /// </summary>
        /// <param name="digitalResource"></param>
        private void InitializeDigitalResourceAttributesFromDesign(DigitalResource digitalResource)
        {
            digitalResource.SetAttributesFromDesign(digitalResource);
            this.InitializeDigitalResourceEvents(digitalResource);
        }

        private void InitializeDigitalResourceEvents(DigitalResource digitalResource)
        {
            digitalResource.Resize += new EventHandler(this.DigitalResource_Resize);
            digitalResource.LocationChanged += new EventHandler(this.DigitalResource_LocationChanged);
        }

        #region Events Handles
        private void DigitalResource_Resize(object sender, EventArgs e)
        {
            DigitalResource pictureBoxControl = (DigitalResource)sender;
            // Copies the digital resource's current size into its attributes so the grid value
            // follows the control.
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void DigitalResource_LocationChanged(object sender, EventArgs e)
        {
            DigitalResource pictureBoxControl = (DigitalResource)sender;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion DigitalResource

        #region DeviceStatus
        /// <summary>
        /// This methods initializes the attributes of a Control deviceStatus that is due from design
        /// </summary>
        /// <param name="deviceStatus"></param>
        private void InitializeDeviceStatusAttributesFromDesign(DeviceStatus deviceStatus)
        {
            deviceStatus.SetAttributesFromDesign(deviceStatus);
            this.InitializeDeviceStatusEvents(deviceStatus);
        }

        private void InitializeDeviceStatusEvents(DeviceStatus deviceStatus)
        {
            // Device status controls get the same pair of geometry handlers as the other control
            // types.
            deviceStatus.Resize += new EventHandler(this.DeviceStatus_Resize);
            deviceStatus.LocationChanged += new EventHandler(this.DeviceStatus_LocationChanged);
        }

        #region Events Handles
        private void DeviceStatus_Resize(object sender, EventArgs e)
        {
            DeviceStatus pictureBoxControl = (DeviceStatus)sender;
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void DeviceStatus_LocationChanged(object sender, EventArgs e)
        {
            DeviceStatus pictureBoxControl = (DeviceStatus)sender;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion DeviceStatus

        #region AnalogResource
        /// <summary>
        /// This methods initializes the attributes of a Control analogResource that is due from design
        /// </summary>
        /// <param name="analogResource"></param>
        private void InitializeAnalogResourceAttributesFromDesign(AnalogResource analogResource)
        {
            analogResource.SetAttributesFromDesign(analogResource);
            this.InitializeAnalogResourceEvents(analogResource);
        }

        private void InitializeAnalogResourceEvents(AnalogResource analogResource)
        {
            // Analog resources get the same pair of geometry handlers as the other control types.
            analogResource.Resize += new EventHandler(this.AnalogResource_Resize);
            analogResource.LocationChanged += new EventHandler(this.AnalogResource_LocationChanged);
        }

        #region Events Handles
        private void AnalogResource_Resize(object sender, EventArgs e)
        {
            AnalogResource pictureBoxControl = (AnalogResource)sender;
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void AnalogResource_LocationChanged(object sender, EventArgs e)
        {
            AnalogResource pictureBoxControl = (AnalogResource)sender;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion AnalogResource

        #region AggregateControl
        /// <summary>
        /// This methods initializes the attributes of a Control aggregateControl that is due from design
        /// </summary>
        /// <param name="aggregateControl"></param>
        private void InitializeAggregateAttributesFromDesign(AggregateControl aggregateControl)
        {
            // Aggregates follow the same pattern. Their container size is also written to the
            // aggregate list when the layout is saved.
            aggregateControl.SetAttributesFromDesign(aggregateControl);
            this.InitializeAggregateControlEvents(aggregateControl);
        }

        private void InitializeAggregateControlEvents(AggregateControl aggregateControl)
        {
            aggregateControl.Resize += new EventHandler(this.AggregateControl_Resize);
            aggregateControl.LocationChanged += new EventHandler(this.AggregateControl_LocationChanged);
        }

        private void InitializeAggregateFromXMLSettings(AggregateControl aggregateControl, string description)
        {
            // Building the aggregation is left to the current surface's verbs manager. The
            // description names the saved aggregation to build from.
            this._globalVerbsManager.BuildAggregation(aggregateControl, description);
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void AggregateControl_Resize(object sender, EventArgs e)
        {
            AggregateControl aggregateControl = (AggregateControl)sender;
            // ContainerSize is what SerializeLayout writes as the aggregate's size, so this
            // handler keeps the saved size current.
            aggregateControl.Attributes.ContainerSize = aggregateControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void AggregateControl_LocationChanged(object sender, EventArgs e)
        {
            AggregateControl aggregateControl = (AggregateControl)sender;
            // SerializeLayout reads the aggregate's location from the control itself, not from
            // this attribute, so this copy is what the grid shows.
            aggregateControl.Attributes.ContainerLocation = aggregateControl.Location;
            this.propertyGrid1.Refresh();
        }

        #endregion Events Handles

        #endregion AggregateControl


        #region PictureLabelAggregateControl
        /// <summary>
        /// This methods initializes the attributes of a Control pictureLabelAggregateControl that is due from design
        /// </summary>
        /// <param name="pictureLabelAggregateControl"></param>
        private void InitializePictureLabelAttributesFromDesign(PictureLabelAggregateControl pictureLabelAggregateControl)
        {
            pictureLabelAggregateControl.SetAttributesFromDesign( pictureLabelAggregateControl);
            this.InitializePictureLabelControlEvents(pictureLabelAggregateControl);
        }

        private void InitializePictureLabelControlEvents(PictureLabelAggregateControl pictureLabelAggregateControl)
        {
            pictureLabelAggregateControl.Resize += new EventHandler(this.PictureLabelAggregateControl_Resize);
            pictureLabelAggregateControl.LocationChanged += new EventHandler(this.PictureLabelAggregateControl_LocationChanged);
        }
        /// <summary>
        /// This is useful for managing the pattern PictureLabel created from file between this tabs CDM, End, Json
        /// </summary>
        /// <param name="pictureLabelAggregateControl"></param>
        /// <param name="description"></param>
        private void InitializePictureLabelFromXMLSettings(PictureLabelAggregateControl pictureLabelAggregateControl, string description)
        {
            // Loads the text and picture settings from the aggregation folder named by description
            // through ControlSerializable, instead of an XmlSerializer used directly.
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            TextBoxDataBaseSerializable textBoxDataBaseSerializable = ControlSerializable<TextBoxDataBaseSerializable>.DeserializeAndInitialize(Path.Combine(folderDestinationPath, LayoutHelper.TEXTBOX_CONTROL_XML));
            PictureBoxDataSerializable pictureBoxDataBaseSerializable = ControlSerializable<PictureBoxDataSerializable>.DeserializeAndInitialize(Path.Combine(folderDestinationPath, LayoutHelper.PICTUREBOX_CONTROL_XML));

            #region new location locations are based on (5,5) margin
            // Same (5,5) shift as for image-text controls, applied to the label and the picture
            // panel.
            int textBoxParameterControlLocationX = Math.Min(textBoxDataBaseSerializable.TexBoxLocation.X, pictureBoxDataBaseSerializable.PictureBoxLocation.X);
            int textBoxParameterControlLocationY = Math.Min(textBoxDataBaseSerializable.TexBoxLocation.Y, pictureBoxDataBaseSerializable.PictureBoxLocation.Y);
            int currentMarginX = 5;
            int currentMarginY = 5;

            var deltaX = textBoxParameterControlLocationX - currentMarginX;
            var deltaY = textBoxParameterControlLocationY - currentMarginY;
            int newTexBoxLocationX = textBoxDataBaseSerializable.TexBoxLocation.X - deltaX;
            int newTexBoxLocationY = textBoxDataBaseSerializable.TexBoxLocation.Y - deltaY;
            int newPictureXBoxLocationX = pictureBoxDataBaseSerializable.PictureBoxLocation.X - deltaX;
            int newPictureBoxLocationY = pictureBoxDataBaseSerializable.PictureBoxLocation.Y - deltaY;
            #endregion
            #region UpdateTextBoxControl
            pictureLabelAggregateControl.Label.Location = new Point(newTexBoxLocationX, newTexBoxLocationY);
            pictureLabelAggregateControl.Label.Text = textBoxDataBaseSerializable.TexBoxText;
            pictureLabelAggregateControl.Label.TextAlign = textBoxDataBaseSerializable.TextBoxContentAlign;
            pictureLabelAggregateControl.Label.Font = textBoxDataBaseSerializable.TextBoxFont;
            pictureLabelAggregateControl.Label.ForeColor = textBoxDataBaseSerializable.TextBoxColor;
            // The text background color is stored only in the attributes. The label's own
            // BackColor is not set here.
            pictureLabelAggregateControl.Attributes.TextBackgroundColor = textBoxDataBaseSerializable.TextBoxBackgroundColor;
            pictureLabelAggregateControl.Label.Size = new Size(textBoxDataBaseSerializable.TexBoxSize.Width, textBoxDataBaseSerializable.TexBoxSize.Height);

            // The attribute values mirror the label settings, so the grid shows the same values as
            // the visible label.
            pictureLabelAggregateControl.Attributes.Text = textBoxDataBaseSerializable.TexBoxText;
            pictureLabelAggregateControl.Attributes.TextContentAlign = textBoxDataBaseSerializable.TextBoxContentAlign;
            pictureLabelAggregateControl.Attributes.TextDevice = textBoxDataBaseSerializable.TextBoxDevice;
            pictureLabelAggregateControl.Attributes.TextResource = textBoxDataBaseSerializable.TextBoxResource;
            pictureLabelAggregateControl.Attributes.TextParameter = textBoxDataBaseSerializable.ParameterLabel;
            pictureLabelAggregateControl.Attributes.TextContent = textBoxDataBaseSerializable.TextBoxContent;
            pictureLabelAggregateControl.Attributes.TextAreaSize = textBoxDataBaseSerializable.TexBoxSize;
            pictureLabelAggregateControl.Attributes.TextTooltip = textBoxDataBaseSerializable.TextTooltip;
            pictureLabelAggregateControl.Attributes.TextParameter = textBoxDataBaseSerializable.ParameterLabel;
            #endregion UpdateTextBoxControl
            #region UpdatePictureControl
            // Panel location and size, picture size and size mode come from the saved picture
            // settings. The attributes receive the image, sizes, name, link and border settings.
            pictureLabelAggregateControl.PicturePanel.Location = new Point(newPictureXBoxLocationX, newPictureBoxLocationY);
            pictureLabelAggregateControl.Attributes.Picture = pictureBoxDataBaseSerializable.Picture;
            pictureLabelAggregateControl.PicturePanel.Size = pictureBoxDataBaseSerializable.PanelSize;
            pictureLabelAggregateControl.Picture.Size = new Size(pictureBoxDataBaseSerializable.PictureSize.Width, pictureBoxDataBaseSerializable.PictureSize.Height);
            pictureLabelAggregateControl.Attributes.PictureSize = pictureBoxDataBaseSerializable.PictureSize;
            pictureLabelAggregateControl.Attributes.PictureName = pictureBoxDataBaseSerializable.PictureName;
            pictureLabelAggregateControl.Attributes.LinkRef = pictureBoxDataBaseSerializable.LinkRef;
            pictureLabelAggregateControl.Attributes.PictureBorderSize = pictureBoxDataBaseSerializable.PictureBorderSize;
            pictureLabelAggregateControl.Attributes.PictureBorderColor = pictureBoxDataBaseSerializable.PictureBorderColor;
            pictureLabelAggregateControl.Picture.SizeMode = pictureBoxDataBaseSerializable.PictureSizeMode;
            pictureLabelAggregateControl.Attributes.Picture = pictureBoxDataBaseSerializable.Picture;
            #endregion UpdatePictureControl
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void PictureLabelAggregateControl_Resize(object sender, EventArgs e)
        {
            PictureLabelAggregateControl pictureLabelAggregateControl = (PictureLabelAggregateControl)sender;
            pictureLabelAggregateControl.Attributes.ContainerSize = pictureLabelAggregateControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void PictureLabelAggregateControl_LocationChanged(object sender, EventArgs e)
        {
            PictureLabelAggregateControl pictureLabelAggregateControl = (PictureLabelAggregateControl)sender;
            pictureLabelAggregateControl.Attributes.ContainerLocation = pictureLabelAggregateControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles

        #endregion PictureLabelAggregateControl

        #region PictureBoxControl
        /// <summary>
        /// This methods initializes the attributes of a Control pictureBoxControl that is due from design
        /// </summary>
        /// <param name="pictureBoxControl"></param>
        private void InitializePictureBoxAttributesFromDesign(PictureBoxControl pictureBoxControl)
        {
            pictureBoxControl.SetAttributesFromDesign(pictureBoxControl);
            this.InitializePictureBoxControlEvents(pictureBoxControl);
        }

        private void InitializePictureBoxControlEvents(PictureBoxControl pictureBoxControl)
        {
            pictureBoxControl.Resize += new EventHandler(this.PictureBoxControl_Resize);
            pictureBoxControl.LocationChanged += new EventHandler(this.PictureBoxControl_LocationChanged);
        }

        /// <summary>
        /// This is useful for managing the Control pictureBoxControl created from file between this tabs CDM, End, Json, XML
        /// </summary>
        /// <param name="pictureBoxControl"></param>
        /// <param name="description"></param>
        private void InitializePictureBoxFormXMLSettings(PictureBoxControl pictureBoxControl, string description)
        {
            // Reads only the picture settings, so the single part always ends up at (5,5).
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);

            PictureBoxDataSerializable pictureBoxDataBaseSerializable = new PictureBoxDataSerializable();

            System.Xml.XmlReader pctreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.PICTUREBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer pctdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(PictureBoxDataSerializable));
            pictureBoxDataBaseSerializable = (PictureBoxDataSerializable)pctdeserializer.Deserialize(pctreader);

            #region new location locations are based on (5,5) margin
            int currentMarginX = 5;
            int currentMarginY = 5;

            // Because delta is the location minus 5, subtracting it gives 5 whatever the saved
            // location was. For example (40,70) gives a delta of (35,65) and a new location of
            // (5,5).
            var deltaX = pictureBoxDataBaseSerializable.PictureBoxLocation.X - currentMarginX;
            var deltaY = pictureBoxDataBaseSerializable.PictureBoxLocation.Y - currentMarginY;
            int newPictureXBoxLocationX = pictureBoxDataBaseSerializable.PictureBoxLocation.X - deltaX;
            int newPictureBoxLocationY = pictureBoxDataBaseSerializable.PictureBoxLocation.Y - deltaY;
            #endregion

            #region UpdatePictureControl
            pictureBoxControl.PictureBoxElem.Location = new Point(newPictureXBoxLocationX, newPictureBoxLocationY);
            pictureBoxControl.PictureBoxElem.Image = pictureBoxDataBaseSerializable.Picture;
            pictureBoxControl.PictureBoxElem.SizeMode = pictureBoxDataBaseSerializable.PictureSizeMode;
            #endregion UpdatePictureControl
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void PictureBoxControl_Resize(object sender, EventArgs e)
        {
            PictureBoxControl pictureBoxControl = (PictureBoxControl)sender;
            // Keeps the picture box control's attributes in step with its size and redraws the
            // grid.
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void PictureBoxControl_LocationChanged(object sender, EventArgs e)
        {
            PictureBoxControl pictureBoxControl = (PictureBoxControl)sender;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles
        #endregion PictureBoxControl

        #region TextBoxControl
        /// <summary>
        /// This methods initializes the attributes of a Control textBoxControl that is due from design
        /// </summary>
        /// <param name="textBoxControl"></param>
        private void InitializeTextBoxControlFromDesign(TextBoxControl textBoxControl)
        {
            textBoxControl.SetAttributesFromDesign(textBoxControl);
            this.InitializeTextBoxControlEvents(textBoxControl);
        }

        private void InitializeTextBoxControlEvents(TextBoxControl textBoxControl)
        {
            textBoxControl.Resize += new EventHandler(this.TextBoxControl_Resize);
            textBoxControl.LocationChanged += new EventHandler(this.TextBoxControl_LocationChanged);
        }

        /// <summary>
        /// This is useful for managing the pattern TxtBoxControl created from file between this tabs CDM, End, Json, XML
        /// </summary>
        /// <param name="textBoxControl"></param>
        /// <param name="description"></param>
        private void InitializeTextBoxFormXMLSettings(TextBoxControl textBoxControl, string description)
        {
            // Reads the saved text box settings for the aggregation named by description and
            // applies them to the inner text box, which the same shift moves to (5,5).
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            TextBoxDataBaseSerializable textBoxDataBaseSerializable = new TextBoxDataBaseSerializable();

            System.Xml.XmlReader txtreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.TEXTBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer txtdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(TextBoxDataBaseSerializable));
            textBoxDataBaseSerializable = (TextBoxDataBaseSerializable)txtdeserializer.Deserialize(txtreader);

            #region new location locations are based on (5,5) margin
            int currentMarginX = 5;
            int currentMarginY = 5;

            var deltaX = textBoxDataBaseSerializable.TexBoxLocation.X - currentMarginX;
            var deltaY = textBoxDataBaseSerializable.TexBoxLocation.Y - currentMarginY;
            int newTexBoxLocationX = textBoxDataBaseSerializable.TexBoxLocation.X - deltaX;
            int newTexBoxLocationY = textBoxDataBaseSerializable.TexBoxLocation.Y - deltaY;
            #endregion
            #region UpdateTextBoxControl
            textBoxControl.TextBoxElem.Location = new Point(newTexBoxLocationX, newTexBoxLocationY);
            textBoxControl.TextBoxElem.Size = textBoxDataBaseSerializable.TexBoxSize;
            textBoxControl.TextBoxElem.Text = textBoxDataBaseSerializable.TexBoxText;
            textBoxControl.TextBoxElem.TextAlign = textBoxDataBaseSerializable.TextBoxContentAlign;
            textBoxControl.TextBoxElem.Font = textBoxDataBaseSerializable.TextBoxFont;
            textBoxControl.TextBoxElem.ForeColor = textBoxDataBaseSerializable.TextBoxColor;
            textBoxControl.TextBoxElem.BackColor = textBoxDataBaseSerializable.TextBoxBackgroundColor;
            // The link reference goes into the attributes, not into the inner text box.
            textBoxControl.Attributes.LinkRef = textBoxDataBaseSerializable.LinkRef;
            #endregion UpdateTextBoxControl
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void TextBoxControl_Resize(object sender, EventArgs e)
        {
            TextBoxControl textBoxControl = (TextBoxControl)sender;
            textBoxControl.Attributes.ContainerSize = textBoxControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void TextBoxControl_LocationChanged(object sender, EventArgs e)
        {
            TextBoxControl textBoxControl = (TextBoxControl)sender;
            textBoxControl.Attributes.ContainerLocation = textBoxControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles

        #endregion TextBoxControl

        #region TextBoxCommandControl
        /// <summary>
        /// This methods initializes the attributes of a Control textBoxCommandControl that is due from design
        /// </summary>
        /// <param name="textBoxCommandControl"></param>
        private void InitializeTextBoxCommandControlFromDesign(TextBoxCommandControl textBoxCommandControl)
        {
            textBoxCommandControl.SetAttributesFromDesign(textBoxCommandControl);
            this.InitializeTextBoxCommandControlEvents(textBoxCommandControl);
        }

        private void InitializeTextBoxCommandControlEvents(TextBoxCommandControl textBoxCommandControl)
        {
            textBoxCommandControl.Resize += new EventHandler(this.TextBoxCommandControl_Resize);
            textBoxCommandControl.LocationChanged += new EventHandler(this.TextBoxCommandControl_LocationChanged);
        }

        /// <summary>
        /// This is useful for managing the pattern TxtBoxControl created from file between this tabs CDM, End, Json, XML
        /// </summary>
        /// <param name="textBoxCommandControl"></param>
        /// <param name="description"></param>
        private void InitializeTextBoxFormXMLSettings(TextBoxCommandControl textBoxCommandControl, string description)
        {
            // Overload for command text boxes. It follows the same steps as the plain text box
            // version, applied to this control's inner text box.
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            TextBoxDataBaseSerializable textBoxDataBaseSerializable = new TextBoxDataBaseSerializable();

            System.Xml.XmlReader txtreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.TEXTBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer txtdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(TextBoxDataBaseSerializable));
            textBoxDataBaseSerializable = (TextBoxDataBaseSerializable)txtdeserializer.Deserialize(txtreader);

            #region new location locations are based on (5,5) margin
            int currentMarginX = 5;
            int currentMarginY = 5;

            var deltaX = textBoxDataBaseSerializable.TexBoxLocation.X - currentMarginX;
            var deltaY = textBoxDataBaseSerializable.TexBoxLocation.Y - currentMarginY;
            int newTexBoxLocationX = textBoxDataBaseSerializable.TexBoxLocation.X - deltaX;
            int newTexBoxLocationY = textBoxDataBaseSerializable.TexBoxLocation.Y - deltaY;
            #endregion
            #region UpdateTextBoxControl
            textBoxCommandControl.TextBoxElem.Location = new Point(newTexBoxLocationX, newTexBoxLocationY);
            textBoxCommandControl.TextBoxElem.Size = textBoxDataBaseSerializable.TexBoxSize;
            textBoxCommandControl.TextBoxElem.Text = textBoxDataBaseSerializable.TexBoxText;
            textBoxCommandControl.TextBoxElem.TextAlign = textBoxDataBaseSerializable.TextBoxContentAlign;
            textBoxCommandControl.TextBoxElem.Font = textBoxDataBaseSerializable.TextBoxFont;
            textBoxCommandControl.TextBoxElem.ForeColor = textBoxDataBaseSerializable.TextBoxColor;
            textBoxCommandControl.TextBoxElem.BackColor = textBoxDataBaseSerializable.TextBoxBackgroundColor;
            textBoxCommandControl.Attributes.LinkRef = textBoxDataBaseSerializable.LinkRef;
            #endregion UpdateTextBoxControl
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void TextBoxCommandControl_Resize(object sender, EventArgs e)
        {
            TextBoxCommandControl textBoxCommandControl = (TextBoxCommandControl)sender;
            // Command text boxes keep their attributes' container size in step, like the other
            // controls.
            textBoxCommandControl.Attributes.ContainerSize = textBoxCommandControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void TextBoxCommandControl_LocationChanged(object sender, EventArgs e)
        {
            TextBoxCommandControl textBoxCommandControl = (TextBoxCommandControl)sender;
            textBoxCommandControl.Attributes.ContainerLocation = textBoxCommandControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles

        #endregion TextBoxControl

        #region TextBoxParameter
        /// <summary>
        /// This methods initializes the attributes of a Control textBoxParameterControl that is due from design
        /// </summary>
        /// <param name="textBoxParameterControl"></param>
        private void InitializeTextBoxParameterControlFromDesign(TextBoxParameterControl textBoxParameterControl)
        {
            textBoxParameterControl.SetAttributesFromDesign(textBoxParameterControl);
            this.InitializeTextBoxParameterControlEvents(textBoxParameterControl);
        }

        private void InitializeTextBoxParameterControlEvents(TextBoxParameterControl textBoxParameterControl)
        {
            textBoxParameterControl.Resize += new EventHandler(this.TextBoxParameterControl_Resize);
            textBoxParameterControl.LocationChanged += new EventHandler(this.TextBoxParameterControl_LocationChanged);
        }

        /// <summary>
        /// This is useful for managing the pattern TxtBoxControl created from file between this tabs CDM, End, Json, XML
        /// </summary>
        /// <param name="textBoxParameterControl"></param>
        /// <param name="description"></param>
        private void InitializeTextBoxFormXMLSettings(TextBoxParameterControl textBoxParameterControl, string description)
        {
            // Overload for parameter text boxes, with the same read, (5,5) shift and apply steps.
            string folderDestinationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            TextBoxDataBaseSerializable textBoxDataBaseSerializable = new TextBoxDataBaseSerializable();

            System.Xml.XmlReader txtreader = System.Xml.XmlReader.Create(Path.Combine(folderDestinationPath, LayoutHelper.TEXTBOX_CONTROL_XML));
            System.Xml.Serialization.XmlSerializer txtdeserializer = new System.Xml.Serialization.XmlSerializer(typeof(TextBoxDataBaseSerializable));
            textBoxDataBaseSerializable = (TextBoxDataBaseSerializable)txtdeserializer.Deserialize(txtreader);

            #region new location locations are based on (5,5) margin
            int currentMarginX = 5;
            int currentMarginY = 5;

            var deltaX = textBoxDataBaseSerializable.TexBoxLocation.X - currentMarginX;
            var deltaY = textBoxDataBaseSerializable.TexBoxLocation.Y - currentMarginY;
            int newTexBoxLocationX = textBoxDataBaseSerializable.TexBoxLocation.X - deltaX;
            int newTexBoxLocationY = textBoxDataBaseSerializable.TexBoxLocation.Y - deltaY;
            #endregion
            #region UpdateTextBoxControl
            textBoxParameterControl.TextBoxElem.Location = new Point(newTexBoxLocationX, newTexBoxLocationY);
            textBoxParameterControl.TextBoxElem.Size = textBoxDataBaseSerializable.TexBoxSize;
            textBoxParameterControl.TextBoxElem.Text = textBoxDataBaseSerializable.TexBoxText;
            textBoxParameterControl.TextBoxElem.TextAlign = textBoxDataBaseSerializable.TextBoxContentAlign;
            textBoxParameterControl.TextBoxElem.Font = textBoxDataBaseSerializable.TextBoxFont;
            textBoxParameterControl.TextBoxElem.ForeColor = textBoxDataBaseSerializable.TextBoxColor;
            textBoxParameterControl.TextBoxElem.BackColor = textBoxDataBaseSerializable.TextBoxBackgroundColor;
            textBoxParameterControl.Attributes.LinkRef = textBoxDataBaseSerializable.LinkRef;
            #endregion UpdateTextBoxControl
            this._toolboxItemSelected = null;
        }

        #region Events Handles
        private void TextBoxParameterControl_Resize(object sender, EventArgs e)
        {
            TextBoxParameterControl textBoxParameterControl = (TextBoxParameterControl)sender;
            textBoxParameterControl.Attributes.ContainerSize = textBoxParameterControl.Size;
            this.propertyGrid1.Refresh();
        }

        private void TextBoxParameterControl_LocationChanged(object sender, EventArgs e)
        {
            TextBoxParameterControl textBoxParameterControl = (TextBoxParameterControl)sender;
            // Location changes are copied into the attributes and the grid is redrawn, as for
            // every control type here.
            textBoxParameterControl.Attributes.ContainerLocation = textBoxParameterControl.Location;
            this.propertyGrid1.Refresh();
        }
        #endregion Events Handles

        #endregion TextBoxParameterControl

        #region Import/Export
        /// <summary>
        /// Handles the Click event of the exportMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void exportMenuItem_Click(object sender, System.EventArgs e)
        {
            // Both Export menu entries run the complete export.
            this.expCompleteMi_Click(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the expCompleteMi control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void expCompleteMi_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The exporter is handed the form host's current controls before every
                // ExportComplete call.
                _importExportManager.FormHostControls = this._formHost.Controls;
                _importExportManager.ExportComplete(_formHostDataAttributes);
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the importCompMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void importCompMenuItem_Click(object sender, System.EventArgs e)
        {
            // The layout file is read first. Any exception while choosing or reading it shows a
            // fixed message and keeps the current layout.
            Dalvato.Go.BusinessObjects.Xml.Layout layout = null;
            try
            {
                string file = LayoutHelper.OpenXmlFileNameFromFileDialog(null);
                layout = Dalvato.Go.BusinessObjects.Xml.Layout.LoadFromFile(file);
            }
            catch (Exception)
            {
                UIService.ShowError("#XML was not compatible to create Designer. Please choose another file");
                return;
            }

            try
            {
                // Only after the file has been read is the current layout replaced by a new empty
                // surface, which the imported content then fills.
                this.CreateNewFormSurface();
                Dalvato.Go.BusinessObjects.Xml.Title title = layout.Title;
                // The imported title's text becomes the host name, and its position becomes the
                // title position.
                this._formHostDataAttributes.HostName = title.Text;
                this._formHostDataAttributes.HostTitlePosition = title.Position;
                System.Drawing.Font font = this._formHostDataAttributes.HostFontSettings;
                System.Drawing.Color color = this._formHostDataAttributes.HostFontColor;
                // Font and color start from the new layout's defaults and are passed by ref, so
                // the conversion can change either one from the imported title font.
                this._importExportManager.ConvertFontFromViewerToDesigner(ref font, ref color, title.Font);
                this._formHostDataAttributes.HostFontSettings = font;
                this._formHostDataAttributes.HostFontColor = color;

                foreach (Dalvato.Go.BusinessObjects.Xml.Widget widget in layout.Widgets)
                {
                    Object specificItem = widget.Specific.Item;
                    // Only Label and Image widgets are converted, matched by exact type, and other
                    // widget kinds are skipped. Converted controls have NeedDesignInitialization
                    // cleared, so selecting them keeps the imported attributes.
                    if (object.Equals(specificItem.GetType(), typeof(Dalvato.Go.BusinessObjects.Xml.Label)))
                    {
                        this._importExportManager.ConvertWidget2TextBoxControl(widget).Attributes.NeedDesignInitialization = false;
                    }
                    if (object.Equals(specificItem.GetType(),typeof(Dalvato.Go.BusinessObjects.Xml.Image)))
                    {
                        this._importExportManager.ConvertWidget2ImageTextPattern(widget).Attributes.NeedDesignInitialization = false;
                    }
                }
                // Imported controls then get their geometry handlers, as loaded ones do.
                this.IntializeControlsEvents();
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
            }
        }

        private void expPartialMi_Click(object sender, EventArgs e)
        {
        }

        #endregion Import/Export

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem layoutMenuItem;
        private System.Windows.Forms.MenuItem newLayoutMenuItem2;
        private System.Windows.Forms.MenuItem newFormLayoutMenuItem;
        private System.Windows.Forms.MenuItem userControlMenuItem;
        private System.Windows.Forms.MenuItem componentMenuItem;
        private System.Windows.Forms.MenuItem typeMenuItem;
        private System.Windows.Forms.MenuItem noLoaderMenuItem;
        private System.Windows.Forms.MenuItem basicDesignerLoaderMenuItem;
        private System.Windows.Forms.MenuItem codeDomDesignerLoaderMenuItem;
        private System.Windows.Forms.MenuItem openMenuItem;
        private System.Windows.Forms.MenuItem saveMenuItem;
        private System.Windows.Forms.MenuItem saveAsMenuItem;
        private System.Windows.Forms.MenuItem previewMenuItem;
        private System.Windows.Forms.MenuItem exitMenuItem;
        private System.Windows.Forms.MenuItem cmdMenuItem;
        private System.Windows.Forms.MenuItem cutMiCommand;
        private System.Windows.Forms.MenuItem copyMiCommand;
        private System.Windows.Forms.MenuItem pasteMiCommand;
        private System.Windows.Forms.MenuItem delMiCommand;
        private System.Windows.Forms.MenuItem selectAllMiCommand;
        private System.Windows.Forms.MenuItem alignoLoaderMenuItem;
        private System.Windows.Forms.MenuItem leMenuItem;
        private System.Windows.Forms.MenuItem ceMenuItem;
        private System.Windows.Forms.MenuItem rightsMenuItem;
        private System.Windows.Forms.MenuItem tMenuItem;
        private System.Windows.Forms.MenuItem miMenuItem;
        private System.Windows.Forms.MenuItem bMenuItem;
        private System.Windows.Forms.MenuItem viewMenuItem;
        private System.Windows.Forms.MenuItem copenMenuItem;
        private System.Windows.Forms.MenuItem xmlMenuItem;
        private System.Windows.Forms.MenuItem cMenuItem1;
        private System.Windows.Forms.MenuItem toolsMenuItem;
        private System.Windows.Forms.MenuItem optionsMenuItem;
        private System.Windows.Forms.MenuItem hMenuItem;
        private System.Windows.Forms.MenuItem abMenuItem;
        private LayoutToolboxService lstToolbox;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.Panel pnlResources;
        private System.Windows.Forms.TreeView tvNetwork;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private MessageWindow messageWindow1;
        private System.Windows.Forms.Panel pnlViewHost;
        private System.Windows.Forms.MenuItem aggregateMiCommand;
        private System.Windows.Forms.MenuItem duplicateMiCommand;
        private System.Windows.Forms.MenuItem importMenuItem;
        private System.Windows.Forms.MenuItem importCompMenuItem;
        private System.Windows.Forms.MenuItem importPartMenuItem;
        private System.Windows.Forms.MenuItem exportMenuItem2;
        private System.Windows.Forms.MenuItem expCompleteMi;
        private System.Windows.Forms.MenuItem expPartialMi;
        private System.Windows.Forms.MenuItem menuItemNetwork;
        private System.Windows.Forms.MenuItem miNetworkLoad;
        private System.Windows.Forms.MenuItem miNetworkClean;
        private System.Windows.Forms.MenuItem cleanMenuItem;
        private System.Windows.Forms.MenuItem add2ToolboxMiCommand;
        private System.Windows.Forms.MenuItem disaggregateMiCommand;
        private System.Windows.Forms.ImageList imgListNetwork;
        private System.Windows.Forms.ImageList imgListToolbox;
        private System.Windows.Forms.MenuItem miOpenHistoric1;
        private System.Windows.Forms.MenuItem miOpenHistoric2;
        private System.Windows.Forms.MenuItem miOpenHistoric3;
        private System.Windows.Forms.MenuItem miOpenHistoric4;
        private System.Windows.Forms.MenuItem miOpenHistoric5;
        private System.Windows.Forms.MenuItem openLoadNew;
        private System.Windows.Forms.MenuItem newLayoutMenuItem;
        private System.Windows.Forms.MenuItem exportMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container only when called from Dispose, then
            // always disposes the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout with the resource tree on the left, the view panel over the
        /// message window in the middle, and the toolbox over the property grid on the right, plus
        /// the main menu, in which many items are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSurfaceHost));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlResources = new System.Windows.Forms.Panel();
            this.tvNetwork = new System.Windows.Forms.TreeView();
            this.imgListNetwork = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.pnlViewHost = new System.Windows.Forms.Panel();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.layoutMenuItem = new System.Windows.Forms.MenuItem();
            this.newLayoutMenuItem2 = new System.Windows.Forms.MenuItem();
            this.newFormLayoutMenuItem = new System.Windows.Forms.MenuItem();
            this.userControlMenuItem = new System.Windows.Forms.MenuItem();
            this.componentMenuItem = new System.Windows.Forms.MenuItem();
            this.newLayoutMenuItem = new System.Windows.Forms.MenuItem();
            this.typeMenuItem = new System.Windows.Forms.MenuItem();
            this.noLoaderMenuItem = new System.Windows.Forms.MenuItem();
            this.basicDesignerLoaderMenuItem = new System.Windows.Forms.MenuItem();
            this.codeDomDesignerLoaderMenuItem = new System.Windows.Forms.MenuItem();
            this.cleanMenuItem = new System.Windows.Forms.MenuItem();
            this.openMenuItem = new System.Windows.Forms.MenuItem();
            this.openLoadNew = new System.Windows.Forms.MenuItem();
            this.miOpenHistoric1 = new System.Windows.Forms.MenuItem();
            this.miOpenHistoric2 = new System.Windows.Forms.MenuItem();
            this.miOpenHistoric3 = new System.Windows.Forms.MenuItem();
            this.miOpenHistoric4 = new System.Windows.Forms.MenuItem();
            this.miOpenHistoric5 = new System.Windows.Forms.MenuItem();
            this.saveMenuItem = new System.Windows.Forms.MenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.MenuItem();
            this.importMenuItem = new System.Windows.Forms.MenuItem();
            this.importCompMenuItem = new System.Windows.Forms.MenuItem();
            this.importPartMenuItem = new System.Windows.Forms.MenuItem();
            this.exportMenuItem2 = new System.Windows.Forms.MenuItem();
            this.expCompleteMi = new System.Windows.Forms.MenuItem();
            this.expPartialMi = new System.Windows.Forms.MenuItem();
            this.exportMenuItem = new System.Windows.Forms.MenuItem();
            this.previewMenuItem = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItemNetwork = new System.Windows.Forms.MenuItem();
            this.miNetworkLoad = new System.Windows.Forms.MenuItem();
            this.miNetworkClean = new System.Windows.Forms.MenuItem();
            this.cmdMenuItem = new System.Windows.Forms.MenuItem();
            this.cutMiCommand = new System.Windows.Forms.MenuItem();
            this.copyMiCommand = new System.Windows.Forms.MenuItem();
            this.pasteMiCommand = new System.Windows.Forms.MenuItem();
            this.delMiCommand = new System.Windows.Forms.MenuItem();
            this.selectAllMiCommand = new System.Windows.Forms.MenuItem();
            this.alignoLoaderMenuItem = new System.Windows.Forms.MenuItem();
            this.leMenuItem = new System.Windows.Forms.MenuItem();
            this.ceMenuItem = new System.Windows.Forms.MenuItem();
            this.rightsMenuItem = new System.Windows.Forms.MenuItem();
            this.tMenuItem = new System.Windows.Forms.MenuItem();
            this.miMenuItem = new System.Windows.Forms.MenuItem();
            this.bMenuItem = new System.Windows.Forms.MenuItem();
            this.aggregateMiCommand = new System.Windows.Forms.MenuItem();
            this.disaggregateMiCommand = new System.Windows.Forms.MenuItem();
            this.add2ToolboxMiCommand = new System.Windows.Forms.MenuItem();
            this.duplicateMiCommand = new System.Windows.Forms.MenuItem();
            this.viewMenuItem = new System.Windows.Forms.MenuItem();
            this.copenMenuItem = new System.Windows.Forms.MenuItem();
            this.xmlMenuItem = new System.Windows.Forms.MenuItem();
            this.cMenuItem1 = new System.Windows.Forms.MenuItem();
            this.toolsMenuItem = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.hMenuItem = new System.Windows.Forms.MenuItem();
            this.abMenuItem = new System.Windows.Forms.MenuItem();
            this.imgListToolbox = new System.Windows.Forms.ImageList(this.components);
            this.messageWindow1 = new MessageWindow();
            this.lstToolbox = new LayoutToolboxService();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlResources.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.pnlResources);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(792, 427);
            this.splitContainer1.SplitterDistance = 172;
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlResources
            // 
            this.pnlResources.BackColor = System.Drawing.Color.White;
            this.pnlResources.Controls.Add(this.tvNetwork);
            this.pnlResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlResources.Location = new System.Drawing.Point(0, 0);
            this.pnlResources.Name = "pnlResources";
            this.pnlResources.Size = new System.Drawing.Size(172, 427);
            this.pnlResources.TabIndex = 6;
            // 
            // tvNetwork
            // 
            this.tvNetwork.AllowDrop = true;
            this.tvNetwork.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.tvNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvNetwork.FullRowSelect = true;
            this.tvNetwork.ImageIndex = 0;
            this.tvNetwork.ImageList = this.imgListNetwork;
            this.tvNetwork.Location = new System.Drawing.Point(0, 0);
            this.tvNetwork.Name = "tvNetwork";
            treeNode1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            treeNode1.Name = "ROOT";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.Text = "Node0";
            this.tvNetwork.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvNetwork.SelectedImageIndex = 0;
            this.tvNetwork.ShowNodeToolTips = true;
            this.tvNetwork.Size = new System.Drawing.Size(172, 427);
            this.tvNetwork.TabIndex = 0;
            this.tvNetwork.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvNetwork_ItemDrag);
            // 
            // imgListNetwork
            // 
            this.imgListNetwork.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListNetwork.Images.AddRange(PlaceholderResourceManager.Blanks(9)); // the image streams are not in the sources
            this.imgListNetwork.Images.SetKeyName(0, "PageTitleBack.gif");
            this.imgListNetwork.Images.SetKeyName(1, "Interface.gif");
            this.imgListNetwork.Images.SetKeyName(2, "Device.gif");
            this.imgListNetwork.Images.SetKeyName(3, "Analog.gif");
            this.imgListNetwork.Images.SetKeyName(4, "Digital.gif");
            this.imgListNetwork.Images.SetKeyName(5, "State.gif");
            this.imgListNetwork.Images.SetKeyName(6, "Alarm.gif");
            this.imgListNetwork.Images.SetKeyName(7, "CommandExecution.png");
            this.imgListNetwork.Images.SetKeyName(8, "act_param_write.gif");
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Size = new System.Drawing.Size(616, 427);
            this.splitContainer2.SplitterDistance = 368;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.pnlViewHost);
            this.splitContainer3.Panel2.Controls.Add(this.messageWindow1);
            this.splitContainer3.Size = new System.Drawing.Size(368, 427);
            this.splitContainer3.SplitterDistance = 392;
            this.splitContainer3.TabIndex = 0;
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.AutoScroll = true;
            this.pnlViewHost.BackColor = System.Drawing.Color.Transparent;
            this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewHost.Location = new System.Drawing.Point(0, 0);
            this.pnlViewHost.Name = "pnlViewHost";
            this.pnlViewHost.Size = new System.Drawing.Size(368, 392);
            this.pnlViewHost.TabIndex = 3;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.lstToolbox);
            this.splitContainer4.Panel2.Controls.Add(this.propertyGrid1);
            this.splitContainer4.Size = new System.Drawing.Size(244, 427);
            this.splitContainer4.SplitterDistance = 168;
            this.splitContainer4.TabIndex = 0;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.CategoryForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.propertyGrid1.CommandsForeColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.propertyGrid1.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.Menu;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(244, 255);
            this.propertyGrid1.TabIndex = 4;
            this.propertyGrid1.Enter += new System.EventHandler(this.propertyGrid1_Enter);
            this.propertyGrid1.Leave += new System.EventHandler(this.propertyGrid1_Leave);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.layoutMenuItem,
            this.menuItemNetwork,
            this.cmdMenuItem,
            this.viewMenuItem,
            this.toolsMenuItem,
            this.hMenuItem});
            // 
            // layoutMenuItem
            // 
            this.layoutMenuItem.Index = 0;
            this.layoutMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newLayoutMenuItem2,
            this.newLayoutMenuItem,
            this.typeMenuItem,
            this.cleanMenuItem,
            this.openMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.importMenuItem,
            this.exportMenuItem2,
            this.exportMenuItem,
            this.previewMenuItem,
            this.exitMenuItem});
            this.layoutMenuItem.Text = "&Layout";
            // 
            // newLayoutMenuItem2
            // 
            this.newLayoutMenuItem2.Index = 0;
            this.newLayoutMenuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newFormLayoutMenuItem,
            this.userControlMenuItem,
            this.componentMenuItem});
            this.newLayoutMenuItem2.Text = "&New";
            this.newLayoutMenuItem2.Visible = false;
            // 
            // newFormLayoutMenuItem
            // 
            this.newFormLayoutMenuItem.Index = 0;
            this.newFormLayoutMenuItem.Text = "&Designer Layout";
            this.newFormLayoutMenuItem.Visible = false;
            this.newFormLayoutMenuItem.Click += new System.EventHandler(this.newFormLayoutMenuItem_Click);
            // 
            // userControlMenuItem
            // 
            this.userControlMenuItem.Index = 1;
            this.userControlMenuItem.Text = "&UserControl";
            this.userControlMenuItem.Visible = false;
            // 
            // componentMenuItem
            // 
            this.componentMenuItem.Index = 2;
            this.componentMenuItem.Text = "&Component";
            this.componentMenuItem.Visible = false;
            // 
            // newLayoutMenuItem
            // 
            this.newLayoutMenuItem.Index = 1;
            this.newLayoutMenuItem.Text = "&New";
            this.newLayoutMenuItem.Click += new System.EventHandler(this.newLayoutMenuItem_Click);
            // 
            // typeMenuItem
            // 
            this.typeMenuItem.Index = 2;
            this.typeMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.noLoaderMenuItem,
            this.basicDesignerLoaderMenuItem,
            this.codeDomDesignerLoaderMenuItem});
            this.typeMenuItem.Text = "&Type";
            this.typeMenuItem.Visible = false;
            // 
            // noLoaderMenuItem
            // 
            this.noLoaderMenuItem.Checked = true;
            this.noLoaderMenuItem.Index = 0;
            this.noLoaderMenuItem.Text = "&No Loader";
            // 
            // basicDesignerLoaderMenuItem
            // 
            this.basicDesignerLoaderMenuItem.Index = 1;
            this.basicDesignerLoaderMenuItem.Text = "&BasicDesignerLoader";
            // 
            // codeDomDesignerLoaderMenuItem
            // 
            this.codeDomDesignerLoaderMenuItem.Index = 2;
            this.codeDomDesignerLoaderMenuItem.Text = "&CodeDomDesignerLoader";
            // 
            // cleanMenuItem
            // 
            this.cleanMenuItem.Index = 3;
            this.cleanMenuItem.Text = "Close";
            this.cleanMenuItem.Click += new System.EventHandler(this.cleanMenuItem_Click);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Index = 4;
            this.openMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.openLoadNew,
            this.miOpenHistoric1,
            this.miOpenHistoric2,
            this.miOpenHistoric3,
            this.miOpenHistoric4,
            this.miOpenHistoric5});
            this.openMenuItem.Text = "&Open/Load";
            this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
            // 
            // openLoadNew
            // 
            this.openLoadNew.DefaultItem = true;
            this.openLoadNew.Index = 0;
            this.openLoadNew.Text = "\"Browse\"";
            this.openLoadNew.Click += new System.EventHandler(this.openLoadNew_Click);
            // 
            // miOpenHistoric1
            // 
            this.miOpenHistoric1.Index = 1;
            this.miOpenHistoric1.Text = "History1";
            this.miOpenHistoric1.Visible = false;
            this.miOpenHistoric1.Click += new System.EventHandler(this.miOpenHistoric1_Click);
            // 
            // miOpenHistoric2
            // 
            this.miOpenHistoric2.Index = 2;
            this.miOpenHistoric2.Text = "History2";
            this.miOpenHistoric2.Visible = false;
            this.miOpenHistoric2.Click += new System.EventHandler(this.miOpenHistoric2_Click);
            // 
            // miOpenHistoric3
            // 
            this.miOpenHistoric3.Index = 3;
            this.miOpenHistoric3.Text = "History3";
            this.miOpenHistoric3.Visible = false;
            this.miOpenHistoric3.Click += new System.EventHandler(this.miOpenHistoric3_Click);
            // 
            // miOpenHistoric4
            // 
            this.miOpenHistoric4.Index = 4;
            this.miOpenHistoric4.Text = "History4";
            this.miOpenHistoric4.Visible = false;
            this.miOpenHistoric4.Click += new System.EventHandler(this.miOpenHistoric4_Click);
            // 
            // miOpenHistoric5
            // 
            this.miOpenHistoric5.Index = 5;
            this.miOpenHistoric5.Text = "History5";
            this.miOpenHistoric5.Visible = false;
            this.miOpenHistoric5.Click += new System.EventHandler(this.miOpenHistoric5_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Index = 5;
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Index = 6;
            this.saveAsMenuItem.Text = "S&ave As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
            // 
            // importMenuItem
            // 
            this.importMenuItem.Index = 7;
            this.importMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.importCompMenuItem,
            this.importPartMenuItem});
            this.importMenuItem.Text = "Import";
            this.importMenuItem.Visible = false;
            // 
            // importCompMenuItem
            // 
            this.importCompMenuItem.Index = 0;
            this.importCompMenuItem.Text = "Complete";
            this.importCompMenuItem.Click += new System.EventHandler(this.importCompMenuItem_Click);
            // 
            // importPartMenuItem
            // 
            this.importPartMenuItem.Index = 1;
            this.importPartMenuItem.Text = "Partial";
            // 
            // exportMenuItem2
            // 
            this.exportMenuItem2.Index = 8;
            this.exportMenuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.expCompleteMi,
            this.expPartialMi});
            this.exportMenuItem2.Text = "Export";
            this.exportMenuItem2.Visible = false;
            this.exportMenuItem2.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // expCompleteMi
            // 
            this.expCompleteMi.Index = 0;
            this.expCompleteMi.Text = "Complete";
            this.expCompleteMi.Visible = false;
            this.expCompleteMi.Click += new System.EventHandler(this.expCompleteMi_Click);
            // 
            // expPartialMi
            // 
            this.expPartialMi.Index = 1;
            this.expPartialMi.Text = "Partial";
            this.expPartialMi.Visible = false;
            this.expPartialMi.Click += new System.EventHandler(this.expPartialMi_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Index = 9;
            this.exportMenuItem.Text = "Export";
            this.exportMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // previewMenuItem
            // 
            this.previewMenuItem.Index = 10;
            this.previewMenuItem.Text = "&Preview";
            this.previewMenuItem.Visible = false;
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 11;
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // menuItemNetwork
            // 
            this.menuItemNetwork.Index = 1;
            this.menuItemNetwork.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miNetworkLoad,
            this.miNetworkClean});
            this.menuItemNetwork.Text = "&Network";
            // 
            // miNetworkLoad
            // 
            this.miNetworkLoad.Index = 0;
            this.miNetworkLoad.Text = "Load";
            this.miNetworkLoad.Click += new System.EventHandler(this.miNetworkLoad_Click);
            // 
            // miNetworkClean
            // 
            this.miNetworkClean.Index = 1;
            this.miNetworkClean.Text = "Clean";
            this.miNetworkClean.Click += new System.EventHandler(this.miNetworkClean_Click);
            // 
            // cmdMenuItem
            // 
            this.cmdMenuItem.Index = 2;
            this.cmdMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cutMiCommand,
            this.copyMiCommand,
            this.pasteMiCommand,
            this.delMiCommand,
            this.selectAllMiCommand,
            this.alignoLoaderMenuItem,
            this.aggregateMiCommand,
            this.disaggregateMiCommand,
            this.add2ToolboxMiCommand,
            this.duplicateMiCommand});
            this.cmdMenuItem.Text = "&Commands";
            // 
            // cutMiCommand
            // 
            this.cutMiCommand.Index = 0;
            this.cutMiCommand.Text = "&Cut";
            this.cutMiCommand.Visible = false;
            this.cutMiCommand.Click += new System.EventHandler(this.cutMiCommand_Click);
            // 
            // copyMiCommand
            // 
            this.copyMiCommand.Index = 1;
            this.copyMiCommand.Text = "C&opy";
            this.copyMiCommand.Visible = false;
            this.copyMiCommand.Click += new System.EventHandler(this.copyMiCommand_Click);
            // 
            // pasteMiCommand
            // 
            this.pasteMiCommand.Index = 2;
            this.pasteMiCommand.Text = "&Paste";
            this.pasteMiCommand.Visible = false;
            this.pasteMiCommand.Click += new System.EventHandler(this.pasteMiCommand_Click);
            // 
            // delMiCommand
            // 
            this.delMiCommand.Index = 3;
            this.delMiCommand.Text = "&Delete";
            this.delMiCommand.Click += new System.EventHandler(this.delMiCommand_Click);
            // 
            // selectAllMiCommand
            // 
            this.selectAllMiCommand.Index = 4;
            this.selectAllMiCommand.Text = "&Select All";
            this.selectAllMiCommand.Click += new System.EventHandler(this.selectAllMiCommand_Click);
            // 
            // alignoLoaderMenuItem
            // 
            this.alignoLoaderMenuItem.Index = 5;
            this.alignoLoaderMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.leMenuItem,
            this.ceMenuItem,
            this.rightsMenuItem,
            this.tMenuItem,
            this.miMenuItem,
            this.bMenuItem});
            this.alignoLoaderMenuItem.Text = "&Align";
            this.alignoLoaderMenuItem.Visible = false;
            // 
            // leMenuItem
            // 
            this.leMenuItem.Index = 0;
            this.leMenuItem.Text = "&Lefts";
            // 
            // ceMenuItem
            // 
            this.ceMenuItem.Index = 1;
            this.ceMenuItem.Text = "&Centers";
            // 
            // rightsMenuItem
            // 
            this.rightsMenuItem.Index = 2;
            this.rightsMenuItem.Text = "&Rights";
            // 
            // tMenuItem
            // 
            this.tMenuItem.Index = 3;
            this.tMenuItem.Text = "&Tops";
            // 
            // miMenuItem
            // 
            this.miMenuItem.Index = 4;
            this.miMenuItem.Text = "&Middles";
            // 
            // bMenuItem
            // 
            this.bMenuItem.Index = 5;
            this.bMenuItem.Text = "&Bottoms";
            // 
            // aggregateMiCommand
            // 
            this.aggregateMiCommand.Index = 6;
            this.aggregateMiCommand.Text = "Aggregate";
            this.aggregateMiCommand.Click += new System.EventHandler(this.aggregateMiCommand_Click);
            // 
            // disaggregateMiCommand
            // 
            this.disaggregateMiCommand.Index = 7;
            this.disaggregateMiCommand.Text = "Disaggregate";
            this.disaggregateMiCommand.Click += new System.EventHandler(this.disaggregateMiCommand_Click);
            // 
            // add2ToolboxMiCommand
            // 
            this.add2ToolboxMiCommand.Index = 8;
            this.add2ToolboxMiCommand.Text = "Add to Toolbox";
            this.add2ToolboxMiCommand.Visible = false;
            this.add2ToolboxMiCommand.Click += new System.EventHandler(this.add2ToolboxMiCommand_Click);
            // 
            // duplicateMiCommand
            // 
            this.duplicateMiCommand.Index = 9;
            this.duplicateMiCommand.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.duplicateMiCommand.Text = "Duplicate";
            this.duplicateMiCommand.Click += new System.EventHandler(this.duplicateMiCommand_Click);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Index = 3;
            this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.copenMenuItem});
            this.viewMenuItem.Text = "&View";
            this.viewMenuItem.Visible = false;
            // 
            // copenMenuItem
            // 
            this.copenMenuItem.Index = 0;
            this.copenMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.xmlMenuItem,
            this.cMenuItem1});
            this.copenMenuItem.Text = "&Code";
            this.copenMenuItem.Visible = false;
            // 
            // xmlMenuItem
            // 
            this.xmlMenuItem.Index = 0;
            this.xmlMenuItem.Text = "&Xml";
            // 
            // cMenuItem1
            // 
            this.cMenuItem1.Index = 1;
            this.cMenuItem1.Text = "&C#";
            // 
            // toolsMenuItem
            // 
            this.toolsMenuItem.Index = 4;
            this.toolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.optionsMenuItem});
            this.toolsMenuItem.Text = "&Tools";
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Index = 0;
            this.optionsMenuItem.Text = "&Options...";
            this.optionsMenuItem.Click += new System.EventHandler(this.optionsMenuItem_Click);
            // 
            // hMenuItem
            // 
            this.hMenuItem.Index = 5;
            this.hMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.abMenuItem});
            this.hMenuItem.Text = "&Help";
            this.hMenuItem.Visible = false;
            // 
            // abMenuItem
            // 
            this.abMenuItem.Index = 0;
            this.abMenuItem.Text = "&About";
            // 
            // imgListToolbox
            // 
            this.imgListToolbox.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListToolbox.Images.AddRange(PlaceholderResourceManager.Blanks(23));
            this.imgListToolbox.Images.SetKeyName(0, "ExpandButton.gif");
            this.imgListToolbox.Images.SetKeyName(1, "CollapseButton.gif");
            this.imgListToolbox.Images.SetKeyName(2, "model_image.gif");
            this.imgListToolbox.Images.SetKeyName(3, "model_label.gif");
            this.imgListToolbox.Images.SetKeyName(4, "model_link.gif");
            this.imgListToolbox.Images.SetKeyName(5, "model_dynpict.gif");
            this.imgListToolbox.Images.SetKeyName(6, "model_analogbar.gif");
            this.imgListToolbox.Images.SetKeyName(7, "model_paramtable.gif");
            this.imgListToolbox.Images.SetKeyName(8, "model_button.gif");
            this.imgListToolbox.Images.SetKeyName(9, "model_value.gif");
            this.imgListToolbox.Images.SetKeyName(10, "noimagesource.gif");
            this.imgListToolbox.Images.SetKeyName(11, "params_read.gif");
            this.imgListToolbox.Images.SetKeyName(12, "params_write.gif");
            this.imgListToolbox.Images.SetKeyName(13, "resize_handler.gif");
            this.imgListToolbox.Images.SetKeyName(14, "slider_top.gif");
            this.imgListToolbox.Images.SetKeyName(15, "slider_bot.gif");
            this.imgListToolbox.Images.SetKeyName(16, "slider_left.gif");
            this.imgListToolbox.Images.SetKeyName(17, "slider_right.gif");
            this.imgListToolbox.Images.SetKeyName(18, "Digital.png");
            this.imgListToolbox.Images.SetKeyName(19, "Picture_Text.jpg");
            this.imgListToolbox.Images.SetKeyName(20, "Picture.jpg");
            this.imgListToolbox.Images.SetKeyName(21, "DeviceStatus.gif");
            this.imgListToolbox.Images.SetKeyName(22, "AnalogSlider.gif");
            // 
            // messageWindow1
            // 
            this.messageWindow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageWindow1.Location = new System.Drawing.Point(0, 0);
            this.messageWindow1.Name = "messageWindow1";
            this.messageWindow1.Size = new System.Drawing.Size(368, 31);
            this.messageWindow1.TabIndex = 0;
            // 
            // lstToolbox
            // 
            this.lstToolbox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lstToolbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstToolbox.DesignPanel = null;
            this.lstToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstToolbox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstToolbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstToolbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lstToolbox.ItemHeight = 18;
            this.lstToolbox.Location = new System.Drawing.Point(0, 0);
            this.lstToolbox.Name = "lstToolbox";
            this.lstToolbox.SelectedCategory = "";
            this.lstToolbox.Size = new System.Drawing.Size(244, 168);
            this.lstToolbox.TabIndex = 7;
            // 
            // LayoutSurfaceHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 427);
            this.Controls.Add(this.splitContainer1);
            this.Menu = this.mainMenu1;
            this.Name = "LayoutSurfaceHost";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LayoutSurface";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlResources.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
