/*
 * Converts between the designer's WinForms controls and the serializable layout model, in both
 * directions. On export, ExportComplete walks the components of the design surface's designer host
 * and sends each one, by its type, to a Convert...2Widget method. That method flattens the control
 * into a Widget with "x;y" position and "w;h" size strings. ExportComplete then saves the Layout
 * to a file picked in a save dialog. Aggregates add their children as ordinary widgets, plus an
 * Aggregator that lists the children's ids. On import, the ConvertWidget2... methods parse those
 * strings back into controls, and the font helpers translate between System.Drawing fonts and the
 * CSS-like font record.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Dalvato.Go.Business;
using Dalvato.Go.BusinessObjects.Xml;
using Layout = Dalvato.Go.BusinessObjects.Xml.Layout;
using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;
using System.ComponentModel;
using Dalvato.Tools.LayoutObjectsLibrary.PictureWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
using Dalvato.Tools.LayoutDesigner.Hosting;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Go.Constants;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.CommandWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
using Alignment = Dalvato.Go.BusinessObjects.Xml.TextAlignment;
using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
using Constants = Dalvato.Go.Constants;
using Image = Dalvato.Go.BusinessObjects.Xml.Image;
using Font = Dalvato.Go.BusinessObjects.Xml.Font;
using Label = Dalvato.Go.BusinessObjects.Xml.Label;
using DeviceStatus = Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget.DeviceStatus;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    /// <summary>
    /// Gestore dell'import/export del layout. 
    /// </summary>
    public class ImportExportManager
    {
        #region Private Properties
        /// <summary>
        /// Design surface this manager works on. Export reads its designer host's components, and
        /// the image-text import asks it to create the new control.
        /// </summary>
        private LayoutDesignSurface _designSurface;
        #endregion

        #region Public Properties
        public Control.ControlCollection FormHostControls { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The surface is stored without a null check, so a null surface fails only later, at the
        /// first export or image-text import.
        /// </summary>
        public ImportExportManager(LayoutDesignSurface layoutDesignSurface)
        {
            _designSurface = layoutDesignSurface;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses a "w&lt;sep&gt;h" string into a Size, so "120;40" with separator ';' gives
        /// Size(120, 40). Both parts go through Convert.ToInt16: a non-numeric part throws
        /// FormatException, a value above 32767 throws OverflowException, and a string with no
        /// separator throws IndexOutOfRangeException on the second element. Parts after the second
        /// are ignored.
        /// </summary>
        private Size ConvertSizeFromStringFormat(string sSize, char splitChar)
        {
            string[] sNewSize = sSize.Split(splitChar);
            return new Size(Convert.ToInt16(sNewSize[0]), Convert.ToInt16(sNewSize[1]));
        }

        /// <summary>
        /// Same parsing as the size helper, but into a Point, so "15;-4" gives Point(15, -4).
        /// Negative coordinates are accepted because Int16 is signed.
        /// </summary>
        private Point ConvertLocationFromStringFormat(string sLocation, char splitChar)
        {
            string[] sNewPosition = sLocation.Split(splitChar);
            return new Point(Convert.ToInt16(sNewPosition[0]), Convert.ToInt16(sNewPosition[1]));
        }

        private int GetControlZIndex(Control control)
        {
            try
            {
                int zIndex = control.Parent.Controls.GetChildIndex(control);
                // WinForms keeps child index 0 at the front, so the index is inverted so that a
                // larger NumericZIndex means nearer the front. For example, with 5 controls in the
                // parent, child index 0 gives 4 and child index 4 gives 0. The count comes from the
                // control's own parent, so an aggregate's children are stacked among themselves.
                return control.Parent.Controls.Count - 1 - zIndex;
            }
            catch (Exception)
            {
                // When there is no parent, the exception is swallowed and the widget gets 999.
                return 999;
            }
        }

        /// <summary>
        /// Maps the WinForms alignment to the model's alignment. The three known values map one to
        /// one, and any other value falls back to Center.
        /// </summary>
        private Alignment ConvertTextAlignmentFromHorizontalAlignment(HorizontalAlignment horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Center: return Alignment.Center;
                case HorizontalAlignment.Left: return Alignment.Left;
                case HorizontalAlignment.Right: return Alignment.Right;
                default: return Alignment.Center;
            }
        }

        /// <summary>
        /// Inverse of the previous mapping, used on import. Any model value other than Left, Right
        /// or Center becomes Center, so a round trip keeps those three values unchanged.
        /// </summary>
        private HorizontalAlignment ConvertHorizontalAlignmentFromTextAlignment(Alignment textAlignment)
        {
            switch (textAlignment)
            {
                case Alignment.Center: return HorizontalAlignment.Center;
                case Alignment.Left: return HorizontalAlignment.Left;
                case Alignment.Right: return HorizontalAlignment.Right;
                default: return HorizontalAlignment.Center;
            }
        }

        #region Export
        /// <summary>
        /// Esporta il layout della surface su file .xml serializzato.
        /// </summary>
        public void ExportComplete(FormHostData formHostDataAttributes)
        {
            // Running id shared by every converter call below. Each conversion takes the current
            // value and advances it, so ids start at 0 and follow the order in which the designer
            // container enumerates its components.
            int numericIdUsed = 0;

            // The form's background image travels inside the layout as bytes plus its name.
            ImageToExport image2Export = new ImageToExport
            {
                Binary = Constants.LayoutHelper.SerializeImageToBytes(formHostDataAttributes.HostBackgroundImage),
                Source = formHostDataAttributes.HostBackgroundImageName
            };

            // Canvas is "width;height" of the container area, so 800 by 600 gives "800;600". Any
            // background display mode other than Stretch is written as Center. Refresh and
            // Permission are stored as their ToString text.
            Layout layout = new Layout()
            {
                Canvas = string.Format("{0};{1}", formHostDataAttributes.ContainerAreaWidth, formHostDataAttributes.ContainerAreaHeight),
                BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(formHostDataAttributes.BackColor),
                Refresh = formHostDataAttributes.LayoutRefreshFrequency.ToString(),
                Background = image2Export,
                BackgroundSizeMode = (formHostDataAttributes.HostBackgroundImageDisplay == ImageLayoutValues.Stretch) ? ImageSizeMode.Stretch : ImageSizeMode.Center,
                Permission = formHostDataAttributes.LayoutAccessLevel.ToString(),
                IsDeviceScoped = formHostDataAttributes.ParametricLayout,
            };

            string sFile;

            foreach (Component controlComponent in _designSurface.GetDesignerHost().Container.Components)
            {
                // Reset for each component, so a null after the tests means no widget converter
                // matched this component.
                Widget widget = null;

                //if (presetComponent is TextWidget)
                if (Constants.LayoutHelper.IsATypeOf<TextBoxControl>(controlComponent))
                {
                    // The TextBoxControl and TextBoxCommandControl tests are separate ifs, not
                    // part of the else-if chain below. A component matching more than one test
                    // therefore runs each matching converter, each call consumes a new id, and
                    // widget keeps the last result.
                    widget = ConvertTextBoxControl2Widget((TextBoxControl)controlComponent, numericIdUsed++);
                }

                //if (presetComponent is CommandWidget)
                if (Constants.LayoutHelper.IsATypeOf<TextBoxCommandControl>(controlComponent))
                {
                    widget = ConvertTextBoxCommandControl2Widget((TextBoxCommandControl)controlComponent, numericIdUsed++);
                }

                //if (presetComponent is ParameterWidget)
                if (Constants.LayoutHelper.IsATypeOf<TextBoxParameterControl>(controlComponent))
                {
                    // The else-if chain starts with this test: only the first matching test from
                    // here down runs.
                    widget = ConvertTextBoxParameterControl2Widget((TextBoxParameterControl)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is PictureWidget)
                else if (Constants.LayoutHelper.IsATypeOf<PictureBoxControl>(controlComponent))
                {
                    widget = ConvertPictureBoxControl2Widget((PictureBoxControl)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is ImageTextWidget)
                else if (Constants.LayoutHelper.IsATypeOf<ImageTextPattern>(controlComponent))
                {
                    // Image-text patterns are exported as an Image widget placed at the inner
                    // picture box.
                    widget = ConvertImageTextPattern2Widget((ImageTextPattern)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is CommandWidget)
                else if (Constants.LayoutHelper.IsATypeOf<CommandControl>(controlComponent))
                {
                    widget = ConvertCommandControl2Widget((CommandControl)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is DigitalWidget)
                else if (Constants.LayoutHelper.IsATypeOf<DigitalResource>(controlComponent))
                {
                    widget = ConvertDigital2Widget((DigitalResource)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is DeviceWidget)
                else if (Constants.LayoutHelper.IsATypeOf<DeviceStatus>(controlComponent))
                {
                    widget = ConvertDeviceStatus2Widget((DeviceStatus)controlComponent, numericIdUsed++);
                }
                //if (presetComponent is AnalogWidget)
                else if (Constants.LayoutHelper.IsATypeOf<AnalogResource>(controlComponent))
                {
                    widget = ConvertAnalog2Widget((AnalogResource)controlComponent, numericIdUsed++);
                }

                // Components that match none of the widget types reach this point with widget
                // still null and add nothing here.
                if (widget != null)
                {
                    // Widgets are appended in conversion order, so their list order follows their
                    // ids.
                    layout.Widgets.Add(widget);
                }

                //Check if the Control is an Aggregation
                if (Constants.LayoutHelper.IsATypeOf<AggregateControl>(controlComponent))
                {
                    //Convert Aggregate and add its Widgets to the layout
                    Aggregator aggregator = ConvertAggregate2Widget((AggregateControl)controlComponent, ref numericIdUsed, layout);

                    //Add Aggregation Reference TO THE LAYOUT
                    layout.Aggregators.Add(aggregator);
                }
            }

            // The save dialog receives the export path and the host title. A null or empty result
            // skips both the save and the copy below.
            sFile = Constants.LayoutHelper.SaveXmlFileNameUsingFileDialog(Constants.LayoutHelper.PATH_EXPORT, formHostDataAttributes.HostTitle);
            if (!string.IsNullOrEmpty(sFile))
            {
                layout.SaveToFileSavingMemory(sFile);
            }
            // When the local export folder exists, the saved file is also copied there under the
            // same file name. File.Copy with overwrite true replaces any earlier copy. When the
            // folder is missing, no copy is made.
            if (Directory.Exists(LayoutHelper.TGO_LOCAL_FOLDER_EXPORT) && !string.IsNullOrEmpty(sFile))
            {
                string sFileToCopy = global::System.IO.Path.Combine(Constants.LayoutHelper.TGO_LOCAL_FOLDER_EXPORT,
                        global::System.IO.Path.GetFileName(sFile));
                File.Copy(sFile, sFileToCopy, true);
            }
        }

        /// <summary>
        /// Builds a Label widget from a plain text box. Two sizes are kept: the caption uses the
        /// whole control's Size, while the widget uses the inner TextBoxElem's size. The Label item
        /// carries no data and only marks the widget kind. Position is the control's Location in
        /// its parent, so inside an aggregate it is relative to the aggregate.
        /// </summary>
        public Widget ConvertTextBoxControl2Widget(TextBoxControl tbxControl, int numericId)
        {
            Caption caption = new Caption
            {
                BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(tbxControl.Attributes.TextBackgroundColor),
                Content = tbxControl.Attributes.TextContent,
                Font = ConvertFontsDesigner2Viewer(tbxControl.Attributes.TextFont, tbxControl.Attributes.TextColor),
                Size = string.Format("{0};{1}", tbxControl.Size.Width, tbxControl.Size.Height),
                Text = tbxControl.Attributes.Text,
                Alignment = ConvertTextAlignmentFromHorizontalAlignment(tbxControl.Attributes.TextContentAlign),
            };

            Widget widget = new Widget
            {
                NumericId = numericId,
                NumericZIndex = GetControlZIndex(tbxControl),
                Specific = new WidgetType
                {
                    Item = new Label()
                },
                Position = string.Format("{0};{1}", tbxControl.Location.X, tbxControl.Location.Y),
                Resource = tbxControl.Attributes.TextResource,
                Size = string.Format("{0};{1}", tbxControl.TextBoxElem.Size.Width, tbxControl.TextBoxElem.Size.Height),
                Tooltip = tbxControl.Attributes.TextTooltip,
                Device = tbxControl.Attributes.TextDevice,
                Caption = caption,
                Link = tbxControl.Attributes.LinkRef
            };
            return widget;
        }

        /// <summary>
        /// Command widgets are placed at the picture box, not at the control. The position adds the
        /// control, picture panel and picture box locations: a control at (100, 50), panel at (0,
        /// 20) and picture at (3, 3) give "103;73". Size is the picture box size, while the caption
        /// keeps its own TextAreaSize and relative TextPosition.
        /// </summary>
        public Widget ConvertCommandControl2Widget(CommandControl cc, int numericId)
        {
            Caption caption = new Caption
            {
                BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(cc.Attributes.TextBackgroundColor),
                Content = cc.Attributes.TextContent,
                Font = ConvertFontsDesigner2Viewer(cc.Attributes.TextFont, cc.Attributes.TextColor),
                Size = string.Format("{0};{1}", cc.Attributes.TextAreaSize.Width, cc.Attributes.TextAreaSize.Height),
                Text = cc.Attributes.Text,
                Alignment = ConvertTextAlignmentFromHorizontalAlignment(cc.Attributes.TextContentAlign),
                Position = cc.Attributes.TextPosition
            };

            // Icon = { ... } is a nested object initializer. It sets Source and Binary on the Icon
            // instance the new Command already holds rather than creating one, so Icon must be
            // non-null right after construction or this throws.
            Command command = new Command
            {
                Icon = { Source = cc.Attributes.PictureName, Binary = Constants.LayoutHelper.SerializeImageToBytes(cc.pbxPicture.Image) },
                ImageFormat = new ImageFormat { BorderColor = Constants.LayoutHelper.ConvertColorToHexFormat(cc.Attributes.PictureBorderColor), BorderWidth = cc.Attributes.PictureBorderSize.ToString() },
                Id = cc.Attributes.TextCommand
            };

            // Tooltip, resource and device come from the control's attributes; no Link is written
            // for command widgets.
            Widget widget = new Widget
            {
                NumericId = numericId,
                NumericZIndex = GetControlZIndex(cc),
                Specific = new WidgetType { Item = command },
                Position = string.Format("{0};{1}", cc.Location.X + cc.pnlPicture.Location.X + cc.pbxPicture.Location.X, cc.Location.Y + cc.pnlPicture.Location.Y + cc.pbxPicture.Location.Y),
                Size = string.Format("{0};{1}", cc.pbxPicture.Size.Width, cc.pbxPicture.Size.Height),
                Tooltip = cc.Attributes.TextTooltip,
                Resource = cc.Attributes.TextResource,
                Device = cc.Attributes.TextDevice,
                Caption = caption
            };
            return widget;
        }

        /// <summary>
        /// Text-box commands export a Command holding only the command id and an empty argument
        /// list, with no icon or image format. Unlike the plain text box, neither the widget's
        /// Resource nor the caption's Content is written.
        /// </summary>
        public Widget ConvertTextBoxCommandControl2Widget(TextBoxCommandControl tbxControl, int numericId)
        {
            Caption caption = new Caption
            {
                BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(tbxControl.Attributes.TextBackgroundColor),
                Font = ConvertFontsDesigner2Viewer(tbxControl.Attributes.TextFont, tbxControl.Attributes.TextColor),
                Size = string.Format("{0};{1}", tbxControl.Size.Width, tbxControl.Size.Height),
                Text = tbxControl.Attributes.Text,
                Alignment = ConvertTextAlignmentFromHorizontalAlignment(tbxControl.Attributes.TextContentAlign)
            };
            Command command = new Command
            {
                Id = tbxControl.Attributes.TextCommand,
                Arguments = new List<string>(),
            };

            // Position and size use the control's location and the inner text box size, as for the
            // plain text box.
            Widget widget = new Widget
            {
                NumericId = numericId,
                NumericZIndex = GetControlZIndex(tbxControl),
                Specific = new WidgetType { Item = command },
                Position = string.Format("{0};{1}", tbxControl.Location.X, tbxControl.Location.Y),
                Size = string.Format("{0};{1}", tbxControl.TextBoxElem.Size.Width, tbxControl.TextBoxElem.Size.Height),
                Tooltip = tbxControl.Attributes.TextTooltip,
                Device = tbxControl.Attributes.TextDevice,
                Caption = caption
            };
            return widget;
        }

        /// <summary>
        /// Parameter text boxes reuse the Label widget kind. What sets them apart is Parameter,
        /// which holds the same TextParameter value that also becomes the caption text, in place of
        /// the Text attribute used by the plain text box.
        /// </summary>
        public Widget ConvertTextBoxParameterControl2Widget(TextBoxParameterControl tbxControl, int numericId)
        {

            Label label = new Label();
            Caption caption = new Caption();
            caption.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(tbxControl.Attributes.TextBackgroundColor);
            caption.Content = tbxControl.Attributes.TextContent;
            caption.Font = ConvertFontsDesigner2Viewer(tbxControl.Attributes.TextFont, tbxControl.Attributes.TextColor);
            caption.Size = string.Format("{0};{1}", tbxControl.Size.Width, tbxControl.Size.Height);
            caption.Text = tbxControl.Attributes.TextParameter;
            caption.Alignment = ConvertTextAlignmentFromHorizontalAlignment(tbxControl.Attributes.TextContentAlign);


            Widget widget = new Widget();
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(tbxControl);
            widget.Specific = new WidgetType { Item = label };
            widget.Position = string.Format("{0};{1}", tbxControl.Location.X, tbxControl.Location.Y);
            widget.Resource = tbxControl.Attributes.TextResource;
            widget.Size = string.Format("{0};{1}", tbxControl.TextBoxElem.Size.Width, tbxControl.TextBoxElem.Size.Height);
            widget.Tooltip = tbxControl.Attributes.TextTooltip;
            widget.Device = tbxControl.Attributes.TextDevice;
            widget.Parameter = tbxControl.Attributes.TextParameter;
            widget.Caption = caption;
            widget.Parameter = tbxControl.Attributes.TextParameter;
            return widget;
        }

        /// <summary>
        /// Pictures export with no caption, an empty tooltip, and no resource or device. Border
        /// width is written with PictureBorderSize.ToString(), the text the import side reads back
        /// with Convert.ToInt16.
        /// </summary>
        public Widget ConvertPictureBoxControl2Widget(PictureBoxControl pbxControl, int numericId)
        {
            Image image = new Image();
            // Writes into image.Picture directly, so Image must hold a Picture instance once
            // constructed.
            image.Picture.Binary = Constants.LayoutHelper.SerializeImageToBytes(pbxControl.PictureBoxElem.Image);
            image.Picture.Source = pbxControl.Attributes.PictureName;
            image.Format = new ImageFormat
            {
                BorderColor = Constants.LayoutHelper.ConvertColorToHexFormat(pbxControl.Attributes.PictureBorderColor),
                BorderWidth = pbxControl.Attributes.PictureBorderSize.ToString()
            };

            Widget widget = new Widget();
            widget.Specific = new WidgetType() { Item = image };
            widget.Position = string.Format("{0};{1}", pbxControl.Location.X, pbxControl.Location.Y);
            widget.Size = string.Format("{0};{1}", pbxControl.PictureBoxElem.Size.Width, pbxControl.PictureBoxElem.Size.Height);
            widget.Tooltip = "";
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(pbxControl);
            widget.Link = pbxControl.Attributes.LinkRef;

            return widget;
        }

        /// <summary>
        /// Exported as the same Image kind as a plain picture, but with a caption and the control's
        /// tooltip, resource and device. Position sums the picture box location through its panel
        /// and the control, as in the command converter. The widget position therefore marks the
        /// image, not the whole container, which is what the image-text import expects.
        /// </summary>
        public Widget ConvertImageTextPattern2Widget(ImageTextPattern itc2, int numericId)
        {
            Caption caption = new Caption();
            caption.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(itc2.Attributes.TextBackgroundColor);
            caption.Content = itc2.Attributes.TextContent;
            caption.Font = ConvertFontsDesigner2Viewer(itc2.Attributes.TextFont, itc2.Attributes.TextColor);
            caption.Size = string.Format("{0};{1}", itc2.Attributes.TextAreaSize.Width, itc2.Attributes.TextAreaSize.Height);
            caption.Text = itc2.Attributes.Text;
            caption.Alignment = ConvertTextAlignmentFromHorizontalAlignment(itc2.Attributes.TextContentAlign);
            caption.Position = itc2.Attributes.TextPosition;

            Image image = new Image();
            image.Picture.Source = itc2.Attributes.PictureName;
            image.Picture.Binary = Constants.LayoutHelper.SerializeImageToBytes(itc2.PictureBoxElem.Image);
            image.Format = new ImageFormat
            {
                BorderColor = Constants.LayoutHelper.ConvertColorToHexFormat(itc2.Attributes.PictureBorderColor),
                BorderWidth = itc2.Attributes.PictureBorderSize.ToString()
            };


            Widget widget = new Widget();
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(itc2);
            widget.Specific = new WidgetType() { Item = image };
            widget.Position = string.Format("{0};{1}", itc2.Location.X + itc2.PictureBoxPanel.Location.X + itc2.PictureBoxElem.Location.X, itc2.Location.Y + itc2.PictureBoxPanel.Location.Y + itc2.PictureBoxElem.Location.Y);
            widget.Size = string.Format("{0};{1}", itc2.PictureBoxElem.Size.Width, itc2.PictureBoxElem.Size.Height);
            widget.Tooltip = itc2.Attributes.TextTooltip;
            widget.Resource = itc2.Attributes.TextResource;
            widget.Device = itc2.Attributes.TextDevice;
            widget.Caption = caption;
            return widget;
        }

        /// <summary>
        /// Digital resources keep a default icon plus one icon per multi-state entry. When the
        /// entry list is null, Icons is set to an empty list rather than null. The Pattern string
        /// is copied as is.
        /// </summary>
        public Widget ConvertDigital2Widget(DigitalResource drs, int numericId)
        {
            Caption caption = new Caption();
            caption.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(drs.Attributes.TextBackgroundColor);
            caption.Content = drs.Attributes.TextContent;
            caption.Font = ConvertFontsDesigner2Viewer(drs.Attributes.TextFont, drs.Attributes.TextColor);
            caption.Size = string.Format("{0};{1}", drs.Attributes.TextAreaSize.Width, drs.Attributes.TextAreaSize.Height);
            caption.Text = drs.Attributes.Text;
            caption.Alignment = ConvertTextAlignmentFromHorizontalAlignment(drs.Attributes.TextContentAlign);
            caption.Position = drs.Attributes.TextPosition;

            // The default icon is exported as bytes plus its name, the same pair used for the
            // layout background.
            ResourceDigital resource_Digital = new ResourceDigital();
            resource_Digital.DefaultIcon = new ImageToExport
            {
                Binary = Constants.LayoutHelper.SerializeImageToBytes(drs.Attributes.DefaultImage),
                Source = drs.Attributes.DefaultImageName,
            };
            resource_Digital.Pattern = drs.Attributes.Pattern;
            List<ImageToExport> listOfImages = new List<ImageToExport>();
            if (drs.Attributes.MultiState.listOfMultiStateData != null)
            {
                // Entries are visited in list order, so the icon at each index corresponds to the
                // multi-state entry at the same index.
                foreach (MultiStateData multiState in drs.Attributes.MultiState.listOfMultiStateData)
                {
                    ImageToExport imageExport = new ImageToExport();
                    imageExport.Binary = Constants.LayoutHelper.SerializeImageToBytes(multiState.ImageData);
                    imageExport.Source = multiState.ImageName;
                    listOfImages.Add(imageExport);
                }
            }
            resource_Digital.Icons = listOfImages;

            Widget widget = new Widget();
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(drs);
            widget.Specific = new WidgetType() { Item = resource_Digital };
            widget.Position = string.Format("{0};{1}", drs.Location.X + drs.PictureBoxPanel.Location.X + drs.PictureBoxElem.Location.X, drs.Location.Y + drs.PictureBoxPanel.Location.Y + drs.PictureBoxElem.Location.Y);
            widget.Size = string.Format("{0};{1}", drs.PictureBoxElem.Size.Width, drs.PictureBoxElem.Size.Height);
            widget.Tooltip = drs.Attributes.TextTooltip;
            widget.Resource = drs.Attributes.TextResource;
            widget.Device = drs.Attributes.TextDevice;
            widget.Caption = caption;
            return widget;
        }

        /// <summary>
        /// Same as the digital converter, but the item is a DeviceStatus record and the Link
        /// reference is also exported.
        /// </summary>
        public Widget ConvertDeviceStatus2Widget(DeviceStatus ds, int numericId)
        {
            Caption caption = new Caption();
            caption.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(ds.Attributes.TextBackgroundColor);
            caption.Content = ds.Attributes.TextContent;
            caption.Font = ConvertFontsDesigner2Viewer(ds.Attributes.TextFont, ds.Attributes.TextColor);
            caption.Size = string.Format("{0};{1}", ds.Attributes.TextAreaSize.Width, ds.Attributes.TextAreaSize.Height);
            caption.Text = ds.Attributes.Text;
            caption.Alignment = ConvertTextAlignmentFromHorizontalAlignment(ds.Attributes.TextContentAlign);
            caption.Position = ds.Attributes.TextPosition;

            // Fully qualified because the DeviceStatus alias at the top of the file names the
            // designer control, not this model type.
            Dalvato.Go.BusinessObjects.Xml.DeviceStatus deviceStatus = new Dalvato.Go.BusinessObjects.Xml.DeviceStatus();
            deviceStatus.DefaultIcon = new ImageToExport
            {
                Binary = Constants.LayoutHelper.SerializeImageToBytes(ds.Attributes.DefaultImage),
                Source = ds.Attributes.DefaultImageName,
            };
            deviceStatus.Pattern = ds.Attributes.Pattern;
            List<ImageToExport> listOfImages = new List<ImageToExport>();
            if (ds.Attributes.MultiState.listOfMultiStateData != null)
            {
                foreach (MultiStateData multiState in ds.Attributes.MultiState.listOfMultiStateData)
                {
                    ImageToExport imageExport = new ImageToExport();
                    imageExport.Binary = Constants.LayoutHelper.SerializeImageToBytes(multiState.ImageData);
                    imageExport.Source = multiState.ImageName;
                    listOfImages.Add(imageExport);
                }
            }
            deviceStatus.Icons = listOfImages;

            Widget widget = new Widget();
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(ds);
            widget.Specific = new WidgetType() { Item = deviceStatus };
            widget.Position = string.Format("{0};{1}", ds.Location.X + ds.PictureBoxPanel.Location.X + ds.PictureBoxElem.Location.X, ds.Location.Y + ds.PictureBoxPanel.Location.Y + ds.PictureBoxElem.Location.Y);
            widget.Size = string.Format("{0};{1}", ds.PictureBoxElem.Size.Width, ds.PictureBoxElem.Size.Height);
            widget.Tooltip = ds.Attributes.TextTooltip;
            widget.Resource = ds.Attributes.TextResource;
            widget.Device = ds.Attributes.TextDevice;
            widget.Link = ds.Attributes.LinkRef;
            widget.Caption = caption;
            return widget;
        }

        /// <summary>
        /// Analog resources become a slider item. Colors go to hex strings, min and max pass
        /// through Convert.ToDecimal, Kind is always Slider, and orientation follows IsHorizontal.
        /// Unlike the digital and device converters, no icons are exported.
        /// </summary>
        public Widget ConvertAnalog2Widget(AnalogResource ars, int numericId)
        {
            Caption caption = new Caption();
            caption.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(ars.Attributes.TextBackgroundColor);
            caption.Content = ars.Attributes.TextContent;
            caption.Font = ConvertFontsDesigner2Viewer(ars.Attributes.TextFont, ars.Attributes.TextColor);
            caption.Size = string.Format("{0};{1}", ars.Attributes.TextAreaSize.Width, ars.Attributes.TextAreaSize.Height);
            caption.Text = ars.Attributes.Text;
            caption.Alignment = ConvertTextAlignmentFromHorizontalAlignment(ars.Attributes.TextContentAlign);
            caption.Position = ars.Attributes.TextPosition;

            ResourceAnalog resourceAnalog = new ResourceAnalog();
            resourceAnalog.BackgroundColor = Constants.LayoutHelper.ConvertColorToHexFormat(ars.Attributes.SliderBackgroundColor);
            resourceAnalog.SliderColor = Constants.LayoutHelper.ConvertColorToHexFormat(ars.Attributes.SliderFillingColor);
            resourceAnalog.Min = Convert.ToDecimal(ars.Attributes.MinValue);
            resourceAnalog.Max = Convert.ToDecimal(ars.Attributes.MaxValue);
            resourceAnalog.Kind = AnalogWidgetKind.Slider;
            resourceAnalog.Orientation = ars.Attributes.IsHorizontal ? AnalogSliderOrientation.Horizontal : AnalogSliderOrientation.Vertical;


            Widget widget = new Widget();
            widget.NumericId = numericId;
            widget.NumericZIndex = GetControlZIndex(ars);
            widget.Specific = new WidgetType() { Item = resourceAnalog };
            widget.Position = string.Format("{0};{1}", ars.Location.X + ars.PictureBoxPanel.Location.X + ars.PictureBoxElem.Location.X, ars.Location.Y + ars.PictureBoxPanel.Location.Y + ars.PictureBoxElem.Location.Y);
            widget.Size = string.Format("{0};{1}", ars.PictureBoxElem.Size.Width, ars.PictureBoxElem.Size.Height);
            widget.Tooltip = ars.Attributes.TextTooltip;
            widget.Resource = ars.Attributes.TextResource;
            widget.Device = ars.Attributes.TextDevice;
            widget.Caption = caption;
            return widget;
        }

        /// <summary>
        /// Turns an aggregate into an Aggregator holding its device and location, while its child
        /// controls become ordinary widgets appended directly to layout.Widgets. The aggregator
        /// refers to them only by id strings. numericId is passed by ref so the caller's counter
        /// continues past the children: if ids 0 to 2 are used and the aggregate has two children,
        /// they get 3 and 4, Widgets holds "3" and "4", and the caller resumes at 5.
        /// </summary>
        public Aggregator ConvertAggregate2Widget(AggregateControl aggregateControl, ref int numericId, Layout layout)
        {
            // The aggregator's Position is the aggregate's location in its parent, the origin its
            // children's positions are measured from.
            Aggregator aggregate = new Aggregator()
            {
                Device = aggregateControl.Attributes.TextDevice,
                Position = string.Format("{0};{1}", aggregateControl.Location.X, aggregateControl.Location.Y),
            };

            // Children are read from the aggregate's Controls, so their Location values, and thus
            // their exported positions, are relative to the aggregate.
            foreach (Object opControl in aggregateControl.Controls)
            {
                Widget widget = null;

                //Save the actual Numeric ID widget
                int numericActualIdWidget = numericId++;

                //if (opControl is TextWidget)
                if (LayoutHelper.IsATypeOf<TextBoxControl>(opControl))
                {
                    // The id was taken before the type tests, so a child matching no type still
                    // consumes an id and leaves a gap in the numbering.
                    widget = ConvertTextBoxControl2Widget((TextBoxControl)opControl, numericActualIdWidget);
                }

                //if (opControl is CommandWidget)
                if (LayoutHelper.IsATypeOf<TextBoxCommandControl>(opControl))
                {
                    widget = ConvertTextBoxCommandControl2Widget((TextBoxCommandControl)opControl, numericActualIdWidget);
                }

                // As in ExportComplete, the two tests above are separate ifs, and the else-if
                // chain begins with this test.
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(opControl))
                {
                    widget = ConvertTextBoxParameterControl2Widget((TextBoxParameterControl)opControl, numericActualIdWidget);
                }


                //if (opControl is PictureWidget)
                else if (LayoutHelper.IsATypeOf<PictureBoxControl>(opControl))
                {
                    widget = ConvertPictureBoxControl2Widget((PictureBoxControl)opControl, numericActualIdWidget);
                }
                //if (opControl is CommandWidget)
                else if (LayoutHelper.IsATypeOf<CommandControl>(opControl))
                {
                    widget = ConvertCommandControl2Widget((CommandControl)opControl, numericActualIdWidget);
                }
                //if (opControl is DigitalWidget)
                else if (LayoutHelper.IsATypeOf<DigitalResource>(opControl))
                {
                    widget = ConvertDigital2Widget((DigitalResource)opControl, numericActualIdWidget);
                }
                //if (opControl is DeviceWidget)
                else if (LayoutHelper.IsATypeOf<DeviceStatus>(opControl))
                {
                    widget = ConvertDeviceStatus2Widget((DeviceStatus)opControl, numericActualIdWidget);
                }
                //if (opControl is AnalogWidget)
                else if (LayoutHelper.IsATypeOf<AnalogResource>(opControl))
                {
                    widget = ConvertAnalog2Widget((AnalogResource)opControl, numericActualIdWidget);
                }

                // Only converted children are recorded, in both the layout and the aggregator, so
                // every id in the aggregator names a widget added to layout.Widgets.
                if (widget != null)
                {
                    //Add widgets TO THE LAYOUT
                    layout.Widgets.Add(widget);

                    //Add Aggregation Reference TO THE AGG
                    aggregate.Widgets.Add(numericActualIdWidget.ToString());
                }
            }
            return aggregate;
        }
        #endregion

        #region Import
        /// <summary>
        /// Fills an existing image-text control from an Image widget without changing its container
        /// size or location. The current font and color are passed in, but
        /// ConvertFontFromViewerToDesigner replaces both.
        /// </summary>
        public ImageTextPattern ConvertWidget2ImageTextPattern(Widget widget, ImageTextPattern itc2)
        {
            Caption caption = widget.Caption;
            // The caption background color sets both the container back color and the text
            // background.
            itc2.Attributes.ContainerBackColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            itc2.Attributes.TextContent = caption.Content;
            System.Drawing.Font font = itc2.Attributes.TextFont;
            Color fontColor = itc2.Attributes.TextColor;
            ConvertFontFromViewerToDesigner(ref font, ref fontColor, caption.Font);
            itc2.Attributes.TextFont = font;
            itc2.Attributes.TextColor = fontColor;
            itc2.Attributes.TextBackgroundColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            Size captionSize = ConvertSizeFromStringFormat(caption.Size, LayoutHelper.SPLIT_CHAR);
            itc2.Attributes.TextAreaSize = captionSize;
            itc2.Attributes.Text = caption.Text;
            itc2.Attributes.TextPosition = caption.Position;
            itc2.Attributes.TextDevice = widget.Device;
            itc2.Attributes.TextResource = widget.Resource;

            // Specific.Item must be an Image; any other item type throws InvalidCastException
            // here.
            Image image = (Image)widget.Specific.Item;
            itc2.Attributes.PictureName = image.Picture.Source;
            itc2.Attributes.Picture = Constants.LayoutHelper.DeserializeImageFromBytes(image.Picture.Binary);
            itc2.Attributes.PictureBorderColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(image.Format.BorderColor);
            // The BorderWidth text is parsed with Convert.ToInt16 and then widened to int. A
            // non-numeric width throws FormatException.
            itc2.Attributes.PictureBorderSize = (int)Convert.ToInt16(image.Format.BorderWidth);
            return itc2;
        }

        /// <summary>
        /// Builds a new text box from a Label widget by splitting its position and size strings.
        /// Position and size go to the inner TextBoxElem, not to the outer control.
        /// </summary>
        public TextBoxControl ConvertWidget2TextBoxControl(Widget widget)
        {
            TextBoxControl tbxControl1 = new TextBoxControl();
            // Convert.ToChar(";") gives ';'. The numbers pass through Convert.ToInt16, so the same
            // format and range rules as the size helper apply.
            string[] sPosition = widget.Position.Split(Convert.ToChar(";"));
            tbxControl1.TextBoxElem.Location = new Point(Convert.ToInt16(sPosition[0]), Convert.ToInt16(sPosition[1]));
            tbxControl1.Attributes.TextResource = widget.Resource;
            string[] sSize = widget.Size.Split(Convert.ToChar(";"));
            tbxControl1.TextBoxElem.Size = new Size(Convert.ToInt16(sSize[0]), Convert.ToInt16(sSize[1]));
            tbxControl1.Attributes.TextDevice = widget.Device;

            Caption caption = widget.Caption;
            tbxControl1.Attributes.ContainerBackColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            tbxControl1.Attributes.TextContent = caption.Content;
            System.Drawing.Font font = tbxControl1.Attributes.TextFont;
            Color fontColor = tbxControl1.Attributes.TextColor;
            ConvertFontFromViewerToDesigner(ref font, ref fontColor, caption.Font);
            tbxControl1.Attributes.TextFont = font;
            tbxControl1.Attributes.TextColor = fontColor;
            tbxControl1.Attributes.TextBackgroundColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            // The caption size is assigned to TextBoxElem.Size after the widget size, so the
            // caption's dimensions are the ones the text box keeps.
            sSize = caption.Size.Split(Convert.ToChar(";"));
            tbxControl1.TextBoxElem.Size = new Size(Convert.ToInt16(sSize[0]), Convert.ToInt16(sSize[1]));
            tbxControl1.Attributes.Text = caption.Text;
            tbxControl1.Attributes.TextContentAlign = ConvertHorizontalAlignmentFromTextAlignment(caption.Alignment);
            tbxControl1.Attributes.LinkRef = widget.Link;
            return tbxControl1;
        }

        /// <summary>
        /// Recreates an image-text control on the design surface from an Image widget. The widget's
        /// position and size describe only the picture. The container's size and origin are
        /// therefore rebuilt from the picture, its border, and the caption's size and side.
        /// </summary>
        public ImageTextPattern ConvertWidget2ImageTextPattern(Widget widget)
        {
            // Gap added between picture and caption along the caption's side, used in both the
            // size and the origin math below.
            const int horizontalMargin = 6;
            const int verticalMargin = 6;

            Caption caption = widget.Caption;
            // Same Image cast as the other overload: a widget of another kind throws
            // InvalidCastException.
            Image image = (Image)widget.Specific.Item;

            Size imageSize = ConvertSizeFromStringFormat(widget.Size, LayoutHelper.SPLIT_CHAR);

            short borderSize = Convert.ToInt16(image.Format.BorderWidth);
            // The border is added once per dimension, so a 40 by 40 picture with border 2 gives 42
            // by 42.
            Size imageCompleteSize = new Size(imageSize.Width + borderSize, imageSize.Height + borderSize);

            Size captionSize = ConvertSizeFromStringFormat(caption.Size, LayoutHelper.SPLIT_CHAR);
            Size itc2Size = imageSize;
            // A caption above or below stacks vertically: width is the wider of picture and
            // caption, and height adds both plus the gap. A 42x42 picture with a 60x20 caption
            // gives 60x68. Left or right places them side by side, giving 42+60+6=108 wide and
            // max(42, 20)=42 high. Any other caption position keeps the bare picture size.
            switch (caption.Position)
            {
                case CaptionPosition.Top:
                case CaptionPosition.Bottom:
                    itc2Size = new Size(Math.Max(imageCompleteSize.Width, captionSize.Width), imageCompleteSize.Height + captionSize.Height + verticalMargin);
                    break;
                case CaptionPosition.Left:
                case CaptionPosition.Right:
                    itc2Size = new Size(imageCompleteSize.Width + captionSize.Width + horizontalMargin, Math.Max(imageCompleteSize.Height, captionSize.Height));
                    break;
            }

            Point imagePosition = ConvertLocationFromStringFormat(widget.Position, LayoutHelper.SPLIT_CHAR);
            // The container origin moves up and left by the border width, so "100;100" with border
            // 2 gives (98, 98).
            Point itc2Position = new Point(imagePosition.X - borderSize, imagePosition.Y - borderSize);
            Point captionPosition = itc2Position;
            //I'm calculating the position for the caption
            switch (caption.Position)
            {
                // A caption on top moves the origin up by the caption height. When the caption is
                // wider than the picture, it also moves the origin left by half the difference: a
                // 40-wide picture with a 60x20 caption turns (98, 98) into (88, 78).
                case CaptionPosition.Top:
                    if (imageSize.Width >= captionSize.Width)
                    {
                        captionPosition = new Point(itc2Position.X, itc2Position.Y - captionSize.Height);
                    }
                    else
                    {
                        int horizontalDifference = captionSize.Width - imageSize.Width;
                        captionPosition = new Point(itc2Position.X - horizontalDifference / 2, itc2Position.Y - captionSize.Height);
                    }

                    break;
                // A caption below keeps the origin's Y. Only the same half-width shift applies,
                // and only when the caption is wider than the picture.
                case CaptionPosition.Bottom:
                    if (imageSize.Width >= captionSize.Width)
                    {
                        captionPosition = new Point(itc2Position.X, itc2Position.Y);
                    }
                    else
                    {
                        int horizontalDifference = captionSize.Width - imageSize.Width;
                        captionPosition = new Point(itc2Position.X - horizontalDifference / 2, itc2Position.Y);
                    }
                    break;
                // A caption on the left moves the origin left by the caption width plus the gap:
                // (98, 98) with a 60-wide caption gives (32, 98).
                case CaptionPosition.Left:
                    captionPosition = new Point(itc2Position.X - captionSize.Width - horizontalMargin, itc2Position.Y);
                    break;
                // On the right, the origin stays at the picture's top-left corner less the border.
                case CaptionPosition.Right:
                    captionPosition = itc2Position;
                    break;
            }
            // Created through the design surface at the computed origin and size, not with new as
            // in the text-box import. The cast requires CreateControl to return an
            // ImageTextPattern.
            ImageTextPattern itc2 = (ImageTextPattern)_designSurface.CreateControl(typeof(ImageTextPattern), itc2Size,
                captionPosition, null);

            itc2.Attributes.ContainerBackColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            // The computed location and size are also stored in the attributes, matching the size
            // and location passed to CreateControl.
            itc2.Attributes.ContainerLocation = captionPosition;
            itc2.Attributes.ContainerSize = itc2Size;
            itc2.Attributes.TextContent = caption.Content;
            System.Drawing.Font font = itc2.Attributes.TextFont;
            Color fontColor = itc2.Attributes.TextColor;
            ConvertFontFromViewerToDesigner(ref font, ref fontColor, caption.Font);
            itc2.Attributes.TextFont = font;
            itc2.Attributes.TextColor = fontColor;
            itc2.Attributes.TextBackgroundColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(caption.BackgroundColor);
            itc2.Attributes.TextAreaSize = captionSize;
            itc2.Attributes.Text = caption.Text;
            itc2.Attributes.TextPosition = caption.Position;
            itc2.Attributes.TextDevice = widget.Device;
            itc2.Attributes.TextResource = widget.Resource;
            itc2.Attributes.Picture = Constants.LayoutHelper.DeserializeImageFromBytes(image.Picture.Binary);
            itc2.Attributes.PictureName = image.Picture.Source;
            itc2.Attributes.PictureBorderColor = Constants.LayoutHelper.ConvertColorFromHtmlColor(image.Format.BorderColor);
            // Reuses the border width parsed above; the short value widens implicitly.
            itc2.Attributes.PictureBorderSize = borderSize;
            return itc2;
        }
        #endregion

        #region Font
        /// <summary>
        /// Maps a System.Drawing font and color to the model's CSS-like font: family name, hex
        /// color and size text. The Bold, Italic, Strikeout and Underline flags map to weight,
        /// style and decoration. Only one decoration is stored, and Underline is checked last, so a
        /// font that is both struck out and underlined exports with Underline.
        /// </summary>
        public Font ConvertFontsDesigner2Viewer(System.Drawing.Font layoutFont, System.Drawing.Color fontColor)
        {
            Font newFont = new Font();
            newFont.Family = layoutFont.FontFamily.Name;
            newFont.Color = Constants.LayoutHelper.ConvertColorToHexFormat(fontColor);
            // The size is written with float.ToString in the current culture, for example "9.75"
            // or "9,75". The import side reads it back with float.Parse, which also uses the
            // current culture.
            newFont.Size = layoutFont.Size.ToString();
            newFont.Style = CssFontStyle.Normal;
            newFont.Weight = CssFontWeight.Normal;
            newFont.TextDecoration = CssTextDecoration.None;
            // Each flag is tested with a mask, so a combined style such as Bold | Italic sets both
            // weight and style.
            FontStyle controlFontStyle = layoutFont.Style;
            if ((controlFontStyle & FontStyle.Bold) == FontStyle.Bold)
            {
                newFont.Weight = CssFontWeight.Bold;
            }
            if ((controlFontStyle & FontStyle.Italic) == FontStyle.Italic)
            {
                newFont.Style = CssFontStyle.Italic;
            }
            if ((controlFontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                newFont.TextDecoration = CssTextDecoration.LineThrough;
            }
            if ((controlFontStyle & FontStyle.Underline) == FontStyle.Underline)
            {
                newFont.TextDecoration = CssTextDecoration.Underline;
            }
            return newFont;
        }

        /// <summary>
        /// Rebuilds a System.Drawing font and color from the model font. The incoming font and
        /// color are never read, only replaced, so callers may pass any value. Style flags start at
        /// Regular, which is 0, and are ORed in: Italic from the style, Bold from the weight, and
        /// Underline or Strikeout from the decoration.
        /// </summary>
        public void ConvertFontFromViewerToDesigner(ref System.Drawing.Font font, ref System.Drawing.Color color, Font xmlFont)
        {
            FontStyle controlFontStyle = FontStyle.Regular;
            switch (xmlFont.Style)
            {
                case CssFontStyle.Normal:
                    // ORing Regular, which is 0, leaves the flags unchanged; Normal style adds
                    // nothing.
                    controlFontStyle = controlFontStyle | FontStyle.Regular;
                    break;
                case CssFontStyle.Italic:
                    controlFontStyle = controlFontStyle | FontStyle.Italic;
                    break;
            }
            if (xmlFont.Weight == CssFontWeight.Bold)
            {
                controlFontStyle = controlFontStyle | FontStyle.Bold;
            }
            switch (xmlFont.TextDecoration)
            {
                case CssTextDecoration.Underline:
                    controlFontStyle = controlFontStyle | FontStyle.Underline;
                    break;
                case CssTextDecoration.LineThrough:
                    controlFontStyle = controlFontStyle | FontStyle.Strikeout;
                    break;
            }
            // float.Parse throws FormatException when the size text does not parse in the current
            // culture.
            font = new System.Drawing.Font(xmlFont.Family, float.Parse(xmlFont.Size), controlFontStyle);
            color = Constants.LayoutHelper.ConvertColorFromHtmlColor(xmlFont.Color);
        }
        #endregion
        #endregion
    }
}
