/*
 * Turns a site descriptor, loaded from a file or assigned directly, into a checkable tree that the
 * user can filter, check in bulk and read back. Assigning Descriptor rebuilds the whole tree and
 * fills a flat list of every item node. Search, CheckedTelevisItems, CheckTelevisItems and Select
 * visible all iterate that list rather than the tree. A search detaches item nodes from their
 * group nodes and re-attaches the matches, so the flat list and the hidden-node map together track
 * nodes that are no longer in the tree. Every check change, whether from the user or from code,
 * passes through the AfterCheck handler. That handler clears the cached checked list and, unless
 * the propagation flag is set, pushes a container's state down and raises OnCheckedItemsChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    /// <summary>
    /// Shows a SiteDescriptor as a checkable tree: interfaces, devices, then
    /// Resources/Commands/Parameters groups holding item nodes tagged with AdvancedTreeNodeTag. A
    /// search detaches non-matching item nodes and remembers their parents in _hiddenNodes so they
    /// can be restored.
    /// </summary>
    public class NetworkDescriptorControl : UserControl
    {
        private Font _bold;
        /// <summary>
        /// Cache behind CheckedTelevisItems. Null means stale, and InvalidateCheckedItems sets it
        /// back to null on every check change and on every rebuild.
        /// </summary>
        private List<AdvancedTreeNodeTag> _checkedTelevisItems;

        private SiteDescriptor _descriptor;
        /// <summary>
        /// Item nodes that matched the last search. It is reset to null on each rebuild, which
        /// makes FilteredTelevisItemNodes fall back to the full item list.
        /// </summary>
        private List<TreeNode> _filteredResourceNodes;
        /// <summary>
        /// Maps each detached item node to the group node it was removed from. HideNodes replaces
        /// the whole map, and DisplayNodes removes entries as it re-attaches them.
        /// </summary>
        private Dictionary<TreeNode, TreeNode> _hiddenNodes;
        /// <summary>
        /// Set while code changes many checkboxes at once, so that the AfterCheck raised for each
        /// node stops right after clearing the cache.
        /// </summary>
        private bool _isPropagating;
        private Font _regular;
        /// <summary>
        /// Backing list for TelevisItemNodes. It is created on first use and emptied, not replaced,
        /// by each rebuild.
        /// </summary>
        private List<TreeNode> _televisItemNodes;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxNetwork;
        private TreeView treeViewNetwork;
        private Panel panelNetworkButtons;
        private Button buttonResetSearch;
        private Button buttonSearch;
        private Button buttonDeselect;
        private Button buttonSelectVisible;
        private Button buttonCollapseAllLeft;
        private Button buttonExpandAllLeft;
        private TextBox textBoxSearch;
        private ImageList imageListTvNetwork;
        private Panel panelSeparator;
        private Panel panelTreeView;
        private ToolTip toolTip;

        #region ---[ Constructors ]---

        public NetworkDescriptorControl()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Raised with null event args after any check change.
        /// </summary>
        public event EventHandler<EventArgs> OnCheckedItemsChange;
        #region ---[ Public and Protected Methods ]---

        /// <summary>
        ///     Checks TelevisItem (i.e. resources, commands, and parameters) that fall under the item IDs specified in
        ///     <paramref name="itemIds" />
        /// </summary>
        public void CheckTelevisItems(List<string> itemIds)
        {
            this.treeViewNetwork.SuspendLayout();

            // Clearing and collapsing first means that, afterwards, only the given Ids are checked
            // and only their branches are open. DeselectAll also raises one OnCheckedItemsChange
            // before any of the checks below.
            this.DeselectAll();
            this.Collapse();

            // Each itemId is compared with every item node, so every node whose tag has that Id
            // gets checked. Each check raises AfterCheck and OnCheckedItemsChange on its own.
            foreach (var itemId in itemIds)
            {
                // Example: if two devices each hold an item whose tag Id is "X", passing ["X"]
                // checks both nodes. The list includes nodes detached by a search, so those nodes
                // get checked too.
                foreach (var treeNode in this.TelevisItemNodes)
                {

                    var tag = treeNode.Tag as AdvancedTreeNodeTag;


                    if (tag == null || tag.Id != itemId) continue;
                    treeNode.Checked = true;
                    // The tree was just collapsed; this expands the parents so each checked item
                    // is shown.
                    treeNode.EnsureVisible();
                }
            }

            this.treeViewNetwork.ResumeLayout();
        }

        /// <summary>
        ///     Deselect everything
        /// </summary>
        public void DeselectAll()
        {
            this.treeViewNetwork.SuspendLayout();
            // With the flag set, the AfterCheck raised for each node only clears the cache.
            // Listeners get a single OnCheckedItemsChange at the end instead of one per node.
            this._isPropagating = true;

            // Attached nodes are reached through the tree. Item nodes detached by a search are
            // cleared through TelevisItemNodes.
            foreach (var node in this.treeViewNetwork.Nodes.OfType<TreeNode>())
            {
                // PropagateCheck also clears the interface, device and group checkboxes, not just
                // the items.
                this.PropagateCheck(node, false);
            }

            foreach (var itemNode in this.TelevisItemNodes)
            {
                itemNode.Checked = false;
            }

            this._isPropagating = false;
            // The event goes out after the flag is reset and the cache is cleared, so a handler
            // that reads CheckedTelevisItems gets a freshly built, empty list.
            this.InvalidateCheckedItems();
            this.treeViewNetwork.ResumeLayout();
            this.OnCheckedItemsChange?.Invoke(this, null);
        }

        /// <summary>
        /// Exceptions thrown while loading the file, and any thrown by the Descriptor setter while
        /// it rebuilds the tree, land in the catch below. The user sees a message box, and nothing
        /// is rethrown to the caller.
        /// </summary>
        public void LoadNetworkDescription(string filePath)
        {
            try
            {
                // If loading throws, the assignment never runs and the current tree stays. A null
                // result still replaces the tree with an empty one.
                var siteDesc = SiteDescriptor.LoadFromFile(filePath);

                this.Descriptor = siteDesc;

                if (this.Descriptor == null)
                {
                    MessageBox.Show(@"Unable to retrieve data from the selected file: " + filePath);
                }
            }

            catch
            {
                MessageBox.Show(@"Unable to retrieve data from the selected file: " + filePath);
            }
        }

        #endregion

        #region ---[ Properties ]---

        /// <summary>
        /// Built lazily from every item node, including ones hidden by a search. It is rebuilt
        /// after any AfterCheck clears it.
        /// </summary>
        public List<AdvancedTreeNodeTag> CheckedTelevisItems
        {
            get
            {
                // Items come back in TelevisItemNodes order: per interface and per device,
                // resources first, then commands, then parameters. Nodes whose tag is not an
                // AdvancedTreeNodeTag are filtered out.
                return _checkedTelevisItems ?? (_checkedTelevisItems = TelevisItemNodes.Where(n => n.Checked).Select(n => n.Tag as AdvancedTreeNodeTag).Where(t => t != null).ToList());
            }
        }

        public SiteDescriptor Descriptor
        {
            get { return this._descriptor; }
            // Every assignment rebuilds the tree, including a null or unchanged value. All check
            // state and any filter are dropped.
            set
            {
                this._descriptor = value;
                this.GenerateNetworkDescriptionTreeView();
            }
        }

        /// <summary>
        /// False when nothing is checked. True only if every checked item is a resource of type
        /// DIGITAL_ALARM, so any checked command or parameter makes it false.
        /// </summary>
        public bool OnlyAlarmsSelected
        {
            get
            {
                if (this.CheckedTelevisItems.Count == 0)
                {
                    return false;
                }

                // Example: checked {alarm A, alarm B} returns true. Checked {alarm A, analog C}
                // returns false when C is reached.
                foreach (var item in this.CheckedTelevisItems)
                {
                    var resource = item.TelevisItem as ResourceDescriptor;

                    if (resource != null)
                    {
                        if (resource.Type == ResourceType.DIGITAL_ALARM) continue;
                    }

                    return false;
                }

                return true;
            }
        }

        #endregion

        #region ---[ Internal and Private Methods ]---

        /// <summary>
        /// The returned indices follow the key order set on imageListTvNetwork in
        /// InitializeComponent. Index 8 is the fallback for group containers and unknown kinds.
        /// </summary>
        private static int GetImageIndex(TreeNode node)
        {
            // The null-conditional reads make a null node fall through to index 8. Each tag is
            // tested against the three kinds in this order.
            var networkTag = node?.Tag as InterfaceDescriptor;
            var deviceTag = node?.Tag as DeviceDescriptor;
            var televisItemTag = node?.Tag as AdvancedTreeNodeTag;

            if (networkTag != null)
            {
                return 0;
            }

            if (deviceTag != null)
            {
                return 1;
            }

            if (televisItemTag != null)
            {
                var resource = televisItemTag.TelevisItem as ResourceDescriptor;

                if (resource != null)
                {
                    // Example: an ANALOG_OUTPUT resource gets 4, the "Analog.gif" key. This method
                    // never returns indices 9 and 10 of the image list.
                    switch (resource.Type)
                    {
                        case ResourceType.DIGITAL_ALARM:
                            return 2;

                        case ResourceType.DIGITAL_OUTPUT:
                        case ResourceType.DIGITAL_INTPUT:
                            return 3;

                        case ResourceType.ANALOG_INPUT:
                        case ResourceType.ANALOG_OUTPUT:
                            return 4;

                        case ResourceType.STATE:
                            return 5;

                        default:
                            return 8;
                    }
                }

                // Only non-resource items reach these tests.
                if (televisItemTag.TelevisItem is CommandDescriptor)
                {
                    return 6;
                }

                if (televisItemTag.TelevisItem is ParameterDescriptor)
                {
                    return 7;
                }

                return 8;
            }

            return 8;
        }

        private void buttonCollapseAllLeft_Click(object sender, EventArgs e)
        {
            // Interface nodes stay open, so each interface's devices remain listed.
            this.Collapse();
        }

        private void buttonDeselect_Click(object sender, EventArgs e)
        {
            this.DeselectAll();
        }

        private void buttonExpandAllLeft_Click(object sender, EventArgs e)
        {
            // Unlike Collapse, this opens every level, down to the item groups.
            this.treeViewNetwork.ExpandAll();
        }

        private void buttonResetSearch_Click(object sender, EventArgs e)
        {
            // The box is emptied first so the text matches the unfiltered state. The empty search
            // then re-attaches every node recorded as hidden.
            this.textBoxSearch.Text = string.Empty;
            this.DoSearch(string.Empty);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // The text is passed untrimmed. A box holding only spaces is therefore a non-empty
            // search for spaces.
            this.DoSearch(this.textBoxSearch.Text);
        }

        private void buttonSelectVisible_Click(object sender, EventArgs e)
        {
            // Each node checked here raises its own AfterCheck and OnCheckedItemsChange.
            foreach (var filteredResourceNode in this.FilteredTelevisItemNodes)
            {
                filteredResourceNode.Checked = true;
            }
        }

        /// <summary>
        /// Only nodes one level below the interfaces are collapsed, so interface nodes stay
        /// expanded.
        /// </summary>
        private void Collapse()
        {
            this.treeViewNetwork.SuspendLayout();

            // The outer loop walks interfaces and the inner loop walks their devices.
            foreach (TreeNode displayTreeNode in this.treeViewNetwork.Nodes)
            {
                foreach (TreeNode templateTreeNode in displayTreeNode.Nodes)
                {
                    templateTreeNode.Collapse();
                }
            }

            this.treeViewNetwork.ResumeLayout();
        }

        /// <summary>
        /// Re-attaches the given nodes to their recorded parents. Example: with map {r1→Resources,
        /// r2→Resources, c1→Commands} and treeNodes [r2], r2 goes back under Resources and the map
        /// becomes {r1, c1}. A group whose items are all hidden stays in the tree with no children.
        /// </summary>
        private void DisplayNodes(List<TreeNode> treeNodes)
        {
            // Null means no search has hidden anything yet.
            if (this._hiddenNodes == null)
            {
                return;
            }

            foreach (var node in this._hiddenNodes)
            {
                if (treeNodes.Contains(node.Key))
                {
                    // Nodes.Add appends, so a restored node goes after any siblings still attached
                    // to that parent.
                    node.Value.Nodes.Add(node.Key);
                }
            }

            // Restored nodes are dropped from the map so a later call cannot add them a second
            // time. Nodes not in treeNodes stay recorded as hidden.
            foreach (var node in treeNodes)
            {
                this._hiddenNodes.Remove(node);
            }
        }

        private void DoSearch(string searchWord)
        {
            if (this.TelevisItemNodes == null)
            {
                return;
            }

            // Clearing checks before nodes are hidden means no detached node keeps a check that
            // the user can no longer see.
            this.DeselectAll();

            // An empty search restores every hidden item and treats all items as filtered.
            if (string.IsNullOrEmpty(searchWord))
            {
                // A copy is taken so that later edits to the filtered list do not change
                // TelevisItemNodes.
                this.FilteredTelevisItemNodes = new List<TreeNode>(this.TelevisItemNodes);
                this.DisplayNodes(this.FilteredTelevisItemNodes);
            }
            else
            {
                // Every item node is detached first so _hiddenNodes records a parent for all of
                // them. Only the matches are then re-attached.
                this.HideNodes(this.TelevisItemNodes);
                this.FilteredTelevisItemNodes = new List<TreeNode>();

                foreach (var objNode in this.TelevisItemNodes)
                {
                    var televisItemTag = objNode.Tag as AdvancedTreeNodeTag;

                    if (televisItemTag != null)
                    {
                        var resTag = televisItemTag.TelevisItem as ResourceDescriptor;

                        if (resTag != null)
                        {
                            // Matching uses Name, while resource nodes display AliasOrName. A
                            // resource shown under its alias is found only by its name.
                            if (resTag.Name.ContainsInvariant(searchWord))
                            {
                                this.FilteredTelevisItemNodes.Add(objNode);
                            }

                            // Each item holds one kind of descriptor, so once its kind is found no
                            // other test is needed.
                            continue;
                        }

                        var comTag = televisItemTag.TelevisItem as CommandDescriptor;

                        if (comTag != null)
                        {
                            if (comTag.Name.ContainsInvariant(searchWord))
                            {
                                this.FilteredTelevisItemNodes.Add(objNode);
                            }

                            continue;
                        }

                        var paramTag = televisItemTag.TelevisItem as ParameterDescriptor;

                        if (paramTag != null)
                        {
                            if (paramTag.Name.ContainsInvariant(searchWord))
                            {
                                this.FilteredTelevisItemNodes.Add(objNode);
                            }

                            continue;
                        }
                    }
                }

                // Matches are re-attached in TelevisItemNodes order.
                this.DisplayNodes(this.FilteredTelevisItemNodes);
            }
        }

        private void GenerateNetworkDescriptionTreeView()
        {
            // Null makes FilteredTelevisItemNodes fall back to the new full list until the next
            // search.
            this.FilteredTelevisItemNodes = null;
            this.TelevisItemNodes.Clear();
            this.InvalidateCheckedItems();

            // BeginUpdate holds redrawing until the whole tree is rebuilt.
            this.treeViewNetwork.BeginUpdate();
            // This drops the old interface, device and group nodes. Only the item nodes were also
            // held in TelevisItemNodes, and that list was emptied above.
            this.treeViewNetwork.Nodes.Clear();

            if (this.Descriptor != null)
            {
                foreach (var network in this.Descriptor.Interfaces)
                {
                    // Interface and device nodes carry their descriptor as the tag. AfterCheck
                    // uses the tag's type to decide whether to propagate, and GetImageIndex uses
                    // it to pick an icon.
                    TreeNode interfaceNode = new TreeNode { Text = network.Name, Tag = network };
                    this.UpdateTreeNodeAppearance(interfaceNode);
                    // Interfaces start expanded and devices collapsed.
                    interfaceNode.Expand();

                    foreach (var device in network.Devices)
                    {
                        var deviceNode = new TreeNode { Text = device.AliasOrName, Tag = device };
                        this.UpdateTreeNodeAppearance(deviceNode);

                        if (!device.IsOnline)
                        {
                            deviceNode.ForeColor = SystemColors.GrayText;
                        }

                        // Add the Resources

                        var resourcesNode = new TreeNode { Text = @"Resources", Tag = new DummyContainer("Resources") };
                        // A DummyContainer tag matches none of the cases in GetImageIndex, so
                        // group nodes get icon index 8.
                        this.UpdateTreeNodeAppearance(resourcesNode);

                        // Resources of type INVALID never get a node, so they can never be checked
                        // or returned.
                        foreach (var resource in device.Resources.Where(r => r.Type != ResourceType.INVALID)) // Skip the invalid resources
                        {
                            // Resources show AliasOrName, while commands and parameters further
                            // down show Name.
                            var resourceNode = new TreeNode(resource.AliasOrName)
                            {
                                Tag = new AdvancedTreeNodeTag
                                {
                                    Interface = network,
                                    Device = device,
                                    TelevisItem = resource
                                }
                            };

                            this.UpdateTreeNodeAppearance(resourceNode);

                            // A resource is grayed when either it or its device is offline.
                            // Commands and parameters below are grayed only by the device.
                            if (!device.IsOnline || !resource.IsOnline)
                            {
                                resourceNode.ForeColor = SystemColors.GrayText;
                            }

                            // TelevisItemNodes holds every item node, attached or not. Search,
                            // bulk checks and CheckedTelevisItems all work from this list.
                            this.TelevisItemNodes.Add(resourceNode);
                            resourcesNode.Nodes.Add(resourceNode);
                        }

                        // A group node is added only when it has children, so a device without
                        // commands shows no Commands node.
                        if (resourcesNode.Nodes.Count > 0)
                        {
                            // A device whose resources are all INVALID and that has no commands or
                            // parameters is still added, just with no children.
                            deviceNode.Nodes.Add(resourcesNode);
                        }

                        // Add the Commands

                        var commandsNode = new TreeNode { Text = @"Commands", Tag = new DummyContainer("Commands") };
                        this.UpdateTreeNodeAppearance(commandsNode);

                        foreach (var command in device.Commands)
                        {
                            var commandNode = new TreeNode(command.Name)
                            {
                                Tag = new AdvancedTreeNodeTag
                                {
                                    Interface = network,
                                    Device = device,
                                    TelevisItem = command
                                }
                            };

                            this.UpdateTreeNodeAppearance(commandNode);

                            if (!device.IsOnline)
                            {
                                commandNode.ForeColor = SystemColors.GrayText;
                            }

                            this.TelevisItemNodes.Add(commandNode);
                            commandsNode.Nodes.Add(commandNode);
                        }

                        if (commandsNode.Nodes.Count > 0)
                        {
                            deviceNode.Nodes.Add(commandsNode);
                        }

                        // Add the Parameters

                        var parametersNode = new TreeNode { Text = @"Parameters", Tag = new DummyContainer("Parameters") };
                        this.UpdateTreeNodeAppearance(parametersNode);

                        foreach (var parameter in device.Parameters)
                        {
                            var parameterNode = new TreeNode(parameter.Name)
                            {
                                Tag = new AdvancedTreeNodeTag
                                {
                                    Interface = network,
                                    Device = device,
                                    TelevisItem = parameter
                                }
                            };

                            this.UpdateTreeNodeAppearance(parameterNode);

                            if (!device.IsOnline)
                            {
                                parameterNode.ForeColor = SystemColors.GrayText;
                            }

                            this.TelevisItemNodes.Add(parameterNode);
                            parametersNode.Nodes.Add(parameterNode);
                        }

                        if (parametersNode.Nodes.Count > 0)
                        {
                            deviceNode.Nodes.Add(parametersNode);
                        }

                        // The device is attached only after all of its groups are built, and the
                        // interface only after all of its devices.
                        interfaceNode.Nodes.Add(deviceNode);
                    }

                    this.treeViewNetwork.Nodes.Add(interfaceNode);
                }
            }

            this.treeViewNetwork.EndUpdate();
        }

        /// <summary>
        /// Detaches every given node and records its original parent for DisplayNodes. A null
        /// argument returns early and leaves the previous map in place.
        /// </summary>
        private void HideNodes(IEnumerable<TreeNode> treeNodes)
        {
            if (treeNodes == null)
            {
                return;
            }

            // The map is rebuilt from scratch, so entries for nodes not passed in this call are
            // dropped.
            var originalParentTreeNodes = new Dictionary<TreeNode, TreeNode>();

            foreach (var node in treeNodes)
            {
                // A node detached by an earlier search has a null Parent. Its parent is taken from
                // the previous map so it can still be restored. The map is replaced as a whole on
                // each call.
                if (this._hiddenNodes != null && this._hiddenNodes.ContainsKey(node))
                {
                    var parentNode = this._hiddenNodes[node];
                    originalParentTreeNodes.Add(node, parentNode);
                }
                else
                {
                    // Dictionary.Add throws if the same node appears twice in treeNodes.
                    originalParentTreeNodes.Add(node, node.Parent);
                }

                node.Remove();
            }

            this._hiddenNodes = originalParentTreeNodes;
        }

        private void InvalidateCheckedItems()
        {
            // The next read of CheckedTelevisItems rebuilds the list from the nodes' current
            // Checked values.
            this._checkedTelevisItems = null;
        }

        /// <summary>
        /// Works depth-first and sets the parent before its children. Each assignment raises
        /// AfterCheck, so callers set _isPropagating first. Only attached children are reached,
        /// which is why DeselectAll also walks TelevisItemNodes.
        /// </summary>
        private void PropagateCheck(TreeNode node, bool check)
        {
            node.Checked = check;

            foreach (var childNode in node.Nodes.OfType<TreeNode>())
            {
                this.PropagateCheck(childNode, check);
            }
        }

        /// <summary>
        /// Filtering runs only on Enter. Typing by itself does not change the tree.
        /// </summary>
        private void textBoxSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same filter as the search button.
            if (e.KeyCode == Keys.Return)
            {
                this.DoSearch(this.textBoxSearch.Text);
            }
        }

        /// <summary>
        /// Every check change clears the cached list, even during a bulk change. Only container
        /// nodes (interface, device or a Resources/Commands/Parameters group) push their state down
        /// to all descendants; checking an item never changes its parents.
        /// </summary>
        private void treeViewNetwork_AfterCheck(object sender, TreeViewEventArgs e)
        {
            this.InvalidateCheckedItems();

            if (this._isPropagating)
            {
                return;
            }

            // Example: checking a device checks the device, its group nodes and every attached
            // item below them. Items detached by a search are not reached. Checking a single item
            // skips this block but still raises the event.
            if (e.Node.Tag is InterfaceDescriptor || e.Node.Tag is DeviceDescriptor || e.Node.Tag is DummyContainer)
            {
                // Setting Checked on each child raises AfterCheck again. The flag makes those
                // nested calls stop after clearing the cache, so they neither recurse nor raise
                // OnCheckedItemsChange once per node.
                this._isPropagating = true;
                this.PropagateCheck(e.Node, e.Node.Checked);
                this._isPropagating = false;
            }

            // Raised once per check change made outside propagation, after any children have been
            // updated.
            OnCheckedItemsChange?.Invoke(this, null);
        }

        private void treeViewNetwork_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Toggling Checked raises AfterCheck, which handles propagation and notification.
            e.Node.Checked = !e.Node.Checked;
        }

        private void UpdateTreeNodeAppearance(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            // Setting SelectedImageIndex too keeps the node's own icon when it is selected.
            // Otherwise the node would use the tree's SelectedImageIndex of 0, the interface icon.
            node.ImageIndex = node.SelectedImageIndex = GetImageIndex(node);
        }

        private List<TreeNode> FilteredTelevisItemNodes
        {
            get
            {
                // When never assigned, this returns the TelevisItemNodes list itself, not a copy.
                return this._filteredResourceNodes ?? (this._filteredResourceNodes = this.TelevisItemNodes);
            }
            set
            {
                this._filteredResourceNodes = value;
            }
        }

        private List<TreeNode> TelevisItemNodes
        {
            get
            {
                // The list is created on first access, so callers get a list here, never null.
                return this._televisItemNodes ?? (this._televisItemNodes = new List<TreeNode>());
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The image list and tooltip were created with this container, so this call disposes
            // them.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the controls and wires AfterCheck, NodeMouseDoubleClick, the button Click
        /// handlers and the search box KeyUp to the handlers above. The image-list keys are set in
        /// the index order that GetImageIndex returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkDescriptorControl));
            this.groupBoxNetwork = new System.Windows.Forms.GroupBox();
            this.panelTreeView = new System.Windows.Forms.Panel();
            this.treeViewNetwork = new System.Windows.Forms.TreeView();
            this.imageListTvNetwork = new System.Windows.Forms.ImageList(this.components);
            this.panelNetworkButtons = new System.Windows.Forms.Panel();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.buttonResetSearch = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonDeselect = new System.Windows.Forms.Button();
            this.buttonSelectVisible = new System.Windows.Forms.Button();
            this.buttonCollapseAllLeft = new System.Windows.Forms.Button();
            this.buttonExpandAllLeft = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxNetwork.SuspendLayout();
            this.panelTreeView.SuspendLayout();
            this.panelNetworkButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxNetwork
            // 
            this.groupBoxNetwork.BackColor = System.Drawing.Color.White;
            this.groupBoxNetwork.Controls.Add(this.panelTreeView);
            this.groupBoxNetwork.Controls.Add(this.panelNetworkButtons);
            this.groupBoxNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNetwork.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.groupBoxNetwork.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNetwork.Name = "groupBoxNetwork";
            this.groupBoxNetwork.Size = new System.Drawing.Size(321, 574);
            this.groupBoxNetwork.TabIndex = 1;
            this.groupBoxNetwork.TabStop = false;
            this.groupBoxNetwork.Text = "TelevisGo Network";
            // 
            // panelTreeView
            // 
            this.panelTreeView.Controls.Add(this.treeViewNetwork);
            this.panelTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTreeView.Location = new System.Drawing.Point(3, 110);
            this.panelTreeView.Name = "panelTreeView";
            this.panelTreeView.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.panelTreeView.Size = new System.Drawing.Size(315, 461);
            this.panelTreeView.TabIndex = 10;
            // 
            // treeViewNetwork
            // 
            this.treeViewNetwork.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewNetwork.CheckBoxes = true;
            this.treeViewNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewNetwork.FullRowSelect = true;
            this.treeViewNetwork.ImageIndex = 0;
            this.treeViewNetwork.ImageList = this.imageListTvNetwork;
            this.treeViewNetwork.Location = new System.Drawing.Point(2, 4);
            this.treeViewNetwork.Name = "treeViewNetwork";
            this.treeViewNetwork.SelectedImageIndex = 0;
            this.treeViewNetwork.Size = new System.Drawing.Size(311, 455);
            this.treeViewNetwork.TabIndex = 1;
            this.treeViewNetwork.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewNetwork_AfterCheck);
            this.treeViewNetwork.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewNetwork_NodeMouseDoubleClick);
            // 
            // imageListTvNetwork
            // 
            this.imageListTvNetwork.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTvNetwork.ImageStream")));
            this.imageListTvNetwork.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTvNetwork.Images.SetKeyName(0, "Network.gif");
            this.imageListTvNetwork.Images.SetKeyName(1, "Device.gif");
            this.imageListTvNetwork.Images.SetKeyName(2, "Alarm.gif");
            this.imageListTvNetwork.Images.SetKeyName(3, "Relays.gif");
            this.imageListTvNetwork.Images.SetKeyName(4, "Analog.gif");
            this.imageListTvNetwork.Images.SetKeyName(5, "State.gif");
            this.imageListTvNetwork.Images.SetKeyName(6, "Command16x16.gif");
            this.imageListTvNetwork.Images.SetKeyName(7, "ParameterWrite16x16.gif");
            this.imageListTvNetwork.Images.SetKeyName(8, "PageTitleBack.gif");
            this.imageListTvNetwork.Images.SetKeyName(9, "ok.png");
            this.imageListTvNetwork.Images.SetKeyName(10, "CheckWhite.png");
            // 
            // panelNetworkButtons
            // 
            this.panelNetworkButtons.Controls.Add(this.panelSeparator);
            this.panelNetworkButtons.Controls.Add(this.buttonResetSearch);
            this.panelNetworkButtons.Controls.Add(this.buttonSearch);
            this.panelNetworkButtons.Controls.Add(this.buttonDeselect);
            this.panelNetworkButtons.Controls.Add(this.buttonSelectVisible);
            this.panelNetworkButtons.Controls.Add(this.buttonCollapseAllLeft);
            this.panelNetworkButtons.Controls.Add(this.buttonExpandAllLeft);
            this.panelNetworkButtons.Controls.Add(this.textBoxSearch);
            this.panelNetworkButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNetworkButtons.Location = new System.Drawing.Point(3, 16);
            this.panelNetworkButtons.Name = "panelNetworkButtons";
            this.panelNetworkButtons.Size = new System.Drawing.Size(315, 94);
            this.panelNetworkButtons.TabIndex = 2;
            // 
            // panelSeparator
            // 
            this.panelSeparator.BackColor = System.Drawing.Color.Gainsboro;
            this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSeparator.Location = new System.Drawing.Point(0, 91);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(315, 3);
            this.panelSeparator.TabIndex = 9;
            // 
            // buttonResetSearch
            // 
            this.buttonResetSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetSearch.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonResetSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonResetSearch.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.funnel__minus;
            this.buttonResetSearch.Location = new System.Drawing.Point(285, 6);
            this.buttonResetSearch.Name = "buttonResetSearch";
            this.buttonResetSearch.Size = new System.Drawing.Size(25, 24);
            this.buttonResetSearch.TabIndex = 8;
            this.toolTip.SetToolTip(this.buttonResetSearch, "Clears filtering text and shows all the items.");
            this.buttonResetSearch.UseVisualStyleBackColor = false;
            this.buttonResetSearch.Click += new System.EventHandler(this.buttonResetSearch_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.funnel;
            this.buttonSearch.Location = new System.Drawing.Point(256, 6);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(25, 24);
            this.buttonSearch.TabIndex = 7;
            this.toolTip.SetToolTip(this.buttonSearch, "Filters resources/commands/parameters based on the typed text. [Enter]");
            this.buttonSearch.UseVisualStyleBackColor = false;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonDeselect
            // 
            this.buttonDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeselect.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonDeselect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeselect.Location = new System.Drawing.Point(168, 62);
            this.buttonDeselect.Name = "buttonDeselect";
            this.buttonDeselect.Size = new System.Drawing.Size(142, 23);
            this.buttonDeselect.TabIndex = 6;
            this.buttonDeselect.Text = "Deselect all";
            this.toolTip.SetToolTip(this.buttonDeselect, "Deselects all resources, commands and parameters.");
            this.buttonDeselect.UseVisualStyleBackColor = false;
            this.buttonDeselect.Click += new System.EventHandler(this.buttonDeselect_Click);
            // 
            // buttonSelectVisible
            // 
            this.buttonSelectVisible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectVisible.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonSelectVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelectVisible.Location = new System.Drawing.Point(168, 34);
            this.buttonSelectVisible.Name = "buttonSelectVisible";
            this.buttonSelectVisible.Size = new System.Drawing.Size(142, 23);
            this.buttonSelectVisible.TabIndex = 5;
            this.buttonSelectVisible.Text = "Select visible";
            this.toolTip.SetToolTip(this.buttonSelectVisible, "Selects all resources, commands and parameters that have been filtered.");
            this.buttonSelectVisible.UseVisualStyleBackColor = false;
            this.buttonSelectVisible.Click += new System.EventHandler(this.buttonSelectVisible_Click);
            // 
            // buttonCollapseAllLeft
            // 
            this.buttonCollapseAllLeft.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonCollapseAllLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCollapseAllLeft.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.application_sidebar_collapse;
            this.buttonCollapseAllLeft.Location = new System.Drawing.Point(4, 62);
            this.buttonCollapseAllLeft.Name = "buttonCollapseAllLeft";
            this.buttonCollapseAllLeft.Size = new System.Drawing.Size(31, 23);
            this.buttonCollapseAllLeft.TabIndex = 4;
            this.toolTip.SetToolTip(this.buttonCollapseAllLeft, "Collapses all nodes of the tree.");
            this.buttonCollapseAllLeft.UseVisualStyleBackColor = false;
            this.buttonCollapseAllLeft.Click += new System.EventHandler(this.buttonCollapseAllLeft_Click);
            // 
            // buttonExpandAllLeft
            // 
            this.buttonExpandAllLeft.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonExpandAllLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExpandAllLeft.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.application_sidebar_expand;
            this.buttonExpandAllLeft.Location = new System.Drawing.Point(4, 34);
            this.buttonExpandAllLeft.Name = "buttonExpandAllLeft";
            this.buttonExpandAllLeft.Size = new System.Drawing.Size(31, 23);
            this.buttonExpandAllLeft.TabIndex = 3;
            this.toolTip.SetToolTip(this.buttonExpandAllLeft, "Expands all nodes of the tree.");
            this.buttonExpandAllLeft.UseVisualStyleBackColor = false;
            this.buttonExpandAllLeft.Click += new System.EventHandler(this.buttonExpandAllLeft_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSearch.Location = new System.Drawing.Point(4, 6);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(246, 24);
            this.textBoxSearch.TabIndex = 0;
            this.textBoxSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyUp);
            // 
            // NetworkDescriptorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxNetwork);
            this.Name = "NetworkDescriptorControl";
            this.Size = new System.Drawing.Size(321, 574);
            this.groupBoxNetwork.ResumeLayout(false);
            this.panelTreeView.ResumeLayout(false);
            this.panelNetworkButtons.ResumeLayout(false);
            this.panelNetworkButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
