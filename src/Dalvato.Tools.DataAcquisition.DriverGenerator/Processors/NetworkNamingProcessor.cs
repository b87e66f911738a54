namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using System.Collections.Generic;
    using System.Xml;
    using App.DriverExport;
    using Common;
    using Excel;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Constants.Enums.Legacy;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;

    /// <summary>
    /// Processor which actually writes the network naming information
    /// </summary>
    public class NetworkNamingProcessor : DriverBuilderProcessor
    {
        /// <summary>
        /// Instantiates a NetworkNamingProcessor
        /// </summary>
        public NetworkNamingProcessor( )
        {
        }

        /// <summary>
        /// The implementation to run the processor
        /// </summary>
        /// <param name="sheetCollection">
        /// The collection of sheets, handed by reference to the processors trees of processing o
        /// </param>
        /// <param name="driver">
        /// The computed driver object resulting from computation in processors if applicable
        /// </param>
        /// <returns>
        /// True if successful and runs the next processor, false to abort
        /// </returns>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection,
                                 ref Driver driver)
        {
            // get an xmldocument of the network nominal file
            XmlDocument document = GetNamingDocument(driver);
            
            // an error will be generated to details the problem
            if (document == null)
            {
                // GetNamingDocument has already added an error notification before returning null,
                // so none is added here.
                return false;
            }

            // The path is built by plain concatenation, so AutoDriverDirectory and the
            // string-table pieces must already carry any separators and the file extension.
            var filename = CompilerConfiguration.AutoDriverDirectory +
                           StringTable.ReadString(654) + driver.Anagraphics.OriginalFilename +
                           StringTable.ReadString(19405);

            // Any failure to write the file, such as a missing directory or a locked file, ends
            // the run with false and no notification is added here.
            try
            {
                document.Save(filename);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the naming configuration as an XmlDocument
        /// </summary>
        /// <param name="driver">
        /// The driver to obtain it from
        /// </param>
        /// <returns>
        /// The XmlDocument with embedded networkconfig XML or null on error
        /// </returns>
        private XmlDocument GetNamingDocument(Driver driver)
        {
            XmlDocument document = new XmlDocument();

            // build administration root
            XmlElement administrationNode = BuildAdministrationNode(driver, document);
            // The identity node is required: a null here means a resource or its id was missing,
            // and the whole document is abandoned.
            XmlElement advDevAdminNode = BuildIdentityNode(driver, document);
            if (advDevAdminNode == null)
            {
                Common.Error error = new Common.Error(StringTable.ReadString(19442));
                AddNotification(error);
                return null;
            }
            // Children are appended to the administration root before the root itself is attached
            // to the document, so the order of sections in the file follows the order of these
            // calls.
            XmlNode advdevadmin = administrationNode.AppendChild(advDevAdminNode);

            // build command vocabulary, added only when available
            XmlElement advIdentityNode = BuildCommandVocabularyNode(driver, document);
            // A null command vocabulary means some command lacked an id; that section is then left
            // out silently rather than failing the document.
            if (advIdentityNode != null)
            {
                XmlNode advidentity = administrationNode.AppendChild(advIdentityNode);
            }

            // build parameters node
            XmlElement netInputNode = BuildNetInputNode(driver, document);
            // Parameters are required like identities; one parameter without an id aborts the
            // document.
            if (netInputNode == null)
            {
                Common.Error error = new Common.Error(StringTable.ReadString(19576));
                AddNotification(error);
                return null;
            }
            XmlNode netInput = administrationNode.AppendChild(netInputNode);

            // link the adiminstrative root node to the document
            XmlNode networkConfig = document.AppendChild(administrationNode);

            // return the document encapsulating the networkconfig root element
            return document;
        }

        /// <summary>
        /// Uses the driver information to construct an appropriate network mnemocode
        /// </summary>
        /// <param name="driver">
        /// The driver to construct it from
        /// </param>
        /// <param name="document">
        /// The document to populate
        /// </param>
        /// <returns>
        /// XmlElement to be added to the overarching document
        /// </returns>
        private XmlElement BuildAdministrationNode(Driver driver, XmlDocument document)
        {
            // advdevadmin
            XmlElement advdevadmin = document.CreateElement(StringTable.ReadString(17491));

            // mnemocode
            XmlNode mnemocode = advdevadmin.AppendChild(document.CreateTextNode(StringTable.ReadString(19712)));

            // add sensors to mnemocode list
            string description = string.Empty;
            // Instrument names are joined with a separator placed only between items, so two
            // instruments give "A" + separator + "B" with no leading or trailing separator; with
            // no instruments the description stays empty.
            foreach (var item in driver.Anagraphics.AnagraphicLookup.Keys)
            {
                var anagraphic = driver.Anagraphics.AnagraphicLookup[item];

                if (!string.IsNullOrEmpty(description))
                {
                    description += StringTable.ReadString(19723);
                }

                description += anagraphic.InstrumentName;
            }

            // description
            XmlElement descriptionNode = document.CreateElement(StringTable.ReadString(19726));
            descriptionNode.AppendChild(document.CreateTextNode(description));

            // label
            XmlElement advdevadminLabel = document.CreateElement(StringTable.ReadString(19743));
            // The label reuses the same joined instrument list as the description.
            XmlNode advadminLabel = advdevadminLabel.AppendChild(document.CreateTextNode(description));

            // advdevadmin structure
            XmlElement advdevadminroot = document.CreateElement(StringTable.ReadString(19762));
            XmlNode advidentitycodes = advdevadminroot.AppendChild(advdevadmin);
            XmlNode descriptionnode = advdevadminroot.AppendChild(descriptionNode);
            XmlNode advAdminLabel = advdevadminroot.AppendChild(advdevadminLabel);

            return advdevadminroot;
        }

        /// <summary>
        /// Uses the driver information to construct an identity administration node
        /// </summary>
        /// <param name="driver">
        /// The driver to construct it from
        /// </param>
        /// <param name="document"></param>
        /// <returns></returns>
        private XmlElement BuildIdentityNode(Driver driver, XmlDocument document)
        {
            // root
            XmlElement advIdentity = document.CreateElement(StringTable.ReadString(19775));
            
            // add responses from autoacquisition section
            foreach (var knvp in driver.AutoAcquisitionBody.Resources.Keys)
            {
                var resource = driver.AutoAcquisitionBody.Resources[knvp];

                // One incomplete resource discards every entity built so far, because null is
                // returned instead of a partial node.
                if (resource == null || resource.ResourceId == null)
                {
                    return null;
                }

                var labelInformation = resource.Description;
                var label = resource.Label;
                var resourceId = resource.ResourceId.ResourceId;
                var resourceType = resource.ResourceType;

                AddIdentityEntity(document, advIdentity, labelInformation, label, resourceId,
                                  resourceType);
            }


            // do networktype, only appears in network drivers
            AddIdentityEntity(document, advIdentity,
                              new DictionaryEntry(StringTable.ReadString(19794), null),
                              StringTable.ReadString(19811),
                              new ResourceId(StringTable.ReadString(19794), new int?( ), null),
                              ResourceType.PrimitiveType);

            return advIdentity;
        }

        /// <summary>
        /// Adds an advidentity element to the passed XmlElement
        /// </summary>
        /// <param name="document">
        /// The XmlElement to work within
        /// </param>
        /// <param name="advIdentity">
        /// The administration identity node to add it to
        /// </param>
        /// <param name="description">
        /// The description entry
        /// </param>
        /// <param name="label">
        /// The label text value
        /// </param>
        /// <param name="resourceId">
        /// The ResourceId of the internal memory location referenced
        /// </param>
        /// <param name="resourceType">
        /// The resource type of the accessed identification value
        /// </param>
        private void AddIdentityEntity(XmlDocument document, XmlElement advIdentity,
                                       DictionaryEntry description, string label,
                                       ResourceId resourceId, ResourceType resourceType)
        {
            var text = string.Empty;

            // With no dictionary processor, or no string found for the entry, the description text
            // stays empty rather than null, so the text node is still written.
            if (DictionaryProcessor != null)
            {
                var textFormat =
                    DictionaryProcessor.GetString(description.Entry, StringTable.ReadString(19818));

                if (textFormat != null)
                {
                    if (description.Index == null)
                    {
                        text = textFormat;
                    }
                    else
                    {
                        // When the entry has an index it fills the {0} placeholder of the
                        // localized format, e.g. a format "Channel {0}" with index 3 gives
                        // "Channel 3".
                        text = string.Format(textFormat, description.Index.Value);
                    }
                }
            }

            XmlElement txd = document.CreateElement(StringTable.ReadString(19726));
            XmlNode textattr =
                txd.AppendChild(document.CreateTextNode(text));

            XmlElement labelRoot = document.CreateElement(StringTable.ReadString(19743));
            XmlNode labelattr =
                labelRoot.AppendChild(document.CreateTextNode(label));
            XmlElement labelSource = document.CreateElement(StringTable.ReadString(19839));
            XmlNode labelText =
                labelSource.AppendChild(document.CreateTextNode(StringTable.ReadString(2524)));

            XmlElement advEntityName = document.CreateElement(StringTable.ReadString(19860));
            // The id and type attributes are written only when a resource id is given; the child
            // elements are added either way.
            if (resourceId != null)
            {
                // write the resource id attribute
                advEntityName.SetAttribute(StringTable.ReadString(19877),
                                           resourceId.ToString());
                advEntityName.SetAttribute(StringTable.ReadString(19886),
                                           resourceType.ToString());
            }

            // compile entities
            XmlNode advtext = advEntityName.AppendChild(txd);
            XmlNode advlabel = advEntityName.AppendChild(labelRoot);
            XmlNode advfamilycode = advEntityName.AppendChild(labelSource);

            // compile advidentity structure
            XmlNode adventityname = advIdentity.AppendChild(advEntityName);
        }

        /// <summary>
        /// Uses the driver information to construct an administration primitive node
        /// </summary>
        /// <param name="driver">
        /// The driver to construct it from
        /// </param>
        /// <param name="document">
        /// The document to populate
        /// </param>
        /// <returns>
        /// XmlElement to be cast back for netinput
        /// </returns>
        private XmlElement BuildNetInputNode(Driver driver, XmlDocument document)
        {
            // root
            XmlElement netInput = document.CreateElement(StringTable.ReadString(19895));

            // add involved parameters from autoacquisition section
            foreach (var knvp in driver.ParametersBody.Parameters.Keys)
            {
                var parameter = driver.ParametersBody.Parameters[knvp];

                // As with resources, one parameter without an id makes the whole parameters node
                // null.
                if (parameter == null || parameter.ResourceId == null)
                {
                    return null;
                }

                var label = parameter.Label;
                var resourceId = parameter.ResourceId.ResourceId;
                var description = parameter.Description;

                AddPrimitiveEntity(document, netInput, label, resourceId, description);
            }

            return netInput;
        }

        /// <summary>
        /// Adds a primitivent element to the passed XmlElement
        /// </summary>
        /// <param name="document">
        /// The XmlDocument to work within
        /// </param>
        /// <param name="netInput">
        /// The XmlElement to add it to
        /// </param>
        /// <param name="label">
        /// The label of the primitive
        /// </param>
        /// <param name="resourceId">
        /// The logical internal resource id underpinning the primitive
        /// </param>
        /// <param name="description">
        /// The descriptive entry
        /// </param>
        private void AddPrimitiveEntity(XmlDocument document, XmlElement netInput,
                                        string label, ResourceId resourceId,
                                        DictionaryEntry description)
        {
            var text = string.Empty;

            if (DictionaryProcessor != null)
            {
                var textFormat =
                    DictionaryProcessor.GetString(description.Entry, StringTable.ReadString(19818));

                if (textFormat != null)
                {
                    if (description.Index == null)
                    {
                        text = textFormat;
                    }
                    else
                    {
                        text = string.Format(textFormat, description.Index.Value);
                    }
                }
            }

            XmlElement primitivent = document.CreateElement(StringTable.ReadString(19916));
            // Both id and label are needed for any attribute; otherwise an empty element is still
            // appended, which keeps one element per parameter.
            if (resourceId != null && label != null)
            {
                // assign attributes
                primitivent.SetAttribute(StringTable.ReadString(19877), resourceId.ToString());
                primitivent.SetAttribute(StringTable.ReadString(19935), label);
                primitivent.SetAttribute(StringTable.ReadString(19946), text);
            }

            XmlNode clientInputEntity =
                netInput.AppendChild(primitivent);
        }

        /// <summary>
        /// Uses the driver information to construct a command mnemocode node
        /// </summary>
        /// <param name="driver">
        /// The driver to construct it from
        /// </param>
        /// <param name="document">
        /// The xml handle to write to
        /// </param>
        /// <returns>
        /// The XmlElement to set the command node
        /// </returns>
        private XmlElement BuildCommandVocabularyNode(Driver driver, XmlDocument document)
        {
            // root
            XmlElement commandVocabulary = document.CreateElement(StringTable.ReadString(19969));

            // add responses from autoacquisition section
            foreach (var knvp in driver.AutoAcquisitionBody.NetCommands.Keys)
            {
                var command = driver.AutoAcquisitionBody.NetCommands[knvp];

                // A command without an id drops the entire command vocabulary, not just that
                // command.
                if (command == null || command.ResourceId == null)
                {
                    return null;
                }

                // The command is written by the string form of its resource id.
                var format = command.ResourceId.ToString( );
                var description = command.Description;

                AddCommandEntity(document, commandVocabulary, format, description);
            }

            return commandVocabulary;
        }

        /// <summary>
        /// Adds a command element to the passed XmlElement
        /// </summary>
        /// <param name="document">
        /// The XmlDocument to work within
        /// </param>
        /// <param name="commandVocabulary">
        /// The XmlElement to add it to
        /// </param>
        /// <param name="format">
        /// The authored format of the mnemocode
        /// </param>
        /// <param name="description">
        /// The dictionary entry for it
        /// </param>
        private void AddCommandEntity(XmlDocument document, XmlElement commandVocabulary,
                                      string format, DictionaryEntry description)
        {
            var text = string.Empty;

            if (DictionaryProcessor != null)
            {
                var textFormat =
                    DictionaryProcessor.GetString(description.Entry, StringTable.ReadString(19818));

                if (textFormat != null)
                {
                    if (description.Index == null)
                    {
                        text = textFormat;
                    }
                    else
                    {
                        text = string.Format(textFormat, description.Index.Value);
                    }
                }
            }

            XmlElement commandNode = document.CreateElement(StringTable.ReadString(6898));
            // Without a format the element is appended with no attributes, keeping one element per
            // command.
            if (format != null)
            {
                commandNode.SetAttribute(StringTable.ReadString(19877), format);
                commandNode.SetAttribute(StringTable.ReadString(19946), text);
            }

            XmlNode commandentity =
                commandVocabulary.AppendChild(commandNode);
        }
    }
}
