/*
 * Renders a loaded project as a read-only tree with one node per device, one node per resource
 * beneath it, and three leaf nodes under each resource describing its register. ShowProject
 * rebuilds the whole tree on each call. Each device and resource node keeps its source object in
 * Tag, so code holding a selected node can reach the underlying item. Image indices refer to the
 * image list keys set in InitializeComponent.
 */
using System.Linq;
using System.Windows.Forms;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls {
    public partial class ModbusConfigurationControl : UserControl {
        public ModbusConfigurationControl() {
            InitializeComponent();
        }

        public void ShowProject(Go.BusinessObjects.ModbusTcpConfigurator.Project project) {
            // BeginUpdate defers redrawing until EndUpdate, so the many insertions paint once;
            // clearing first makes repeated calls replace the tree rather than append to it.
            this.treeViewConfiguration.BeginUpdate();
            this.treeViewConfiguration.Nodes.Clear();
            foreach (var device in project.ModbusTcpNetwork.ModbusDevices) {
                var devNode = new TreeNode() { Text = "Address:" + device.Address, Tag = device }  ;
                devNode.SelectedImageIndex = devNode.ImageIndex = 1;
                foreach (var resource in device.Resources) {
                    // Only the first coordinate is shown; FirstOrDefault yields null when the
                    // resource has none.
                    var resNode = new TreeNode {Text = resource.TelevisResourceCoordinates.FirstOrDefault()};
                    resNode.Nodes.Add(string.Empty, string.Format("Address INT: {0}", resource.ModbusRegistry), 8, 8);
                    // X4 pads to four uppercase hex digits, so register 300 shows as 0x012C.
                    resNode.Nodes.Add(string.Empty, string.Format("Address HEX: 0x{0:X4}", resource.ModbusRegistry), 8, 8);
                    resNode.Nodes.Add(string.Empty, string.Format("Format: {0}", resource.Format), 8, 8);
                    resNode.Tag = resource;
                    // Index 1 is the device icon, which stays as the fallback for any sub-type the
                    // switch below does not list.
                    resNode.SelectedImageIndex = resNode.ImageIndex = 1;
                    // Each listed sub-type picks its own icon: 6 command, 7 parameter write, 2
                    // alarm, 3 relays for parameter read, 4 analog, 5 state.
                    switch (resource.SubType) {
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.Command:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 6;
                            break;
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.ParameterWrite:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 7;
                            break;
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.Alaram:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 2;
                            break;
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.ParameterRead:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 3;
                            break;
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.SampledAnalog:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 4;
                            break;
                        case Go.BusinessObjects.ModbusTcpConfigurator.ResourceSubType.State:
                            resNode.SelectedImageIndex = resNode.ImageIndex = 5;
                            break;
                    }
                    devNode.Nodes.Add(resNode);
                }
                this.treeViewConfiguration.Nodes.Add(devNode);
            }
            this.treeViewConfiguration.EndUpdate();
        }
    }
}
