/*
 * Provides the layout designer's global verbs. Bring to Front, Send to Back, Delete and Select All
 * are passed to the menu command service as standard commands, while Duplicate, Group and Ungroup
 * are carried out here on the design surface. Duplicating creates a new control, copies the source
 * widget's properties onto it and offsets it using per-family counters and last-source points kept
 * as instance state, so repeated duplicates cascade. Grouping writes each supported widget to its
 * own XML file plus a list file in a named folder, destroys the originals and registers the group
 * in the toolbox. BuildAggregation reads such a folder back into an aggregate's children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
using System.IO;
using System.Drawing.Design;
using System.ComponentModel;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost;
using System.Drawing;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;
using Dalvato.Tools.LayoutObjectsLibrary.PictureWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation;
using System.ComponentModel.Design.Serialization;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    /// <summary>
    /// this class manages all the menu commands.
    /// </summary>
    public class GlobalVerbsManager
    {
        /// <summary>
        /// IncrementSize adds this step to a duplicate counter on each call while the counter is at
        /// or below 400. Cascade offsets therefore grow in steps of 5 pixels on both axes until the
        /// counter wraps.
        /// </summary>
        private const int _counterIncrement = 5;

        // PICTUREBOX
        private int _pictureBoxDuplicateCounter;
        /// <summary>
        /// Each widget family keeps a cascade counter and the location of the last source it
        /// duplicated. Both start at zero, so the first duplicate of any widget begins its cascade
        /// from counter 0 whether or not the point comparison triggers a reset.
        /// </summary>
        private Point _lastPictureBoxDuplicatedPoint = new Point(0, 0);

        // TEXTBOX
        private int _textBoxDuplicateCounter;
        /// <summary>
        /// Used only for plain TextBoxControl duplicates. Parameter and command text boxes keep
        /// their own state.
        /// </summary>
        private Point _lastTextBoxDuplicatedPoint = new Point(0, 0);

        // AGGREGATE
        private int _aggregateDuplicateCounter;
        /// <summary>
        /// Shared by AggregateControl and PictureLabelAggregateControl duplicates. A duplicate of
        /// either type moves this point and can reset the other type's cascade.
        /// </summary>
        private Point _lastAggregateDuplicatedPoint = new Point(0, 0);

        // ANALOG RESOURCE
        private int _analogResourceDuplicateCounter;
        /// <summary>
        /// Used only by CloneAndDesignAnalogResource, reset whenever an analog resource at a
        /// different location is duplicated.
        /// </summary>
        private Point _lastAnalogDuplicatedPoint = new Point(0, 0);

        // DIGITAL RESOURCE
        private int _digitalResourceDuplicateCounter;
        /// <summary>
        /// Used only by CloneAndDesignDigitalResource, reset whenever a digital resource at a
        /// different location is duplicated.
        /// </summary>
        private Point _lastDigitalDuplicatedPoint = new Point(0, 0);

        // DEVICE STATUS
        private int _deviceStatusDuplicateCounter;
        /// <summary>
        /// Used only by CloneAndDeviceDeviceStatus, reset whenever a device status widget at a
        /// different location is duplicated.
        /// </summary>
        private Point _lastDeviceStatusDuplicatedPoint = new Point(0, 0);

        // COMMAND
        private int _commandDuplicateCounter;
        /// <summary>
        /// Shared by CommandControl and TextBoxCommandControl duplicates. Alternating between the
        /// two at different locations restarts the cascade each time.
        /// </summary>
        private Point _lastCommandDuplicatedPoint = new Point(0, 0);


        // IMAGE TEXT PATTERN
        private int _imageTextPatternDuplicateCounter;
        /// <summary>
        /// Used only for ImageTextPattern duplicates, kept apart from the aggregate state even
        /// though both are composite widgets.
        /// </summary>
        private Point _lastImageTextPatternDuplicatedPoint = new Point(0, 0);

        // PARAMETER
        private int _parameterDuplicateCounter;
        /// <summary>
        /// Used only for TextBoxParameterControl duplicates.
        /// </summary>
        private Point _lastParameterDuplicatedPoint = new Point(0, 0);

        /// <summary>
        /// Supplies the design surface that creates and destroys controls, and wires the host's
        /// custom events onto every duplicate.
        /// </summary>
        private LayoutSurfaceHost _layoutSurfaceHost;
        /// <summary>
        /// Fetched once in the constructor. Verb registration and every GlobalInvoke forwarding go
        /// through this single instance, so it must stay valid for the life of the manager.
        /// </summary>
        private IMenuCommandService _menuCommandService;
        /// <summary>
        /// Kept so the selection service can be requested again on every duplicate, group and
        /// ungroup. Each command therefore acts on the selection as it is at the moment the verb
        /// runs.
        /// </summary>
        private IServiceContainer _serviceContainer;

        /// <summary>
        /// The menu command service is fetched once here. The container must provide
        /// IMenuCommandService before this constructor runs, or the cast gives null and
        /// AddGlobalVerbs fails.
        /// </summary>
        public GlobalVerbsManager(IServiceContainer serviceContainer, LayoutSurfaceHost layoutSurfaceHost)
        {
            _serviceContainer = serviceContainer;
            _layoutSurfaceHost = layoutSurfaceHost;
            _menuCommandService = (IMenuCommandService)_serviceContainer.GetService(typeof(IMenuCommandService));
        }

        /// <summary>
        /// Adds all the global verbs (independent from a control component.
        /// </summary>
        public void AddGlobalVerbs()
        {
            // Bring to Front and Send to Back also carry their standard command IDs. All of these
            // handlers forward to GlobalInvoke.
            DesignerVerb bringToFrontVerb = new DesignerVerb(Translation.Translate(DictionaryConstants.BRING_TO_FRONT), BringToFrontClickHandler, StandardCommands.BringToFront);
            // Verbs are added to the service one at a time in this order. Each DesignerVerb pairs
            // a translated caption with a handler in this class. A null menu command service makes
            // the first AddVerb call throw.
            _menuCommandService.AddVerb(bringToFrontVerb);

            // Like Bring to Front, this verb carries the matching standard command ID, and its
            // handler invokes that same ID globally.
            DesignerVerb sendtoBackVerb = new DesignerVerb(Translation.Translate(DictionaryConstants.SEND_TO_BACK), SendToBackClickHandler, StandardCommands.SendToBack);
            _menuCommandService.AddVerb(sendtoBackVerb);

            // Delete and Select All take their captions from numeric translation keys, while the
            // other verbs use DictionaryConstants.
            DesignerVerb DeleteVerb = new DesignerVerb(string.Format("{0} (DEL)", Translation.Translate((short)66, (short)1)), DeleteEventHandler);
            // The "(DEL)" suffix is caption text only. No key binding is registered here, and the
            // handler just invokes StandardCommands.Delete through the service.
            _menuCommandService.AddVerb(DeleteVerb);

            // Select All also carries no command ID of its own. Its handler forwards
            // StandardCommands.SelectAll, so selecting everything is left to whatever handler the
            // service has registered for that command.
            DesignerVerb SelectAllVerb = new DesignerVerb(Translation.Translate((short)303, (short)1), SelectAllHandler);
            _menuCommandService.AddVerb(SelectAllVerb);

            // Group and Ungroup have no standard command ID. Their handlers call OnAggregate and
            // OnDisaggregate in this class rather than forwarding to GlobalInvoke.
            DesignerVerb AggregateVerb = new DesignerVerb(Translation.Translate(DictionaryConstants.LAYOUT_GROUP), AggregateHandler);
            _menuCommandService.AddVerb(AggregateVerb);

            DesignerVerb DisaggregateVerb = new DesignerVerb(Translation.Translate(DictionaryConstants.LAYOUT_UNGROUP), DisaggregateHandler);
            _menuCommandService.AddVerb(DisaggregateVerb);

            // "(CTRL D)" is part of the caption only. Selecting the verb duplicates the current
            // selection through OnDuplicate, which reads the selection service itself.
            DesignerVerb duplicateVerb = new DesignerVerb(string.Format("{0} (CTRL D)", Translation.Translate(DictionaryConstants.DUPLICATE)), DuplicateEventHandler);
            _menuCommandService.AddVerb(duplicateVerb);
        }

        /// <summary>
        /// Sender and event data are not used. Duplication always acts on whatever is selected when
        /// the verb fires.
        /// </summary>
        public void DuplicateEventHandler(object sender, EventArgs e)
        {
            OnDuplicate();
        }

        /// <summary>
        /// Passes sender and e through unchanged. OnAggregate itself reads only the selection
        /// service and the naming dialog, not these arguments.
        /// </summary>
        public void AggregateHandler(object sender, EventArgs e)
        {
            OnAggregate(sender, e);
        }

        /// <summary>
        /// The event arguments are dropped. OnDisaggregate works from the current selection and
        /// ungroups only exact AggregateControl instances in it.
        /// </summary>
        public void DisaggregateHandler(object sender, EventArgs e)
        {
            OnDisaggregate();
        }

        /// <summary>
        /// Each Serialize* method follows the same three steps for one widget type: add the site
        /// name and short type name to the list, copy the widget's attributes into a new
        /// serializable, and write that object to the folder. The cast throws InvalidCastException
        /// for an unrelated type, and a component without a Site throws NullReferenceException when
        /// its name is read.
        /// </summary>
        public void SerializeDeviceStatus(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            // The site name becomes both the list entry and the file name. Two widgets with the
            // same site name would write to the same file.
            DeviceStatus deviceStatus = (DeviceStatus)selectedComponent;
            string controlName = deviceStatus.Site.Name;
            AggregateListAdd(aggregateList, typeof(DeviceStatus), controlName);
            DeviceStatusDataSerializable deviceStatusDataSerializable = new DeviceStatusDataSerializable();
            // The widget is passed both as the caller and as the source. The serializable holds
            // the attribute values before it is written, so the file reflects the widget's state
            // at grouping time.
            deviceStatus.SetSerializableFromAttributes(deviceStatusDataSerializable, deviceStatus);
            // The target folder must already exist. OnAggregate creates it with VerifyFolder
            // before the serialization loop calls any of these methods.
            deviceStatusDataSerializable.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// Same steps as SerializeDeviceStatus. The list entry is added before the file is written,
        /// so if writing throws, the in-memory list already names this widget.
        /// </summary>
        public void SerializeAnalogResource(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            AnalogResource analogResource = (AnalogResource)selectedComponent;
            string controlName = analogResource.Site.Name;
            AggregateListAdd(aggregateList, typeof(AnalogResource), controlName);
            AnalogResourceDataSerializable ars = new AnalogResourceDataSerializable();
            analogResource.SetSerializableFromAttributes(ars, analogResource);
            ars.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// BuildAggregation reads digital resources back through the
        /// DigitalResourceDataSerializable branch, positioning them by ContainerLocation.
        /// </summary>
        public void SerializeDigitalResource(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            DigitalResource digitalResource = (DigitalResource)selectedComponent;
            string controlName = digitalResource.Site.Name;
            AggregateListAdd(aggregateList, typeof(DigitalResource), controlName);
            DigitalResourceDataSerializable drs = new DigitalResourceDataSerializable();
            digitalResource.SetSerializableFromAttributes(drs, digitalResource);
            drs.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// Command text boxes are written in the shared TextBoxDataBaseSerializable format, like
        /// plain text boxes. Only the type name in the list distinguishes them, and
        /// BuildAggregation relies on that name to convert them back into command data.
        /// </summary>
        public void SerializeTextBoxCommandControl(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            TextBoxCommandControl textBoxCommandControl = (TextBoxCommandControl)selectedComponent;
            string controlName = textBoxCommandControl.Site.Name;
            AggregateListAdd(aggregateList, typeof(TextBoxCommandControl), controlName);
            TextBoxDataBaseSerializable tbcs = new TextBoxDataBaseSerializable();
            textBoxCommandControl.SetSerializableFromAttributes(tbcs, textBoxCommandControl);
            tbcs.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// Parameter text boxes also use the shared text-box format. Their list entry carries the
        /// TextBoxParameterControl name, which selects the conversion to parameter data when the
        /// group is rebuilt.
        /// </summary>
        public void SerializeTextBoxParameterControl(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            TextBoxParameterControl textBoxParameterControl = (TextBoxParameterControl)selectedComponent;
            string controlName = textBoxParameterControl.Site.Name;
            AggregateListAdd(aggregateList, typeof(TextBoxParameterControl), controlName);
            TextBoxDataBaseSerializable tbps = new TextBoxDataBaseSerializable();
            textBoxParameterControl.SetSerializableFromAttributes(tbps, textBoxParameterControl);
            tbps.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// Picture boxes use their own serializable. On reload BuildAggregation takes their
        /// position from PictureBoxLocation rather than ContainerLocation.
        /// </summary>
        public void SerializePictureBoxControl(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            PictureBoxControl pictureBoxControl = (PictureBoxControl)selectedComponent;
            string controlName = pictureBoxControl.Site.Name;
            AggregateListAdd(aggregateList, typeof(PictureBoxControl), controlName);
            PictureBoxDataSerializable pbds = new PictureBoxDataSerializable();
            pictureBoxControl.SetSerializableFromAttributes(pbds, pictureBoxControl);
            pbds.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }

        /// <summary>
        /// Plain text boxes go through the same shared format as parameter and command boxes. On
        /// reload they are read back directly, without conversion, and placed by TexBoxLocation.
        /// </summary>
        public void SerializeTextBoxControl(string path, object selectedComponent, AggregateListSerializable aggregateList)
        {
            TextBoxControl textBoxControl = (TextBoxControl)selectedComponent;
            string controlName = textBoxControl.Site.Name;
            AggregateListAdd(aggregateList, typeof(TextBoxControl), controlName);
            TextBoxDataBaseSerializable tbcs = new TextBoxDataBaseSerializable();
            textBoxControl.SetSerializableFromAttributes(tbcs, textBoxControl);
            tbcs.Serialize(Path.Combine(path, string.Format("{0}.{1}", controlName, LayoutHelper.FILE_DEFAULT_XML_EXTENSION)));
        }


        /// <summary>
        /// Rebuilds aggregate control from serializable description
        /// </summary>
        /// <param name="aggregateControl"></param>
        /// <param name="description"></param>
        public void BuildAggregation(AggregateControl aggregateControl, string description)
        {
            /* sets the common container's attributes */
            aggregateControl.Attributes.AggregateName = description;
            // The container's current position and size are recorded in its attributes before any
            // child is added. A freshly duplicated aggregate therefore stores its offset location
            // rather than the source's.
            aggregateControl.Attributes.ContainerLocation = aggregateControl.Location;
            aggregateControl.Attributes.ContainerSize = aggregateControl.Size;

            // The folder is PATH_AGGREGATIONS plus the group name. Duplication passes the source's
            // AggregateName, so the copy is rebuilt from whatever that folder holds at the time.
            string aggregationPath = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, description);
            // Two passes are needed. This first pass collects every entry and finds the minimum X
            // and Y, and the offset built from that minimum is known only once all entries have
            // been read. The second pass then turns each stored entry into a control.
            IList<object> listOfSerializables = new List<object>();
            AggregateListSerializable aggregateList = ControlSerializable<AggregateListSerializable>.DeserializeAndInitialize(Path.Combine(aggregationPath, LayoutHelper.AGGREGATE_LIST));
            // The minimum search starts from these constants, so the computed origin is never
            // greater than them, even when every saved child lies further right or lower.
            int containerXLocation = LayoutHelper.AGGREGATE_CONTAINER_X_LOCATION;
            int containerYLocation = LayoutHelper.AGGREGATE_CONTAINER_Y_LOCATION;
            // When no list is returned, both passes do nothing. The aggregate keeps no rebuilt
            // children, and xval and yval come from the starting constants minus the padding.
            if (aggregateList != null)
            {
                foreach (AggregateObjectSerializable aggregateObject in aggregateList.ObjectsList)
                {
                    string objectType = aggregateObject.ObjectType;
                    // Each entry is read from "<ObjectName>.xml", which matches the names written
                    // by the Serialize* methods when the aggregate was saved.
                    string objectPath = Path.Combine(aggregationPath, aggregateObject.ObjectName + ".xml");
                    // Entries whose ObjectType matches none of these names are skipped.
                    if (objectType.Equals(typeof(TextBoxControl).Name))
                    {
                        TextBoxDataBaseSerializable tbdbs = ControlSerializable<TextBoxDataBaseSerializable>.DeserializeAndInitialize(objectPath);
                        // X and Y minima are tracked separately across all entry types. With
                        // starting constants above them, children saved at (40,90) and (70,30)
                        // give an origin of (40,30), taking X from one child and Y from another.
                        containerXLocation = Math.Min(tbdbs.TexBoxLocation.X, containerXLocation);
                        containerYLocation = Math.Min(tbdbs.TexBoxLocation.Y, containerYLocation);
                        listOfSerializables.Add(tbdbs);
                    }
                    else if (objectType.Equals(typeof(PictureBoxControl).Name))
                    {
                        // Picture boxes contribute PictureBoxLocation to the same running minimum
                        // used for text boxes.
                        PictureBoxDataSerializable pbds = ControlSerializable<PictureBoxDataSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(pbds.PictureBoxLocation.X, containerXLocation);
                        containerYLocation = Math.Min(pbds.PictureBoxLocation.Y, containerYLocation);
                        listOfSerializables.Add(pbds);
                    }
                    else if (objectType.Equals(typeof(TextBoxParameterControl).Name))
                    {
                        TextBoxDataBaseSerializable objectBaseData = ControlSerializable<TextBoxDataBaseSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(objectBaseData.TexBoxLocation.X, containerXLocation);
                        containerYLocation = Math.Min(objectBaseData.TexBoxLocation.Y, containerYLocation);
                        // Parameter and command entries are read in the shared text-box format and
                        // converted, so in the second pass they reach their own typed branches
                        // instead of the plain text-box branch.
                        TextBoxParameterDataSerializable theCommandObject = TextBoxParameterControl.ConvertSerializablesFormBaseData2ParameterData(objectBaseData);
                        listOfSerializables.Add(theCommandObject);
                    }
                    else if (objectType.Equals(typeof(TextBoxCommandControl).Name))
                    {
                        TextBoxDataBaseSerializable objectBaseData = ControlSerializable<TextBoxDataBaseSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(objectBaseData.TexBoxLocation.X, containerXLocation);
                        containerYLocation = Math.Min(objectBaseData.TexBoxLocation.Y, containerYLocation);
                        // The command case mirrors the parameter case. The entry is read as shared
                        // base data, then converted, so the second pass builds a
                        // TextBoxCommandControl from it.
                        TextBoxCommandDataSerializable theCommandObject = TextBoxCommandControl.ConvertSerializablesFormBaseData2CommandData(objectBaseData);
                        listOfSerializables.Add(theCommandObject);
                    }
                    else if (objectType.Equals(typeof(AnalogResource).Name))
                    {
                        // Analog, digital and device status entries contribute ContainerLocation
                        // to the minimum, not a text-box or picture-box location field.
                        AnalogResourceDataSerializable ardbs = ControlSerializable<AnalogResourceDataSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(ardbs.ContainerLocation.X, containerXLocation);
                        containerYLocation = Math.Min(ardbs.ContainerLocation.Y, containerYLocation);
                        listOfSerializables.Add(ardbs);
                    }
                    else if (objectType.Equals(typeof(DigitalResource).Name))
                    {
                        DigitalResourceDataSerializable drds = ControlSerializable<DigitalResourceDataSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(drds.ContainerLocation.X, containerXLocation);
                        containerYLocation = Math.Min(drds.ContainerLocation.Y, containerYLocation);
                        listOfSerializables.Add(drds);
                    }
                    else if (objectType.Equals(typeof(DeviceStatus).Name))
                    {
                        DeviceStatusDataSerializable dds = ControlSerializable<DeviceStatusDataSerializable>.DeserializeAndInitialize(objectPath);
                        containerXLocation = Math.Min(dds.ContainerLocation.X, containerXLocation);
                        containerYLocation = Math.Min(dds.ContainerLocation.Y, containerYLocation);
                        listOfSerializables.Add(dds);
                    }
                }
            }

            /// given that
            /// (aggregateControl.x + (ObjectA.x - containerXLocation) = (ObjectA.x)
            /// is preserved only the padding value X must be added to the aggregatecontrol LOCATION x
            int xval = containerXLocation - LayoutHelper.AGGREGATION_X_PADDING;
            // The offset subtracted from each saved location. For example, a minimum X of 120 and
            // a padding of 10 give xval = 110, so a child saved at X 120 is placed at 10 and one
            // at X 150 at 40.
            int yval = containerYLocation - LayoutHelper.AGGREGATION_Y_PADDING;

            // Branch order matters if the serializable types derive from one another: IsATypeOf is
            // tested on TextBoxDataBaseSerializable first.
            foreach (object controlObject in listOfSerializables)
            {
                /// building the child object by converting the serializable into a controlobject
                if (LayoutHelper.IsATypeOf<TextBoxDataBaseSerializable>(controlObject))
                {
                    TextBoxDataBaseSerializable tbdb = (TextBoxDataBaseSerializable)controlObject;
                    // Because containerXLocation is the minimum over every child and the starting
                    // constant, each X computed here is at least AGGREGATION_X_PADDING. Y behaves
                    // the same way with the Y padding.
                    int tbdbLocation_X = tbdb.TexBoxLocation.X - xval;
                    int tbdbLocation_Y = tbdb.TexBoxLocation.Y - yval;
                    TextBoxControl newObject = new TextBoxControl();
                    // ContainerLocation is set before SetAttributesFromSerializable. The order is
                    // kept because the attribute copy runs afterwards and may apply or overwrite
                    // it.
                    newObject.Attributes.ContainerLocation = new Point(tbdbLocation_X, tbdbLocation_Y);
                    newObject.SetAttributesFromSerializable(newObject, tbdb);
                    // Adding the child to the container's Controls parents it to the aggregate.
                    // The coordinates above are therefore relative to the container, not to the
                    // design surface.
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<PictureBoxDataSerializable>(controlObject))
                {
                    PictureBoxDataSerializable pbox = (PictureBoxDataSerializable)controlObject;
                    int pboxLocation_X = pbox.PictureBoxLocation.X - xval;
                    int pboxLocation_Y = pbox.PictureBoxLocation.Y - yval;
                    PictureBoxControl newObject = new PictureBoxControl();
                    newObject.Attributes.ContainerLocation = new Point(pboxLocation_X, pboxLocation_Y);
                    newObject.SetAttributesFromSerializable(newObject, pbox);
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<TextBoxParameterDataSerializable>(controlObject))
                {
                    // The converted parameter data yields a TextBoxParameterControl. The rebuilt
                    // child is of the same control type that was listed when the group was saved.
                    TextBoxParameterDataSerializable tbpds = (TextBoxParameterDataSerializable)controlObject;
                    int tbdbLocation_X = tbpds.TexBoxLocation.X - xval;
                    int tbdbLocation_Y = tbpds.TexBoxLocation.Y - yval;
                    TextBoxParameterControl newObject = new TextBoxParameterControl();
                    newObject.Attributes.ContainerLocation = new Point(tbdbLocation_X, tbdbLocation_Y);
                    newObject.SetAttributesFromSerializable(newObject, tbpds);
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<TextBoxCommandDataSerializable>(controlObject))
                {
                    // Command data becomes a TextBoxCommandControl, placed with the same offset
                    // arithmetic as the other text-box kinds.
                    TextBoxCommandDataSerializable tbcds = (TextBoxCommandDataSerializable)controlObject;
                    int tbdbLocation_X = tbcds.TexBoxLocation.X - xval;
                    int tbdbLocation_Y = tbcds.TexBoxLocation.Y - yval;
                    TextBoxCommandControl newObject = new TextBoxCommandControl();
                    newObject.Attributes.ContainerLocation = new Point(tbdbLocation_X, tbdbLocation_Y);
                    newObject.SetAttributesFromSerializable(newObject, tbcds);
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<AnalogResourceDataSerializable>(controlObject))
                {
                    AnalogResourceDataSerializable ardbs = (AnalogResourceDataSerializable)controlObject;
                    int ardbLocation_X = ardbs.ContainerLocation.X - xval;
                    int ardbLocation_Y = ardbs.ContainerLocation.Y - yval;
                    AnalogResource newObject = new AnalogResource();
                    newObject.Attributes.ContainerLocation = new Point(ardbLocation_X, ardbLocation_Y);
                    // Resource and status children use ContainerLocation both for the stored
                    // position and for placement, matching the field that the first pass
                    // minimized.
                    newObject.SetAttributesFromSerializable(newObject, ardbs);
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<DigitalResourceDataSerializable>(controlObject))
                {
                    DigitalResourceDataSerializable digitalResourceDataSerializable = (DigitalResourceDataSerializable)controlObject;
                    int digitalResourceDataSerializable_X = digitalResourceDataSerializable.ContainerLocation.X - xval;
                    int digitalResourceDataSerializable_Y = digitalResourceDataSerializable.ContainerLocation.Y - yval;
                    DigitalResource newObject = new DigitalResource();
                    newObject.Attributes.ContainerLocation = new Point(digitalResourceDataSerializable_X, digitalResourceDataSerializable_Y);
                    newObject.SetAttributesFromSerializable(newObject, digitalResourceDataSerializable);
                    aggregateControl.Controls.Add(newObject);
                }
                else if (LayoutHelper.IsATypeOf<DeviceStatusDataSerializable>(controlObject))
                {
                    // Device status entries are placed like digital resources, then attached to
                    // the same container.
                    DeviceStatusDataSerializable digitalResourceDataSerializable = (DeviceStatusDataSerializable)controlObject;
                    int deviceStatusDataSerializable_X = digitalResourceDataSerializable.ContainerLocation.X - xval;
                    int deviceStatusDataSerializable_Y = digitalResourceDataSerializable.ContainerLocation.Y - yval;
                    DeviceStatus newObject = new DeviceStatus();
                    newObject.Attributes.ContainerLocation = new Point(deviceStatusDataSerializable_X, deviceStatusDataSerializable_Y);
                    newObject.SetAttributesFromSerializable(newObject, digitalResourceDataSerializable);
                    aggregateControl.Controls.Add(newObject);
                }
            }
        }

        private void SendToBackClickHandler(object sender, EventArgs e)
        {
            // GlobalInvoke runs whatever handler the service holds for the standard command. Its
            // bool result is discarded, so a command with no registered handler is silently
            // ignored.
            _menuCommandService.GlobalInvoke(StandardCommands.SendToBack);
        }

        private void BringToFrontClickHandler(object sender, EventArgs e)
        {
            // Forwards Bring to Front. The z-order change is made by the service's handler, not
            // here.
            _menuCommandService.GlobalInvoke(StandardCommands.BringToFront);
        }

        private void SelectAllHandler(object sender, EventArgs e)
        {
            // Forwards Select All and adds no logic of its own.
            _menuCommandService.GlobalInvoke(StandardCommands.SelectAll);
        }

        private void DeleteEventHandler(object sender, EventArgs e)
        {
            // Delete goes through the standard command on the current selection. It is separate
            // from RemoveComponent, which grouping and ungrouping use to destroy components
            // directly.
            _menuCommandService.GlobalInvoke(StandardCommands.Delete);
        }

        private void CopyEventHandler(object sender, EventArgs e)
        {
            _menuCommandService.GlobalInvoke(StandardCommands.Copy);
        }

        private void PasteEventhandler(object sender, EventArgs e)
        {
            _menuCommandService.GlobalInvoke(StandardCommands.Paste);
        }

        /// <summary>
        /// increases the given counter by 3
        /// </summary>
        /// <param name="counter">the counter to be increased</param>
        /// <returns>the updated counter</returns>
        private int IncrementCounter(ref int counter)
        {
            // The increment is _counterIncrement - 2, which is 3. This method is separate from the
            // step of 5 used by IncrementSize.
            return counter += _counterIncrement - 2;
        }

        /// <summary>
        /// gets the current size to be added to the duplicated controls
        /// </summary>
        /// <param name="counter">the current iterator</param>
        private Size IncrementSize(ref int counter)
        {
            // The counter is advanced and turned into an offset in three ranges. Up to 200 the
            // copy moves diagonally: successive calls from 0 return (5,5), (10,10) and so on, and
            // a counter of exactly 200 returns (205,205).
            if (counter <= 200)
            {
                counter += _counterIncrement;
                return new Size(counter, counter);
            }
            else if (counter <= 400)
            {
                // Between 201 and 400 the X offset bends back while Y keeps growing. A counter of
                // 205 becomes 210 and returns (190,210). A counter of 400 becomes 405 and returns
                // (-5,405), which can place a copy left of its source.
                counter += _counterIncrement;
                // counter - 2*(counter - 200) simplifies to 400 - counter, so X shrinks while Y
                // keeps growing.
                return new Size((counter - (2 * (counter - 200))), counter);
            }
            else
            {
                // The reset makes the next call start again at (5,5). Without it, offsets would
                // grow without bound.
                counter = 0;
                // This branch is reached only after the counter has passed 400, which means the
                // step to 405 has already happened. That duplicate gets no cascade offset at all,
                // landing at source plus base displacement.
                return new Size(0, 0);
            }
        }

        /// <summary>
        /// Duplicates the selected components
        /// </summary>
        private void OnDuplicate()
        {
            // Any failure during duplication is reported through UIService and does not propagate
            // to the menu.
            try
            {
                // The selection service is fetched on every call. If the container lacks it, the
                // null result makes the next line throw, and the catch below reports the error.
                ISelectionService selectionService = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));

                ICollection components = selectionService.GetSelectedComponents();
                // This array copy of the selection is not passed on; the original collection is
                // used for cloning.
                object[] objects = new object[components.Count];
                components.CopyTo(objects, 0);

                // clone and add components to the design surface
                CloneComponentCollection(components, FunctionType.DuplicateFunction, new Point(0, 0));
            }
            catch (Exception ex)
            {
                // Errors are displayed and swallowed. Components cloned before the failure stay on
                // the surface, because nothing is rolled back.
                UIService.ShowError(ex);
            }
        }

        /// <summary>
        /// Clones the given collection and modifies its location in function of
        /// the extra point (given its usage).
        /// </summary>
        /// <param name="collection">the collection of components to be cloned and added to the surface</param>
        /// <param name="functionType">the function to be used when adding the controls to the surface</param>
        /// <param name="containerLocation">the container's location, to calculate new locations</param>
        private void CloneComponentCollection(ICollection collection, FunctionType functionType, Point containerLocation)
        {
            // newPoint is one base offset for the whole call. Only the per-family counters vary
            // from item to item.
            Size newPoint = new Size(0, 0);
            switch (functionType)
            {
                case FunctionType.DuplicateFunction:
                    // In Duplicate mode each copy is shifted by the configured displacement from
                    // its source's own location.
                    newPoint = new Size(LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION, LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION);
                    break;
                case FunctionType.DisaggregateFunction:
                    // A child at (10,20) inside a container at (300,100) gets the base location
                    // (310,120), before the cascade step is added.
                    newPoint = new Size(containerLocation.X, containerLocation.Y);
                    break;
                default:
                    // Any other function type is handled like duplication.
                    newPoint = new Size(LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION, LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION);
                    break;
            }

            // The type is compared exactly, so subclasses of the listed controls match none of the
            // branches and are not cloned.
            foreach (Component component in collection)
            {
                // Only the exact runtime type is matched. The AggregateControl test and the first
                // three text-box tests are independent ifs, and the remaining types form an
                // else-if chain hanging off the command test. Since the types compared are
                // distinct, at most one branch runs per component.
                Type componentType = component.GetType();

                if (object.Equals(componentType, typeof(AggregateControl)))
                {
                    AggregateControl aggregateControl = (AggregateControl)component;

                    // The counter restarts only when a different source location is duplicated.
                    // Repeating Duplicate on the same widget therefore cascades, while a new
                    // widget starts fresh. AggregateControl and PictureLabelAggregateControl share
                    // this counter and point.
                    if (_lastAggregateDuplicatedPoint != aggregateControl.Location)
                    {
                        _lastAggregateDuplicatedPoint = aggregateControl.Location;
                        _aggregateDuplicateCounter = 0;
                    }

                    // The copy is created at the source's own location and size first; the final
                    // offset location is set only after the properties have been cloned.
                    AggregateControl duplicatedAggregateControl = (AggregateControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(AggregateControl), aggregateControl.Size, aggregateControl.Location);
                    duplicatedAggregateControl.CloneAggregateProperties(duplicatedAggregateControl, aggregateControl, false);
                    // Offset is the fixed duplication displacement plus a growing cascade step.
                    // For example, the first duplicate of a source at (100,100) lands at (100,100)
                    // + displacement + (5,5).
                    duplicatedAggregateControl.Location = Point.Add(aggregateControl.Location, newPoint) + IncrementSize(ref _aggregateDuplicateCounter);
                    // The children are rebuilt from the saved set named by the source, not copied
                    // from the source's live children, so the copy follows the files on disk.
                    BuildAggregation(duplicatedAggregateControl, aggregateControl.Attributes.AggregateName);
                    // BringToFront raises the new aggregate above existing controls.
                    // InitializeCustomEvents then hooks the host's handlers onto it, after its
                    // children have been built.
                    duplicatedAggregateControl.BringToFront();
                    _layoutSurfaceHost.InitializeCustomEvents(duplicatedAggregateControl);
                }

                // ----------------------------------------------------
                // CLONING TEXTBOX CONTROL COMPONENT
                // ----------------------------------------------------
                if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.TextWidget.TextBoxControl)))
                {
                    // The text-box, picture-box and resource families go to helper methods, each
                    // of which handles its own counter, placement and event wiring.
                    CloneAndDesignTextBoxControl(component, newPoint);
                }

                // ----------------------------------------------------
                // CLONING TEXTBOX PARAMETER CONTROL COMPONENT
                // ----------------------------------------------------
                if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.TextWidget.TextBoxParameterControl)))
                {
                    CloneAndDesignTextBoxParameterControl(component, newPoint);
                }

                // ----------------------------------------------------
                // CLONING TEXTBOX COMMAND CONTROL COMPONENT
                // ----------------------------------------------------
                if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.TextWidget.TextBoxCommandControl)))
                {
                    CloneAndDesignTextBoxCommandControl(component, newPoint);
                }


                // ----------------------------------------------------
                // CLONING PICTURE CONTROL COMPONENT
                // ----------------------------------------------------
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.PictureWidget.PictureBoxControl)))
                {
                    CloneAndDesignPictureBoxControl(component, newPoint);
                }

                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl)))
                {
                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl originalComponent = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl)component;

                    // Shares _lastAggregateDuplicatedPoint and _aggregateDuplicateCounter with
                    // AggregateControl, so alternating between the two types at different
                    // locations resets the cascade.
                    if (_lastAggregateDuplicatedPoint != originalComponent.Location)
                    {
                        _lastAggregateDuplicatedPoint = originalComponent.Location;
                        _aggregateDuplicateCounter = 0;
                    }

                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl duplicatedControl = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation.PictureLabelAggregateControl), originalComponent.Size, originalComponent.Location);
                    duplicatedControl.ClonePictureLabelBoxDataProperties(duplicatedControl, originalComponent, false);
                    // Uses the same placement rule as AggregateControl: source location, plus base
                    // offset, plus the shared aggregate cascade step.
                    duplicatedControl.Location = Point.Add(originalComponent.Location, newPoint) + IncrementSize(ref _aggregateDuplicateCounter);
                    // Clearing NeedDesignInitialization keeps the copy from being
                    // design-initialized as if it were newly dropped, because its properties are
                    // already cloned.
                    duplicatedControl.Attributes.NeedDesignInitialization = false;
                    duplicatedControl.BringToFront();
                    _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);

                }
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern)))
                {
                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern originalComponent = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern)component;

                    // Image-text patterns keep a counter of their own, so duplicating them leaves
                    // the aggregate cascade as it was.
                    if (_lastImageTextPatternDuplicatedPoint != originalComponent.Location)
                    {
                        _lastImageTextPatternDuplicatedPoint = originalComponent.Location;
                        _imageTextPatternDuplicateCounter = 0;
                    }

                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern duplicatedControl = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern), originalComponent.Size, originalComponent.Location);
                    duplicatedControl.CloneImageTextPatternDataProperties(duplicatedControl, originalComponent, false);
                    duplicatedControl.Location = Point.Add(originalComponent.Location, newPoint) + IncrementSize(ref _imageTextPatternDuplicateCounter);
                    duplicatedControl.Attributes.NeedDesignInitialization = false;
                    // RefreshPropertiesManageZindex refreshes the copy's text layout and then
                    // raises it, taking the place of the plain BringToFront used in the aggregate
                    // branches.
                    RefreshPropertiesManageZindex<Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextPattern>(duplicatedControl);
                    // Custom event wiring comes last, once the location and properties are final.
                    _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
                }

                /// ----------------------------------------------------
                /// CLONING DIGITAL RESOURCE CONTROL COMPONENT
                /// ----------------------------------------------------
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget.DigitalResource)))
                {
                    CloneAndDesignDigitalResource(component, newPoint);
                }

                /// ----------------------------------------------------
                /// CLONING ANALOG RESOURCE CONTROL COMPONENT
                /// ----------------------------------------------------
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget.AnalogResource)))
                {
                    CloneAndDesignAnalogResource(component, newPoint);
                }

                /// ----------------------------------------------------
                /// CLONING DEVICE STATUS CONTROL COMPONENT
                /// ----------------------------------------------------
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget.DeviceStatus)))
                {
                    CloneAndDeviceDeviceStatus(component, newPoint);
                }

                /// ----------------------------------------------------
                /// CLONING  COMMAND CONTROL COMPONENT
                /// ----------------------------------------------------
                else if (object.Equals(componentType, typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl)))
                {
                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl originalComponent = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl)component;

                    // Shares _lastCommandDuplicatedPoint and _commandDuplicateCounter with
                    // TextBoxCommandControl.
                    if (_lastCommandDuplicatedPoint != originalComponent.Location)
                    {
                        _lastCommandDuplicatedPoint = originalComponent.Location;
                        _commandDuplicateCounter = 0;
                    }

                    Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl duplicatedControl = (Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl), originalComponent.Size, originalComponent.Location);
                    duplicatedControl.CloneCommandProperties(duplicatedControl, originalComponent, false);


                    // In Ungroup mode newPoint is the container's location, so a command control
                    // taken out of a group lands at container plus its own offset plus the command
                    // cascade step.
                    duplicatedControl.Location = Point.Add(originalComponent.Location, newPoint) + IncrementSize(ref _commandDuplicateCounter);
                    duplicatedControl.Attributes.NeedDesignInitialization = false;
                    RefreshPropertiesManageZindex<Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget.CommandControl>(duplicatedControl);
                    _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
                }
            }
        }

        /// <summary>
        /// Returns a new list object holding the same MultiStateData items, not copies of them.
        /// Adding to or removing from the duplicate's list leaves the original's list unchanged,
        /// but changes made inside an item are seen by both.
        /// </summary>
        private ListMultiStateData ManuallyCloneMultistate(List<MultiStateData> listToDuplicate)
        {
            // An empty source list yields an empty new list. A null source makes the foreach throw
            // NullReferenceException.
            ListMultiStateData newListMultistate = new ListMultiStateData();
            newListMultistate.listOfMultiStateData = new List<MultiStateData>();

            foreach (var item in listToDuplicate)
            {
                newListMultistate.listOfMultiStateData.Add(item);
            }

            return newListMultistate;
        }

        private void CloneAndDesignDigitalResource(Component component, Size newSize)
        {
            DigitalResource originalComponent = (DigitalResource)component;

            // For example, duplicating a digital resource at (50,50) three times advances the
            // counter to 5, 10 and 15. Duplicating one at (80,50) next resets the counter to 0
            // before its own first step.
            if (_lastDigitalDuplicatedPoint != originalComponent.Location)
            {
                _lastDigitalDuplicatedPoint = originalComponent.Location;
                _digitalResourceDuplicateCounter = 0;
            }

            // The copy is created at the source's size and location, then moved only after its
            // properties and multistate list are in place.
            DigitalResource duplicatedControl = (DigitalResource)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(DigitalResource), originalComponent.Size, originalComponent.Location);
            duplicatedControl.CloneDigitalResourceProperties(duplicatedControl, originalComponent, false);

            // The multistate list is replaced after the property clone, so the duplicate gets its
            // own list instance.
            List<MultiStateData> originalMS = originalComponent.Attributes.MultiState.listOfMultiStateData;

            // The multistate list is rebuilt after the property clone. Assigning it earlier would
            // let the clone call overwrite it.
            ListMultiStateData newListMultistate = ManuallyCloneMultistate(originalMS);

            duplicatedControl.Attributes.MultiState = newListMultistate;

            // Location and ContainerLocation are both set to the same point so that the control
            // and its attributes agree.
            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _digitalResourceDuplicateCounter);
            duplicatedControl.Location = newLocation;
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;

            // Raises the copy and refreshes its text position and size after the final location is
            // set.
            RefreshPropertiesManageZindex<Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget.DigitalResource>(duplicatedControl);

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }
        /// <summary>
        /// Device status copies follow the digital-resource path step for step, including the
        /// separate multistate list, but use their own counter and point.
        /// </summary>
        private void CloneAndDeviceDeviceStatus(Component component, Size newSize)
        {
            DeviceStatus originalComponent = (DeviceStatus)component;

            if (_lastDeviceStatusDuplicatedPoint != originalComponent.Location)
            {
                _lastDeviceStatusDuplicatedPoint = originalComponent.Location;
                _deviceStatusDuplicateCounter = 0;
            }

            DeviceStatus duplicatedControl = (DeviceStatus)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(DeviceStatus), originalComponent.Size, originalComponent.Location);
            duplicatedControl.CloneDeviceStatusProperties(duplicatedControl, originalComponent, false);

            // The source's Attributes.MultiState must be non-null, because its inner list is read
            // directly. A null value throws, and OnDuplicate reports it.
            List<MultiStateData> originalMS = originalComponent.Attributes.MultiState.listOfMultiStateData;
            ListMultiStateData newListMultistate = ManuallyCloneMultistate(originalMS);

            duplicatedControl.Attributes.MultiState = newListMultistate;

            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _deviceStatusDuplicateCounter);
            duplicatedControl.Location = newLocation;
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            RefreshPropertiesManageZindex<Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget.DeviceStatus>(duplicatedControl);

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }

        /// <summary>
        /// Analog resources skip the multistate step. Otherwise they follow the digital path: reset
        /// the counter, create, clone, place and wire events.
        /// </summary>
        private void CloneAndDesignAnalogResource(Component component, Size newSize)
        {
            AnalogResource originalComponent = (AnalogResource)component;

            if (_lastAnalogDuplicatedPoint != originalComponent.Location)
            {
                _lastAnalogDuplicatedPoint = originalComponent.Location;
                _analogResourceDuplicateCounter = 0;
            }

            // Created at the source's size and location, then moved once the properties are
            // cloned.
            AnalogResource duplicatedControl = (AnalogResource)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(AnalogResource), originalComponent.Size, originalComponent.Location);

            duplicatedControl.CloneAnalogResourceProperties(duplicatedControl, originalComponent, false);


            // Both Location and ContainerLocation get the same point below, so the control and its
            // attributes agree.
            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _analogResourceDuplicateCounter);
            duplicatedControl.Location = newLocation;
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            RefreshPropertiesManageZindex<Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget.AnalogResource>(duplicatedControl);

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }

        /// <summary>
        /// Picture boxes set both Location and ContainerLocation, and call BringToFront directly
        /// instead of the text refresh helper.
        /// </summary>
        private void CloneAndDesignPictureBoxControl(Component component, Size newSize)
        {
            PictureBoxControl originalComponent = (PictureBoxControl)component;

            if (_lastPictureBoxDuplicatedPoint != originalComponent.Location)
            {
                _lastPictureBoxDuplicatedPoint = originalComponent.Location;
                _pictureBoxDuplicateCounter = 0;
            }

            PictureBoxControl duplicatedControl = (PictureBoxControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(PictureBoxControl), originalComponent.Size, originalComponent.Location);

            duplicatedControl.ClonePictureBoxDataProperties(duplicatedControl, originalComponent, false);


            // The offset is the source location plus the base displacement plus the picture-box
            // cascade step. Three quick duplicates of one picture box differ by (5,5) each.
            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _pictureBoxDuplicateCounter);
            duplicatedControl.Location = newLocation;
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            duplicatedControl.BringToFront();

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }

        /// <summary>
        /// Command text boxes share their cascade with CommandControl. They are placed through
        /// ContainerLocation only.
        /// </summary>
        private void CloneAndDesignTextBoxCommandControl(Component component, Size newSize)
        {
            TextBoxCommandControl originalComponent = (TextBoxCommandControl)component;

            // Shares the command counter and point with CommandControl duplicates.
            if (_lastCommandDuplicatedPoint != originalComponent.Location)
            {
                _lastCommandDuplicatedPoint = originalComponent.Location;
                _commandDuplicateCounter = 0;
            }

            TextBoxCommandControl duplicatedControl = (TextBoxCommandControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(TextBoxCommandControl), originalComponent.Size, originalComponent.Location);

            duplicatedControl.CloneTextBoxCommandDataProperties(duplicatedControl, originalComponent, false);


            // Location is not assigned in this method. The copy keeps the location CreateControl
            // gave it unless the clone call or the ContainerLocation attribute moves it.
            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _commandDuplicateCounter);

            // attributes common to all BoxControlBase
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            duplicatedControl.BringToFront();

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }

        /// <summary>
        /// Parameter text boxes keep a counter separate from command text boxes, so the two kinds
        /// cascade independently.
        /// </summary>
        private void CloneAndDesignTextBoxParameterControl(Component component, Size newSize)
        {
            TextBoxParameterControl originalComponent = (TextBoxParameterControl)component;

            if (_lastParameterDuplicatedPoint != originalComponent.Location)
            {
                _lastParameterDuplicatedPoint = originalComponent.Location;
                _parameterDuplicateCounter = 0;
            }

            TextBoxParameterControl duplicatedControl = (TextBoxParameterControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(TextBoxParameterControl), originalComponent.Size, originalComponent.Location);

            duplicatedControl.CloneTextBoxParameterDataProperties(duplicatedControl, originalComponent, false);

            // Same offset rule as the command helper, using the parameter counter.
            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _parameterDuplicateCounter);

            // attributes common to all BoxControlBase
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            duplicatedControl.BringToFront();

            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);
        }

        /// <summary>
        /// Plain text boxes follow the same steps as the other text-box helpers, with their own
        /// counter and point.
        /// </summary>
        private void CloneAndDesignTextBoxControl(Component component, Size newSize)
        {
            TextBoxControl originalComponent = (TextBoxControl)component;

            if (_lastTextBoxDuplicatedPoint != originalComponent.Location)
            {
                _lastTextBoxDuplicatedPoint = originalComponent.Location;
                _textBoxDuplicateCounter = 0;
            }

            TextBoxControl duplicatedControl = (TextBoxControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(TextBoxControl), originalComponent.Size, originalComponent.Location);

            duplicatedControl.CloneTextBoxDataProperties(duplicatedControl, originalComponent, false);


            Point newLocation = Point.Add(originalComponent.Location, newSize) + IncrementSize(ref _textBoxDuplicateCounter);

            // attributes common to all BoxControlBase
            duplicatedControl.Attributes.ContainerLocation = newLocation;
            duplicatedControl.Attributes.NeedDesignInitialization = false;
            duplicatedControl.BringToFront();

            // Event wiring comes last, after placement and NeedDesignInitialization have been set.
            _layoutSurfaceHost.InitializeCustomEvents(duplicatedControl);

        }

        /// <summary>
        /// Refreshes the text location and size of the copy, then raises it above the other widgets
        /// so that the new duplicate appears on top.
        /// </summary>
        private void RefreshPropertiesManageZindex<T>(T control) where T : Dalvato.Tools.LayoutObjectsLibrary.BoxControlBase
        {
            // The properties are named by string. Renaming the TextLocation or TextSize properties
            // means updating these literals too, or the refresh will no longer target them.
            control.RefreshData("TextLocation");
            control.RefreshData("TextSize");
            // Raising the copy after the refresh keeps the newest duplicate above its source in
            // z-order.
            control.BringToFront();
        }

        private void OnAggregateOld(object sender, EventArgs e)
        {
            try
            {
                ISelectionService selectionService = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));

                ICollection components = selectionService.GetSelectedComponents();

                // verify that the objects are an instance of the allowed types
                if (components.Count != 2)
                {
                    MessageBox.Show("Select 2 controls to aggregate");
                    return;
                }

                // initialize components to null
                TextBoxControl textBoxControl = null;
                PictureBoxControl pictureBoxControl = null;

                // assign to the predfined variables based on object type.
                foreach (object objectItem in components)
                {
                    if (objectItem is TextBoxControl)
                    {
                        textBoxControl = (TextBoxControl)objectItem;
                    }
                    else
                    {
                        pictureBoxControl = (PictureBoxControl)objectItem;
                    }
                }

                if (textBoxControl == null || pictureBoxControl == null)
                {
                    UIService.ShowWarning(Translation.Translate(DictionaryConstants.AGGREGATION_TYPE_ERROR));
                    return;
                }


                TextBoxDataBaseSerializable tbdb = new TextBoxDataBaseSerializable();
                textBoxControl.SetSerializableFromAttributes(tbdb, textBoxControl);



                string customName = GetNameFromDialog();

                string pathForCustomControl = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, customName);
                

                LayoutHelper.VerifyFolder(pathForCustomControl, true);
                tbdb.Serialize(Path.Combine(pathForCustomControl, LayoutHelper.TEXTBOX_CONTROL_XML));
                PictureBoxDataSerializable pbds = new PictureBoxDataSerializable()
                {
                    PictureBoxLocation = pictureBoxControl.Location,
                    PictureSizeMode = pictureBoxControl.PictureBoxElem.SizeMode
                };
                if (pictureBoxControl.PictureBoxElem.Image != null)
                {
                    pbds.Picture = pictureBoxControl.PictureBoxElem.Image;
                    pbds.PictureBoxSize = pictureBoxControl.Size;
                    pbds.PanelSize = pictureBoxControl.PictureBoxPanel.Size;
                    pbds.PictureSize = pictureBoxControl.PictureBoxElem.Size;
                    pbds.PictureName = pictureBoxControl.Attributes.PictureName;
                    pbds.PictureBorderSize = pictureBoxControl.PictureBoxPanel.Padding.All;
                    pbds.PictureBorderColor = pictureBoxControl.PictureBoxPanel.BackColor;
                }
                pbds.Serialize(Path.Combine(pathForCustomControl, LayoutHelper.PICTUREBOX_CONTROL_XML));

                ToolboxManager.AddAggregateControlToToolbox(customName);
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
            }

        }

        /// <summary>
        /// Shows the naming dialog modally and returns the name it holds, which may be empty. The
        /// form is disposed only on the non-empty path.
        /// </summary>
        private string GetNameFromDialog()
        {
            string customName = string.Empty;
            NamingForm namingForm = new NamingForm();
            // ShowDialog blocks until the form closes. Its result code is not checked, so the name
            // is read however the dialog was closed.
            namingForm.ShowDialog();
            customName = namingForm.Name;
            if (customName.Length > 0)
            {
                namingForm.Dispose();
                return customName;
            }
            else return customName;
        }

        /// <summary>
        /// Stores the type's short Name, which BuildAggregation compares against typeof(...).Name
        /// when reading the list back.
        /// </summary>
        private void AggregateListAdd(AggregateListSerializable aggregateList, Type controlType, string controlName)
        {
            // Each call appends one entry through AddObject. Repeated site names are not checked
            // here.
            AggregateObjectSerializable aggregateObjectSerializable = new AggregateObjectSerializable();
            aggregateObjectSerializable.ObjectName = controlName;
            aggregateObjectSerializable.ObjectType = controlType.Name;
            aggregateList.AddObject(aggregateObjectSerializable);
        }

        /// <summary>
        /// Groups the selection into a named saved set and adds it to the toolbox. The checks run
        /// before the naming dialog, so a rejected selection never asks for a name or creates a
        /// folder.
        /// </summary>
        private void OnAggregate(object sender, EventArgs e)
        {
            try
            {
                ISelectionService selectionService = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));

                // The selection is read once, and the same collection goes on to the type checks
                // and the serialization loop.
                ICollection components = selectionService.GetSelectedComponents();

                // The limit comes from the application settings and is also shown in the warning
                // text.
                if (components.Count > Properties.Settings.Default.MaxObjectsToAggregate)
                {
                    // The warning fills the limit into the translated message as its first format
                    // argument.
                    UIService.ShowWarning(string.Format(Translation.Translate(DictionaryConstants.AGGREGATION_OBJECT_LIMIT), Properties.Settings.Default.MaxObjectsToAggregate));
                    return;
                }

                // The counts use "is", so subclasses of AggregateControl or ImageTextPattern also
                // reject the selection. This differs from the exact-type checks used when
                // duplicating.
                int aggregateControlCount = 0;
                int imageTextPatternControlCount = 0;

                foreach (object objectItem in components)
                {
                    if (objectItem is AggregateControl)
                    {
                        aggregateControlCount++;
                    }
                    else if (objectItem is ImageTextPattern)
                    {
                        imageTextPatternControlCount++;
                    }
                }

                // Existing aggregates and image-text patterns cannot be nested in a new group. One
                // such item rejects the whole selection.
                if (aggregateControlCount > 0 || imageTextPatternControlCount > 0)
                {
                    UIService.ShowWarning(Translation.Translate(DictionaryConstants.AGGREGATION_TYPE_ERROR));
                    return;
                }

                // An empty name cancels the grouping; otherwise it builds the folder path.
                // VerifyFolder is called with true before any file is written.
                string customName = GetNameFromDialog();
                if (string.IsNullOrEmpty(customName))
                {
                    return;
                }
                // The group name is combined into the path as typed in the dialog.
                string pathForCustomControl = Path.Combine(LayoutHelper.PATH_AGGREGATIONS, customName);

                LayoutHelper.VerifyFolder(pathForCustomControl, true);

                // Serialization also destroys each widget it writes, so once this call returns the
                // grouped originals are gone from the surface.
                ManageAggregateControlSerialization(pathForCustomControl, components, customName);

                // Added to the toolbox only after serialization succeeds. Any exception is shown
                // to the user and skips this step.
                ToolboxManager.AddAggregateControlToToolbox(customName);
            }
            catch (Exception ex)
            {
                // A failure part-way leaves a folder that may hold some widget files but no list,
                // and no toolbox entry.
                UIService.ShowError(ex);
            }

        }

        /// <summary>
        /// Manages the serialization of each object contained in the aggregation, like digitalresources, analogresources, textboxes, pictureboxes, etc.
        /// Then each object is saved asa an xml file in the path of the Aggregation containing the files.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="selectedComponents"></param>
        /// <param name="customName"></param>
        public void ManageAggregateControlSerialization(string path, ICollection selectedComponents, string customName)
        {
            // One list object gathers an entry per serialized widget and carries the group name.
            // BuildAggregation later reads this list to find the files.
            AggregateListSerializable aggregateList = new AggregateListSerializable();
            aggregateList.AggregateName = customName;
            // A selection with no supported widget still writes a list that holds the name and no
            // entries. The limit checked in OnAggregate counts every selected item, supported or
            // not.
            foreach (object component in selectedComponents)
            {
                // ---------------------------------------------------------------
                // TEXTBOX SERIALIZATION
                // ---------------------------------------------------------------
                if (LayoutHelper.IsATypeOf<TextBoxControl>(component))
                {
                    // Plain text boxes are tested first. The order matters if IsATypeOf accepts
                    // derived types and the other text-box kinds derive from TextBoxControl.
                    SerializeTextBoxControl(path, component, aggregateList);
                }

                // ---------------------------------------------------------------
                // PICTUREBOX SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<PictureBoxControl>(component))
                {
                    SerializePictureBoxControl(path, component, aggregateList);
                }

                // ---------------------------------------------------------------
                // TEXTBOX PARAMETER CONTROL SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(component))
                {
                    SerializeTextBoxParameterControl(path, component, aggregateList);
                }
                // ---------------------------------------------------------------
                // TEXTBOX COMMAND CONTROL SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<TextBoxCommandControl>(component))
                {
                    SerializeTextBoxCommandControl(path, component, aggregateList);
                }

                // ---------------------------------------------------------------
                // DIGITAL RESOURCE CONTROL SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<DigitalResource>(component))
                {
                    SerializeDigitalResource(path, component, aggregateList);
                }

                // ---------------------------------------------------------------
                // ANALOG RESOURCE CONTROL SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<AnalogResource>(component))
                {
                    SerializeAnalogResource(path, component, aggregateList);
                }

                // ---------------------------------------------------------------
                // DEVICE STATUS CONTROL SERIALIZATION
                // ---------------------------------------------------------------
                else if (LayoutHelper.IsATypeOf<DeviceStatus>(component))
                {
                    SerializeDeviceStatus(path, component, aggregateList);
                }
                else
                {
                    continue;
                }


                // This runs only for serialized items, so unsupported types stay on the surface. The
                // removal comes after serialization because the site name used for the file name
                // is read from the live component.
                RemoveComponent(component);
            }

            // The list is written only after the loop completes. If any serializer throws, no list
            // file is written, and components already removed stay removed.
            aggregateList.Serialize(Path.Combine(path, LayoutHelper.AGGREGATE_LIST));
        }

        /// <summary>
        /// Only exact AggregateControl instances are ungrouped. Their child controls are cloned
        /// onto the surface at container location plus child location, then the container is
        /// destroyed.
        /// </summary>
        private void OnDisaggregate()
        {
            try
            {
                ISelectionService selectionService = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
                ICollection components = selectionService.GetSelectedComponents();

                // Aggregates are destroyed while the loop runs over the selection collection. Each
                // one is removed only after its own children have been cloned out.
                foreach (IComponent component in components)
                {
                    if (component.GetType() == typeof(AggregateControl))
                    {
                        // The container's Location becomes the base offset, and each child also
                        // takes its family's cascade step. When that family's counter has just
                        // been reset, a first text box gains an extra (5,5) on top of container
                        // plus child position.
                        CloneComponentCollection(((AggregateControl)component).Controls, FunctionType.DisaggregateFunction, ((AggregateControl)component).Location);
                        // Destroying the container comes after cloning, because the clones are
                        // built from its Controls collection.
                        RemoveComponent(component);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed. Aggregates already ungrouped earlier in the loop
                // stay ungrouped.
                UIService.ShowError(ex);
            }
        }

        private void OnDisaggregateOld()
        {
            try
            {
                ISelectionService selectionService = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
                ICollection components = selectionService.GetSelectedComponents();

                foreach (IComponent component in components)
                {
                    if (component.GetType() == typeof(ImageTextControl))
                    {
                        ImageTextControl PictureTextAnalogControl;
                        PictureTextAnalogControl = (ImageTextControl)component;//instance of original

                        // create two copies
                        PictureBox cloneOfpictureBox1 = (PictureBox)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(System.Windows.Forms.PictureBox), PictureTextAnalogControl.pictureBox1.Size, new Point(PictureTextAnalogControl.pictureBox1.Location.X + LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION, PictureTextAnalogControl.pictureBox1.Location.Y + LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION));
                        cloneOfpictureBox1.Image = PictureTextAnalogControl.pictureBox1.Image;
                        cloneOfpictureBox1.SizeMode = PictureTextAnalogControl.pictureBox1.SizeMode;

                        ((System.Windows.Forms.TextBox)(_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(System.Windows.Forms.TextBox), PictureTextAnalogControl.tbxBottom.Size, new Point(PictureTextAnalogControl.tbxBottom.Location.X + LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION, PictureTextAnalogControl.tbxBottom.Location.Y + LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION)))).Text = PictureTextAnalogControl.tbxBottom.Text;


                        PictureTextAnalogControl.Location = new Point(PictureTextAnalogControl.Location.X + 200.CompareTo(PictureTextAnalogControl.Location.Y + 200));
                        PictureTextAnalogControl.BackColor = Color.DarkGray;
                    }
                    else if (component.GetType() == typeof(PictureLabelAggregateControl))
                    {
                        PictureLabelAggregateControl PictureTextAnalogControl;
                        PictureTextAnalogControl = (PictureLabelAggregateControl)component;//instance of original

                        // create two copies
                        Size sizeForPLCtrl = new Size(PictureTextAnalogControl.PicturePanel.Width + LayoutHelper.LACK_CONTAINER_WIDTH, PictureTextAnalogControl.PicturePanel.Height + LayoutHelper.LACK_CONTAINER_HEIGHT);
                        #region Picture
                        PictureBoxControl CloneOfPLControl = (PictureBoxControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(PictureBoxControl), sizeForPLCtrl,
                            new Point(PictureTextAnalogControl.PicturePanel.Location.X + LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION,
                            PictureTextAnalogControl.PicturePanel.Location.Y + LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION));
                        CloneOfPLControl.PictureBoxElem.Image = PictureTextAnalogControl.Picture.Image;

                        CloneOfPLControl.Attributes.ContainerBackColor = PictureTextAnalogControl.BackColor;
                        CloneOfPLControl.Attributes.ContainerName = PictureTextAnalogControl.Name;
                        CloneOfPLControl.Attributes.ContainerSize = sizeForPLCtrl;
                        CloneOfPLControl.Attributes.Picture = PictureTextAnalogControl.Picture.Image;
                        if (PictureTextAnalogControl.Picture.Image != null)
                        {
                            CloneOfPLControl.Attributes.PictureSize = PictureTextAnalogControl.Picture.Size;
                        }
                        CloneOfPLControl.Attributes.PictureBorderSize = PictureTextAnalogControl.PicturePanel.Padding.All;
                        CloneOfPLControl.Attributes.PictureBorderColor = PictureTextAnalogControl.PicturePanel.BackColor;
                        #endregion

                        #region Label
                        sizeForPLCtrl = new Size(PictureTextAnalogControl.Label.Size.Width + LayoutHelper.LACK_CONTAINER_WIDTH, PictureTextAnalogControl.Label.Size.Height + LayoutHelper.LACK_CONTAINER_WIDTH);
                        TextBoxControl cloneOfPlLabelControl = (TextBoxControl)_layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(TextBoxControl), sizeForPLCtrl, new Point(
                                PictureTextAnalogControl.Label.Location.X + LayoutHelper.DISPLACEMENT_X_ADDING_FOR_DUPLICATION,
                                PictureTextAnalogControl.Picture.Location.Y + LayoutHelper.DISPLACEMENT_Y_ADDING_FOR_DUPLICATION));

                        cloneOfPlLabelControl.TextBoxElem.Text = PictureTextAnalogControl.Label.Text;
                        cloneOfPlLabelControl.SetAttributesFromAggregate(PictureTextAnalogControl, sizeForPLCtrl);
                        #endregion
                    }
                    else if (component.GetType() == typeof(System.Windows.Forms.Button))
                    {
                        // using reflection
                        PropertyDescriptorCollection componentControls = TypeDescriptor.GetProperties(component);

                        string titleValue = componentControls.Find("Title", true).GetValue(component) as string;
                        Color backColorValue = (Color)componentControls.Find("BackColor", true).GetValue(component);
                        Control newObject = _layoutSurfaceHost.TheDesignSurface.CreateControl(typeof(System.Windows.Forms.Button), new Size(100, 50), new Point(300, 300), componentControls);

                        PropertyDescriptorCollection newObjectControls = TypeDescriptor.GetProperties(newObject);
                        if (newObjectControls.Find("Title", true).GetValue(newObject) as string != titleValue)
                        {
                            IDesigner dcv = (IDesigner)_layoutSurfaceHost.TheDesignSurface.GetDesignerHost().GetDesigner(newObject);
                            if (dcv != null && dcv is IComponentInitializer)
                            {
                                ((IComponentInitializer)dcv).InitializeExistingComponent(componentControls);
                            }
                        }

                        // set the title - if applicable
                        PropertyDescriptorCollection newObjcontrols = TypeDescriptor.GetProperties(newObject);
                        if (newObjcontrols.Find("Title", true).GetValue(newObject) as string != titleValue)
                        {
                            PropertyDescriptor pd = newObjcontrols.Find("Title", false);
                            if (pd != null)
                                pd.SetValue(newObject, titleValue);
                        }
                        PropertyDescriptor pd2 = newObjcontrols.Find("Title", false);
                        pd2.GetValue(newObject);


                        ((Button)newObject).Text = titleValue;
                        ((Button)newObject).BackColor = backColorValue;
                    }
                }
            }
            catch (Exception ex)
            {
                UIService.ShowError(ex);
            }
        }

        /// <summary>
        /// Destroys the component through the designer host, which removes it from the surface and
        /// its container.
        /// </summary>
        private void RemoveComponent(object selectedComponent)
        {
            // The designer host is fetched on each call. The argument must implement IComponent,
            // or the cast throws before anything is destroyed.
            _layoutSurfaceHost.TheDesignSurface.GetDesignerHost().DestroyComponent((IComponent)selectedComponent);
        }
    }
}
