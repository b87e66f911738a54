/*
 * Loads an XML network file into a WinForms TreeView and reports which of three layouts it
 * recognised from the root element name. Controller-template and naming-rule files are built by
 * recursive XML walks that add one display node per recognised element. Configuration files are
 * built from the SiteDescriptor object model as interface, device, then
 * Resources/Commands/Parameters groups. Each leaf gets a composite Name: a kind prefix followed by
 * the ids joined by a separator. The static fields hold the current interface and device while
 * those keys are built. OrderResosurcesNodes can then regroup each device's resources by the type
 * number each loader stored in Tag.
 */
#region Using references

using System;
using System.Windows.Forms;
using System.Xml;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary;
using System.IO;
using System.Drawing;
using System.Collections;

#endregion

namespace Dalvato.Tools.LayoutDesigner
{
	/// <summary>
	/// Every member except FillTreeNodeWithXmlNode is static, so the fields below are shared by
	/// every tree filled through this class.
	/// </summary>
	public class TreeViewManager
	{
		#region Private Members

		/// <summary>
		/// Context for the item being built: interface and device values are written when their
		/// element or descriptor is read, then copied into the Name of every node built after them.
		/// They are never reset, so in the XML walk an element lacking an attribute keeps the
		/// previous element's value, even one from an earlier load.
		/// </summary>
		private static string interfaceId = string.Empty;
		private static string deviceAddress = string.Empty;
		private static string deviceAlias = string.Empty;
		private static string deviceName = string.Empty;
		private static string resourceAlias = string.Empty;
		private static string resourceCode = string.Empty;
		private static string resourceValueAndMu = string.Empty;
		private static string parameterLabel = string.Empty;
		private static string parameterName = string.Empty;
		private static string commandId = string.Empty;
		private static string commandName = string.Empty;

		#endregion

		#region Public Methods

		/// <summary>
		/// Clears tvNetwork, rebuilds it from one file and returns the kind found. The result is
		/// Nothing when the root name matches no kind, when no root element was read, or when an
		/// exception was shown before a kind was set. A null file name asks the user to pick a file
		/// first.
		/// </summary>
		public static NetworkLoadType FillTreeView(TreeView tvNetwork, string xmlFileName)
		{
			var networkLoadType = NetworkLoadType.Nothing;

			try
			{
				// Open the xmlFile if not defined
				if (xmlFileName == null)
				{
					xmlFileName = LayoutHelper.OpenXmlFileNameFromFileDialog(LayoutHelper.PATH_NETWORKS);
				}

				// Creates the XmlDocument
				var             serializer = new XmlDocument();
				// Passing true lets the reader detect the encoding from a byte order mark. A parse
				// error is only written to the console and does not stop the method; the root-name
				// checks then run on the document as it stands.
				using (var reader = new StreamReader(xmlFileName, true))
				{
					try
					{
						serializer.Load(reader);
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex);
					}
				}

// Load Xml to be ready
				var sd = SiteDescriptor.LoadFromFile(xmlFileName);

				// With Sorted on, added nodes would be inserted in text order rather than at the
				// end. The naming and template walks find each child's node by the index it was
				// added at, so insertion order must hold while filling.
				if (tvNetwork.Sorted)
				{
					tvNetwork.Sorted = false;
				}

				// Repainting is held until EndUpdate below, and Clear drops everything from the
				// previous load.
				tvNetwork.BeginUpdate();
				tvNetwork.Nodes.Clear();

				// Every builder attaches under this single root, and tvNetwork.Nodes[0] below
				// refers to this same node.
				var tvRootNode = new TreeNode
				{
					Name = LayoutHelper.TV_ROOT_NODE_NAME,
					Text = LayoutHelper.TV_ROOT_NODE_NAME
				};
				tvNetwork.Nodes.Add(tvRootNode);

				if (serializer.DocumentElement != null)
				{
					// The checks test containment on the lowercased name, in this order.
					// "controllerTemplates" gives controller templates and "networkNamingRules"
					// gives naming rules. "siteDescriptor" gives a configuration, but
					// "networkConfiguration" matches "network" first and is read as naming rules.
					var rootElementName = serializer.DocumentElement.Name.ToLowerInvariant();

					if (rootElementName.Contains("controller"))
					{
						networkLoadType = NetworkLoadType.ControllerTemplatesExport;
						LoadControllerTemplates(serializer.DocumentElement, tvNetwork.Nodes[0]);
					}
					else if (rootElementName.Contains("network"))
					{
						networkLoadType = NetworkLoadType.NetworkNamingRulesExport;
						LoadNetworkNaming(serializer.DocumentElement, tvNetwork.Nodes[0]);
						// Runs after the walk so the index-based placement is finished. It then
						// orders the siblings at every level alphabetically by text.
						tvNetwork.Sort();
					}
					else if (rootElementName.Contains("configuration") || rootElementName.Contains("sitedescriptor"))
					{
						networkLoadType = NetworkLoadType.CurrentConfigurationResponse;
						// This branch builds from the SiteDescriptor parsed from the same file,
						// not from the XmlDocument.
						LoadNetworkConfigurationSiteDescriptor(tvRootNode, sd);
					}
					else
					{
						// An unrecognised root leaves only the root node, relabelled as an error,
						// and the result stays Nothing.
						tvNetwork.Nodes[0].Text = ">> @error loading file !";
					}
				}

				tvNetwork.EndUpdate();

				serializer = null;
				Helper.CallGC();
			}
			catch (Exception exc)
			{
				// Any exception from the dialog, the reader or a builder ends here. The returned
				// kind is whatever was set before the failure.
				LayoutObjectsLibrary.EnvironmentHost.UIService.ShowError(exc);
			}

			return networkLoadType;
		}

		/// <summary>
		/// Expects the site-descriptor layout: root, then interfaces, then devices. Expands the
		/// root and each interface node, then re-sorts the children of each device's Resources
		/// group with ResourcesNodeComparer.
		/// </summary>
		public static void OrderResosurcesNodes(TreeView tvNetwork)
		{
// InterfaceId int nodes
			tvNetwork.Nodes[0].Expand();

			// DeviceAddress int nodes
			foreach (TreeNode interfaceTreeNode in tvNetwork.Nodes[0].Nodes)
			{
				interfaceTreeNode.Expand();
				for (int j = 0; j < interfaceTreeNode.Nodes.Count; j++)
				{
// ResourcesNodes
					var devNode = interfaceTreeNode.Nodes[j];
					// A device with no children has a null FirstNode; the exception this raises is
					// swallowed and the device is skipped. The site-descriptor loader adds
					// Resources first when it is present, so only the first child is checked.
					try
					{
// Checks if the first node contains the ResourcesNode
						if (devNode.FirstNode.Text == LayoutHelper.RESOURCES_NODE_TEXT)
						{
							tvNetwork.BeginUpdate();

							var resourcesNode                 = devNode.FirstNode;
							var collection                    = devNode.FirstNode.Nodes;
							var nodesArray                    = new TreeNode[collection.Count];
							collection.CopyTo(nodesArray, 0);
							// Groups by type number, then by text. An analog "Zone" (Tag 1) sorts
							// before a digital "Alarm" (Tag 2), and two analog nodes are ordered
							// by name.
							Array.Sort(nodesArray, new ResourcesNodeComparer());
							// A TreeNodeCollection cannot be sorted in place, so the sorted copy
							// replaces the children through Clear then AddRange.
							resourcesNode.Nodes.Clear();
							resourcesNode.Nodes.AddRange(nodesArray);
							tvNetwork.EndUpdate();
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Walks an XML configuration recursively, adding one tree node per recognised child and
		/// then descending into it. The i-th XML child is paired with inputTreeNode.Nodes[i], which
		/// holds only while inputTreeNode started empty and each child added exactly one node.
		/// </summary>
		private static void LoadNetworkConfiguration(XmlNode inputXmlNode, TreeNode inputTreeNode)
		{
			// A command with child elements gets its label here, before its arguments are walked;
			// a command with no children is labelled in the else branch below.
			if (inputXmlNode.Name.ToLowerInvariant().Equals("command") && inputXmlNode.HasChildNodes)
			{
				inputTreeNode.Text = GetFilteredCommandAttributes(inputXmlNode);
			}

			if (inputXmlNode.HasChildNodes)
			{
				var nodeList = inputXmlNode.ChildNodes;
				for (var i = 0; i < nodeList.Count; i++)
				{
					var xNode       = inputXmlNode.ChildNodes[i];
					var tagName     = xNode.Name.ToLowerInvariant();
					if (tagName.Equals("interface"))
					{
						var tn = new TreeNode();

						// The id attribute is required here: a missing one makes the indexer
						// return null and .Value throws.
						interfaceId = xNode.Attributes["id"].Value;
						tn.Name = interfaceId;
						tn.ImageIndex = 1;
						tn.Text = GetFilteredInterfaceAttributes(xNode);
						inputTreeNode.Nodes.Add(tn);
					}
					else if (tagName.Equals("device"))
					{
						var tn = new TreeNode();
						var theAddressAttribute = xNode.Attributes["address"];
						if (theAddressAttribute != null)
						{
							deviceAddress = theAddressAttribute.Value;
						}
						var theNameAttribute =   xNode.Attributes["name"];
						var theAliasAttribute =  xNode.Attributes["alias"];
						if (theNameAttribute != null)
						{
							if (theAliasAttribute == null)
							{
								deviceAlias = theNameAttribute.Value;
							}
							else
							{
								// Alias is used only when present and non-empty; otherwise name is
								// used. With name="Pump" alias="" the alias becomes "Pump". If
								// name is missing, the previous deviceAlias is kept even when
								// alias is set.
								deviceAlias = string.IsNullOrEmpty(theAliasAttribute.Value) ? theNameAttribute.Value : theAliasAttribute.Value;
							}
						}
						var theModelName = xNode.Attributes["modelName"];
						if (theModelName != null)
						{
							deviceName = theModelName.Value;
						}

						tn.ImageIndex = 2;
						tn.SelectedImageIndex = 2;
						// Five separator-joined fields: the device prefix, interface id, address,
						// alias and model. For interface 1, address 5, alias "Pump" and model "X",
						// that is the prefix followed by 1, 5, Pump and X.
						tn.Name = LayoutHelper.IS_DEVICE_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceAlias + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceName;
						tn.Text = GetFilteredDeviceAttributes(xNode);
						inputTreeNode.Nodes.Add(tn);
					}
					else if (tagName.Equals("resource"))
					{
						var tn = new TreeNode();
						var tnIndex = -1;

						var theCodeAttribute = xNode.Attributes["id"];
						if (theCodeAttribute != null)
						{
							resourceCode = theCodeAttribute.Value;
						}
						
						var theNameAttribute = xNode.Attributes["name"];
						var theAliasAttribute = xNode.Attributes["alias"];
						if (theNameAttribute != null)
						{
							if (theAliasAttribute == null)
							{
								resourceAlias = theNameAttribute.Value;
							}
							else
							{
								resourceAlias = string.IsNullOrEmpty(theAliasAttribute.Value)
									? theNameAttribute.Value
									: theAliasAttribute.Value;
							}
						}

						var theMuAttribute = xNode.Attributes["measurementUnit"];
						if (theMuAttribute != null)
						{
							resourceValueAndMu = theMuAttribute.Value;
						}

						var theTypeAttribute = xNode.Attributes["type"];
						if (theTypeAttribute != null)
						{
							// The first matching word wins, checked in this order, and sets image
							// 3 to 6 and Tag 1 to 4. A type of "digitalAlarm" contains "digital"
							// before "alarm" is tested, so it gets image 4 and Tag 2.
							if (theTypeAttribute.Value.ToLowerInvariant().Contains("analog"))
							{
								tnIndex = 3;
								tn.Tag = 1;
							}
							else if (theTypeAttribute.Value.ToLowerInvariant().Contains("digital"))
							{
								tnIndex = 4;
								tn.Tag = 2;
							}
							else if (theTypeAttribute.Value.ToLowerInvariant().Contains("status"))
							{
								tnIndex = 5;
								tn.Tag = 3;
							}
							else if (theTypeAttribute.Value.ToLowerInvariant().Contains("alarm"))
							{
								tnIndex = 6;
								tn.Tag = 4;
							}
						}

						// A type matching none of the words, or no type attribute, leaves image -1
						// and Tag null. ResourcesNodeComparer then orders such a node by text
						// alone.
						tn.ImageIndex = tnIndex;
						tn.SelectedImageIndex = tnIndex;
						tn.Name = LayoutHelper.IS_RESOURCE_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          resourceCode + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          resourceAlias + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          resourceValueAndMu;
						inputTreeNode.Nodes.Add(tn);
					}
					else if (tagName.Equals("parameter"))
					{
						var tn = new TreeNode();

						var theParameterAttribute = xNode.Attributes["label"];
						if (theParameterAttribute != null)
						{
							parameterLabel = theParameterAttribute.Value;
						}
						var theNameAttribute = xNode.Attributes["name"];
						if (theNameAttribute != null)
						{
							parameterName = theNameAttribute.Value;
						}

						tn.ImageIndex = 8;
						tn.SelectedImageIndex = 8;
						tn.Name = LayoutHelper.IS_PARAMETER_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          parameterLabel + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          parameterName;
						inputTreeNode.Nodes.Add(tn);
					}
					else if (tagName.Equals("command"))
					{
						var tn = new TreeNode();

						var theCommandIdAttribute = xNode.Attributes["id"];
						if (theCommandIdAttribute != null)
						{
							commandId = theCommandIdAttribute.Value;
						}
						var theCommandNameAttribute = xNode.Attributes["name"];
						if (theCommandNameAttribute != null)
						{
							commandName = theCommandNameAttribute.Value;
						}

						tn.ImageIndex = 7;
						tn.SelectedImageIndex = 7;
						tn.Name = LayoutHelper.IS_COMMAND_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          commandId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						          commandName;
						inputTreeNode.Nodes.Add(tn);
					}
					else if (tagName.Equals("interfaces") ||
					         tagName.Equals("devices") ||
					         tagName.Equals("resources") ||
					         tagName.Equals("commands") ||
					         tagName.Equals("argument") ||
							 tagName.Equals("parameters"))
					{
						// Grouping elements get a plain node labelled with the tag name; their own
						// children are filled by the recursive call below.
						inputTreeNode.Nodes.Add(new TreeNode(xNode.Name));
					}

					// The node for child i is taken by position, then the walk descends into it
					// with the same shared context fields.
					var particolarTreeNode = inputTreeNode.Nodes[i];
					LoadNetworkConfiguration(xNode, particolarTreeNode);
				}
			}
			else
			{
				// Leaf elements only relabel the node their parent already added; leaf interfaces
				// and devices keep the label set when they were created.
				var tagName = inputXmlNode.Name.ToLowerInvariant();
				if (tagName.Equals("resource"))
				{
					inputTreeNode.Text = GetFilteredResourceAttributes(inputXmlNode);
				}
				else if (tagName.Equals("command"))
				{
					inputTreeNode.Text = GetFilteredCommandAttributes(inputXmlNode);
				}
				else if (tagName.Equals("argument"))
				{
					inputTreeNode.Name = "argument";
					inputTreeNode.Text = GetFilteredCommandArgumentAttributes(inputXmlNode);
				}
				else if (tagName.Equals("parameter"))
				{
					inputTreeNode.Text = GetFilteredParameterArgumentAttributes(inputXmlNode);
				}
			}
		}
		/// <summary>
		/// Builds interface, device, then Resources/Commands/Parameters nodes from the descriptor
		/// objects. Each group node is added only when it has children, always in the order
		/// Resources, Commands, Parameters. OrderResosurcesNodes relies on Resources being a
		/// device's first child.
		/// </summary>
		private static void LoadNetworkConfigurationSiteDescriptor(TreeNode inputTreeNode, SiteDescriptor sd)
		{
			// Enumerates Interfaces
			foreach (var interfaceDescriptor in sd.Interfaces)
			{
				var tn = new TreeNode();
				// Set before the inner loops so that every device, resource, command and parameter
				// key under this interface carries its id.
				interfaceId = interfaceDescriptor.Id.ToString();
				tn.Name = interfaceId;
				tn.ImageIndex = 1;
				tn.Text = $@"{LayoutHelper.TV_ROOT_INTERFACE_NAME} ""{interfaceDescriptor.Name}"" ";

				tn.Expand();

				foreach (var deviceDescriptor in interfaceDescriptor.Devices)
				{
					var tnDevice = new TreeNode();
					deviceAddress = deviceDescriptor.Address.ToString();
					// The key falls back to Name when Alias or ModelName is null or empty.
					deviceAlias = !string.IsNullOrEmpty(deviceDescriptor.Alias) ? deviceDescriptor.Alias : deviceDescriptor.Name;
					deviceName = !string.IsNullOrEmpty(deviceDescriptor.ModelName) ? deviceDescriptor.ModelName : deviceDescriptor.Name;

					tnDevice.ImageIndex = 2;
					tnDevice.SelectedImageIndex = 2;
					tnDevice.Name = LayoutHelper.IS_DEVICE_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
					                interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
					                deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
					                deviceAlias + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
					                deviceName;

					// The label uses a three-step fallback: Alias, then Name, then ModelName. It
					// is built separately from the key fields above.
					tnDevice.Text = $@"{LayoutHelper.TV_ROOT_DEVICE_NAME} ""{deviceAddress}"" ""{(!string.IsNullOrEmpty(deviceDescriptor.Alias) ? deviceDescriptor.Alias : !string.IsNullOrEmpty(deviceDescriptor.Name) ? deviceDescriptor.Name : deviceDescriptor.ModelName)}"" ";

					var rn = new TreeNode();
					rn.Text = LayoutHelper.RESOURCES_NODE_TEXT;

					var tnIndex = -1;

					// Enumerates Resources
					foreach (var resourceDescriptor in deviceDescriptor.Resources)
					{
						var tnResource = new TreeNode($@"""{resourceDescriptor.Name}""");

						resourceAlias = !string.IsNullOrEmpty(resourceDescriptor.Alias) ? resourceDescriptor.Alias : resourceDescriptor.Name;
						resourceCode = resourceDescriptor.IdAsString;
						resourceValueAndMu = resourceDescriptor.MeasurementUnit;

						// Applies the same word-to-image and word-to-Tag mapping as the XML walk,
						// tested on the name of the resource's Type.
						if (resourceDescriptor.Type.ToString().ToLowerInvariant().Contains("analog"))
						{
							tnIndex = 3;
							tnResource.Tag = 1;
						}
						else if (resourceDescriptor.Type.ToString().ToLowerInvariant().Contains("digital"))
						{
							tnIndex = 4;
							tnResource.Tag = 2;
						}
						else if (resourceDescriptor.Type.ToString().ToLowerInvariant().Contains("status"))
						{
							tnIndex = 5;
							tnResource.Tag = 3;
						}
						else if (resourceDescriptor.Type.ToString().ToLowerInvariant().Contains("alarm"))
						{
							tnIndex = 6;
							tnResource.Tag = 4;
						}

						tnResource.ImageIndex = tnIndex;
						tnResource.SelectedImageIndex = tnIndex;
						tnResource.Name = LayoutHelper.IS_RESOURCE_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						                  interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						                  deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						                  resourceCode + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						                  resourceAlias + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						                  resourceValueAndMu;

						// The quoted name given to the constructor is replaced by the alias, or by
						// the name when the alias is empty.
						tnResource.Text = resourceAlias;
						rn.Nodes.Add(tnResource);
					}

					if (rn.Nodes.Count > 0)
						tnDevice.Nodes.Add(rn);

					// Enumerates Resources

					var cn = new TreeNode();
					cn.Text = LayoutHelper.COMMANDS_NODE_TEXT;

					// Enumerates Commands
					foreach (var commandDescriptor in deviceDescriptor.Commands)
					{
						var tnCmd = new TreeNode();
						commandId = commandDescriptor.IdAsString;
						commandName = commandDescriptor.Name;

						tnCmd.ImageIndex = 7;
						tnCmd.SelectedImageIndex = 7;
						tnCmd.Name = LayoutHelper.IS_COMMAND_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						             interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						             deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						             commandId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
						             commandName;

						tnCmd.Text = $@"""{commandId}"" ""{commandName}"" ";

						// Enumerates Commands Arguments
						foreach (var argumentDescriptor in commandDescriptor.Arguments)
						{
							var an = new TreeNode();

							// Argument nodes carry no Name key and no image; they only display the
							// id and value type.
							an.Text = $@"{LayoutHelper.TV_ROOT_COMMANDS_ARGUMENT_NAME} id:""{argumentDescriptor.Id}"" valueType:""{argumentDescriptor.ValueTypeAsText}"" ";

							tnCmd.Nodes.Add(an);
						}

						cn.Nodes.Add(tnCmd);
					}

					if (cn.Nodes.Count > 0)
						tnDevice.Nodes.Add(cn);

// Enumerates Commands

					var pn = new TreeNode();
					pn.Text = LayoutHelper.PARAMETERS_NODE_TEXT;

					// Enumerates Parameters
					foreach (var parameterDescriptor in deviceDescriptor.Parameters)
					{
						var tnPar = new TreeNode();
						parameterLabel = parameterDescriptor.Label;
						parameterName = parameterDescriptor.Name;

						tnPar.ImageIndex = 8;
						tnPar.SelectedImageIndex = 8;
						tnPar.Name = LayoutHelper.IS_PARAMETER_SENDER_DRAGDROP + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
										 interfaceId + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
										 deviceAddress + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
										 parameterLabel + LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR +
										 parameterName;

						tnPar.Text = $@"""{parameterLabel}"" ""{parameterName}"" ";

						pn.Nodes.Add(tnPar);
					}

					if (pn.Nodes.Count > 0)
						tnDevice.Nodes.Add(pn);
					// Enumerates Parameters

					tn.Nodes.Add(tnDevice);
				}

				inputTreeNode.Nodes.Add(tn);
			}
		}

		/// <summary>
		/// Gives the interface label followed by the quoted name attribute. A missing name
		/// attribute throws, and the exception reaches the caller.
		/// </summary>
		private static string GetFilteredInterfaceAttributes(XmlNode xmlNode)
		{
			var attributeString = LayoutHelper.TV_ROOT_INTERFACE_NAME;
			try
			{
				var theNameAttribute = xmlNode.Attributes["name"];
				attributeString = $@"{LayoutHelper.TV_ROOT_INTERFACE_NAME} ""{theNameAttribute.Value}"" ";
			}
			catch (Exception)
			{
				throw;
			}
			return attributeString;
		}

		/// <summary>
		/// The address attribute is required. The label then adds alias, falling back to name, and
		/// uses modelName only when name is absent. For address "5" and name "Pump", the label is
		/// the device label, then "5", a double space and "Pump", each part quoted.
		/// </summary>
		private static string GetFilteredDeviceAttributes(XmlNode xmlNode)
		{
			var attributeCollection = xmlNode.Attributes;

			var theAddressAttribute = attributeCollection["address"];
			var attributeString = $@"{LayoutHelper.TV_ROOT_DEVICE_NAME} ""{theAddressAttribute.Value}"" ";

			var theNameAttribute = attributeCollection["name"];
			var theAliasAttribute = attributeCollection["alias"];
			var nameValue = string.Empty;
			if (theNameAttribute != null)
			{
				if (theAliasAttribute == null)
				{
					nameValue = theNameAttribute.Value;
				}
				else
				{
					nameValue = string.IsNullOrEmpty(theAliasAttribute.Value) ? theNameAttribute.Value : theAliasAttribute.Value;
				}
			}
			else
			{
				nameValue = attributeCollection["modelName"].Value;
			}
			attributeString = $@"{attributeString} ""{nameValue}"" ";

			return attributeString;
		}

		/// <summary>
		/// Returns only the quoted alias or name, with a leading space. With no name attribute the
		/// result is a pair of empty quotes, even when alias is present.
		/// </summary>
		private static string GetFilteredResourceAttributes(XmlNode xmlNode)
		{
			var attributeString = string.Empty;

			var attributeCollection = xmlNode.Attributes;

			var theNameAttribute = attributeCollection["name"];
			var theAliasAttribute = attributeCollection["alias"];
			var nameValue = string.Empty;
			if (theNameAttribute != null)
			{
				if (theAliasAttribute == null)
				{
					nameValue = theNameAttribute.Value;
				}
				else
				{
					nameValue = string.IsNullOrEmpty(theAliasAttribute.Value)
						? theNameAttribute.Value
						: theAliasAttribute.Value;
				}
			}

			attributeString = $@"{attributeString} ""{nameValue}"" ";

			return attributeString;
		}

		/// <summary>
		/// Appends the quoted id and then the quoted name, each only when present. With both
		/// missing the result is empty.
		/// </summary>
		private static string GetFilteredCommandAttributes(XmlNode xmlNode)
		{
			var attributeString = string.Empty;
			try
			{
				var attributeCollection = xmlNode.Attributes;

				var theIdAttribute = attributeCollection["id"];
				if (theIdAttribute != null)
				{
					attributeString = $@"{attributeString} ""{theIdAttribute.Value}"" ";
				}

				var theNameAttribute = attributeCollection["name"];
				if (theNameAttribute != null)
				{
					attributeString = $@"{attributeString} ""{theNameAttribute.Value}"" ";
				}
			}
			catch (Exception)
			{
				throw;
			}
			return attributeString;
		}

		/// <summary>
		/// Lists every attribute in document order. id="1" valueType="int" gives [Argument] id:"1"
		/// valueType:"int" with a trailing space.
		/// </summary>
		private static string GetFilteredCommandArgumentAttributes(XmlNode xmlNode)
		{
			var attributeString = "[Argument] ";
			var attributeCollection = xmlNode.Attributes;

			foreach (XmlAttribute item in attributeCollection)
			{
				attributeString += $@"{item.Name}:""{item.Value}"" ";
			}

			return attributeString;
		}

		/// <summary>
		/// Same layout as the command label, using label in place of id.
		/// </summary>
		private static string GetFilteredParameterArgumentAttributes(XmlNode xmlNode)
		{
			var attributeString = string.Empty;
			try
			{
				var attributeCollection = xmlNode.Attributes;

				var theIdAttribute = attributeCollection["label"];
				if (theIdAttribute != null)
				{
					attributeString = $@"{attributeString} ""{theIdAttribute.Value}"" ";
				}

				var theNameAttribute = attributeCollection["name"];
				if (theNameAttribute != null)
				{
					attributeString = $@"{attributeString} ""{theNameAttribute.Value}"" ";
				}
			}
			catch (Exception)
			{
				throw;
			}
			return attributeString;
		}

		/// <summary>
		/// Recursive walk of a controller-template file, with case-sensitive element names.
		/// Container elements add a node named after the tag, and a template adds its description
		/// node. Elements matching no case add nothing, so their children land under the parent's
		/// node.
		/// </summary>
		private static void LoadControllerTemplates(XmlNode inputXmlNode, TreeNode inputTreeNode)
		{
			if (inputXmlNode.HasChildNodes)
			{
				var nodeList = inputXmlNode.ChildNodes;
				for (var i = 0; i < nodeList.Count; i++)
				{
					var xNode = inputXmlNode.ChildNodes[i];
					var addedAt = inputTreeNode.Nodes.Count;

					if (xNode.Name.Equals("controllerTemplates") ||
						xNode.Name.Equals("settings") ||
						xNode.Name.Equals("controllerTemplateSetting"))
					{
						inputTreeNode.Nodes.Add(new TreeNode(xNode.Name));
					}

					if (xNode.Name.Equals("controllerTemplate"))
					{
						SetNodeWithAttribute(xNode, inputTreeNode, "description");
					}

					// The child's own node is the first one it added; a "controllerTemplate" without a
					// description adds none, so its children go under this node.
					var particolarTreeNode = addedAt < inputTreeNode.Nodes.Count ? inputTreeNode.Nodes[addedAt] : inputTreeNode;
					LoadControllerTemplates(xNode, particolarTreeNode);
				}
			}
			else
			{
				// A setting with no children adds its id and alias as child nodes of the node
				// already created for it. Empty values are skipped.
				if (inputXmlNode.Name.Equals("controllerTemplateSetting"))
				{
					SetNodeWithAttribute(inputXmlNode, inputTreeNode, "id");
					SetNodeWithAttribute(inputXmlNode, inputTreeNode, "alias");
				}
			}
		}

		/// <summary>
		/// Same placement rule as LoadControllerTemplates for naming-rule files. Rule settings are
		/// tinted light blue and controller-template settings light green. FillTreeView sorts the
		/// result alphabetically afterwards, so colours, not order, set these nodes apart.
		/// </summary>
		private static void LoadNetworkNaming(XmlNode inputXmlNode, TreeNode inputTreeNode)
		{
			if (inputXmlNode.HasChildNodes)
			{
				var nodeList = inputXmlNode.ChildNodes;
				for (var i = 0; i < nodeList.Count; i++)
				{
					var xNode = inputXmlNode.ChildNodes[i];
					var addedAt = inputTreeNode.Nodes.Count;
					if (xNode.Name.Equals("networkNamingRules") ||
						xNode.Name.Equals("settings") ||
						xNode.Name.Equals("controllerTemplateSetting"))
					{
						inputTreeNode.Nodes.Add(new TreeNode(xNode.Name));
					}
					else if (xNode.Name.Equals("networkNamingRule"))
					{
						SetNodeWithAttribute(xNode, inputTreeNode, "description");
					}
					else if (xNode.Name.Equals("networkNamingRuleSetting"))
					{
						var anApplicationNode = new TreeNode();
						anApplicationNode.BackColor = Color.LightBlue;
						anApplicationNode.Name = xNode.Name;
						anApplicationNode.Text = xNode.Name;
						inputTreeNode.Nodes.Add(anApplicationNode);
					}
					else if (xNode.Name.Equals("controllerTemplateSettings"))
					{
						// After the green node, the alias and address of the enclosing element are
						// added as its siblings; the address node is tinted yellow. Children of
						// this element still go under the green node, because it was added first.
						var anApplicationNode = new TreeNode();
						anApplicationNode.BackColor = Color.LightGreen;
						anApplicationNode.Name = xNode.Name;
						anApplicationNode.Text = xNode.Name;
						inputTreeNode.Nodes.Add(anApplicationNode);

						// Aggiungi alsa e device address
						SetNodeWithAttribute(xNode.ParentNode, inputTreeNode, "alias");
						SetNodeWithAttribute(xNode.ParentNode, inputTreeNode, "address");
					}

					// The child's own node is the first one it added ("controllerTemplateSettings" adds
					// up to two attribute nodes after its own); a child that added none, such as a
					// rule without a description, has its children go under this node.
					var particolarTreeNode = addedAt < inputTreeNode.Nodes.Count ? inputTreeNode.Nodes[addedAt] : inputTreeNode;
					LoadNetworkNaming(xNode, particolarTreeNode);
				}
			}
			else
			{
				if (inputXmlNode.Name.Equals("controllerTemplateSetting"))
				{
					SetNodeWithAttribute(inputXmlNode, inputTreeNode, "id");
					SetNodeWithAttribute(inputXmlNode, inputTreeNode, "alias");
				}
			}
		}

		/// <summary>
		/// Adds one child per attribute whose name equals attributeValueKey and whose value is
		/// non-empty. alias="Kitchen" gives "[alias]&lt;Kitchen&gt; ", and an address node is
		/// coloured yellow.
		/// </summary>
		private static void SetNodeWithAttribute(XmlNode inputXmlNode, TreeNode inputTreeNode, string attributeValueKey)
		{
			foreach (XmlAttribute att in inputXmlNode.Attributes)
			{
				if (att.Name.Equals(attributeValueKey) && !string.IsNullOrEmpty(att.Value))
				{
					var containerTreeNode = new TreeNode();
					containerTreeNode.Text = $@"[{att.Name}]<{att.Value}> ";
					if (attributeValueKey.Equals("address"))
					{
						containerTreeNode.BackColor = Color.Yellow;
					}
					inputTreeNode.Nodes.Add(containerTreeNode);
				}
			}
		}

		/// <summary>
		/// Mirrors any XML subtree: one node per child, labelled with its tag name. A node with no
		/// children is relabelled with its full markup, so &lt;a&gt;5&lt;/a&gt; becomes node "a"
		/// with a child labelled 5.
		/// </summary>
		private void FillTreeNodeWithXmlNode(XmlNode inputXmlNode, TreeNode inputTreeNode)
		{
			if (inputXmlNode.HasChildNodes)
			{
				var nodeList = inputXmlNode.ChildNodes;
				for (var i = 0; i < nodeList.Count; i++)
				{
					var xNode = inputXmlNode.ChildNodes[i];
					inputTreeNode.Nodes.Add(new TreeNode(xNode.Name));
					// Indexing by i is valid only when inputTreeNode had no children before the
					// loop.
					var tNode = inputTreeNode.Nodes[i];
					FillTreeNodeWithXmlNode(xNode, tNode);
				}
			}
			else
			{
				inputTreeNode.Text = inputXmlNode.OuterXml;
			}
		}
		#endregion
	}

	/// <summary>
	/// Orders resource nodes by the type number stored in Tag (1 analog, 2 digital, 3 status, 4
	/// alarm), then by text. The Tags must be int values when both are set.
	/// </summary>
	public class ResourcesNodeComparer : IComparer
	{
	   #region IComparer Members

		public int Compare(object x, object y)
		{
			var a = x as TreeNode;
			var b = y as TreeNode;
			// Both Tags must be set for the type to count; when either is null, only the text
			// decides.
			if (a.Tag != null && b.Tag != null)
			{
				if (((int)a.Tag).CompareTo((int)b.Tag) != 0)
					return string.Compare(a.Tag.ToString(), b.Tag.ToString());
				return string.Compare(a.Text, b.Text);
			}
			return string.Compare(a.Text, b.Text);
		}

		#endregion
	}
   
}
