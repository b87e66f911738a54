using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Image = System.Drawing.Image;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget
{
    /// <summary>
    /// Designer widget showing one picture with a caption on any side (the toolbox's image with
    /// dynamic label). The picture sits in a panel whose padding and colour make its border; every
    /// setting lives in Attributes and reaches the child controls through RefreshData.
    /// </summary>
    [DefaultProperty("Attributes")]
    public class ImageTextPattern : BoxControlBase
    {
        public PictureBox pbxPicture;
        public Panel pnlPicture;
        public TextBox tbxLabel;
        private ImageTextPatternData _data;

        public ImageTextPattern()
        {
            pbxPicture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.StretchImage, Image = Properties.Resources.Picture_Text, AllowDrop = true, TabStop = false };
            pnlPicture = new Panel { Dock = DockStyle.Fill };
            pnlPicture.Controls.Add(pbxPicture);
            tbxLabel = new TextBox { Dock = DockStyle.Bottom, Multiline = true, BorderStyle = BorderStyle.FixedSingle, TextAlign = HorizontalAlignment.Center, AllowDrop = true, Size = new Size(50, 25) };
            SuspendLayout();
            Controls.Add(pnlPicture);
            Controls.Add(tbxLabel);
            BackColor = Color.FromArgb(224, 224, 224);
            BorderStyle = BorderStyle.FixedSingle;
            Name = "ImageTextPattern";
            Size = new Size(80, 115);
            ResumeLayout(false);
            pbxPicture.DragEnter += (sender, e) => CustomDragEnter(e);
            pbxPicture.DragOver += ImageTextPattern_DragOver;
            pbxPicture.DragDrop += (sender, e) => UndoDragAndDropStyleChanges();
            pbxPicture.DragLeave += (sender, e) => UndoDragAndDropStyleChanges();
            DragEnter += (sender, e) => CustomDragEnter(e);
            DragOver += ImageTextPattern_DragOver;
            DragDrop += (sender, e) => UndoDragAndDropStyleChanges();
            DragLeave += (sender, e) => UndoDragAndDropStyleChanges();

            _data = CreateData();
            _data.PropertyChanged += Data_PropertyChanged;
        }

        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshData(e.PropertyName);
        }

        /// <summary>
        /// The data object the constructor subscribes to; the command widget gives its own.
        /// </summary>
        protected virtual ImageTextPatternData CreateData()
        {
            return new ImageTextPatternData();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageTextPatternData Attributes
        {
            get { return _data; }
            set
            {
                if (value != null)
                {
                    _data.PropertyChanged -= Data_PropertyChanged;
                    _data = value;
                    _data.PropertyChanged += Data_PropertyChanged;
                    RefreshData(null);
                }
            }
        }

        [Browsable(false)]
        public TextBox TextBoxElem => tbxLabel;

        [Browsable(false)]
        public PictureBox PictureBoxElem => pbxPicture;

        [Browsable(false)]
        public Panel PictureBoxPanel => pnlPicture;

        protected override void RefreshContainerSize()
        {
        }

        public override void RefreshData(string propertyChanged)
        {
            if (propertyChanged == null)
            {
                RefreshThis();
                return;
            }

            if (propertyChanged.Equals(LayoutHelper.PROPERTY_CONTAINER_BACKCOLOR))
                BackColor = Attributes.ContainerBackColor;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_CONTAINER_LOCATION))
                Location = Attributes.ContainerLocation;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_CONTAINER_SIZE))
                Size = Attributes.ContainerSize;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_CONTAINER_NAME))
                Name = Attributes.ContainerName;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_TEXT))
                tbxLabel.Text = Attributes.Text;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_CONTENT_ALIGN))
                tbxLabel.TextAlign = Attributes.TextContentAlign;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_LOCATION))
            {
                switch (Attributes.TextPosition)
                {
                    case CaptionPosition.Top: tbxLabel.Dock = DockStyle.Top; break;
                    case CaptionPosition.Left: tbxLabel.Dock = DockStyle.Left; break;
                    case CaptionPosition.Right: tbxLabel.Dock = DockStyle.Right; break;
                    default: tbxLabel.Dock = DockStyle.Bottom; break;
                }
            }
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_FONT))
                tbxLabel.Font = Attributes.TextFont;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_COLOR))
                tbxLabel.ForeColor = Attributes.TextColor;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_BACKGROUND_COLOR))
                SetTextBoxBackgroundColor(tbxLabel, Attributes.TextBackgroundColor);
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_TEXTBOX_SIZE))
                tbxLabel.Size = Attributes.TextAreaSize;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_IMAGE))
                pbxPicture.Image = Attributes.Picture;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_IMAGE_ROTATION))
            {
                if (pbxPicture.Image != null && Attributes.PictureRotation == PictureElementRotation.RotateRight)
                    pbxPicture.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                else if (pbxPicture.Image != null && Attributes.PictureRotation == PictureElementRotation.RotateLeft)
                    pbxPicture.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                pbxPicture.Refresh();
            }
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_IMAGE_SIZE))
                pbxPicture.Size = Attributes.PictureSize;
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_IMAGE_BORDER_SIZE))
                pnlPicture.Padding = new Padding(Attributes.PictureBorderSize);
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_IMAGE_BORDER_COLOR))
                pnlPicture.BackColor = Attributes.PictureBorderColor;

            RefreshThis();
        }

        /// <summary>
        /// Sets the attributes from the control as designed: the container, the caption and the
        /// picture as the toolbox drew them.
        /// </summary>
        public void SetAttributesFromDesign(ImageTextPattern control)
        {
            control.Attributes.ContainerBackColor = control.BackColor;
            control.Attributes.ContainerLocation = control.Location;
            control.Attributes.ContainerSize = control.Size;
            control.Attributes.ContainerAreaWidth = control.Size.Width;
            control.Attributes.ContainerAreaHeight = control.Size.Height;
            control.Attributes.ContainerName = control.Name;
            control.Attributes.TextPosition = CaptionPosition.Bottom;
            control.Attributes.TextFont = control.tbxLabel.Font;
            control.Attributes.TextColor = control.tbxLabel.ForeColor;
            control.Attributes.TextAreaSize = control.tbxLabel.Size;
            control.Attributes.TextBackgroundColor = Color.Transparent;
            control.Attributes.Picture = control.pbxPicture.Image;
            control.Attributes.PictureSize = control.pbxPicture.Size;
            control.Attributes.PictureBorderColor = control.pnlPicture.BackColor;
        }

        /// <summary>
        /// Copies the picture, the caption and every attribute of controlToDuplicate (only the
        /// browsable ones when evaluateOnlyVisible) onto control.
        /// </summary>
        public void CloneImageTextPatternDataProperties(ImageTextPattern control, ImageTextPattern controlToDuplicate, bool evaluateOnlyVisible)
        {
            if (controlToDuplicate.pbxPicture.Image != null)
                control.pbxPicture.Image = (Image)controlToDuplicate.pbxPicture.Image.Clone();
            control.tbxLabel.Text = controlToDuplicate.tbxLabel.Text;

            foreach (PropertyInfo pi in new List<PropertyInfo>(control.Attributes.GetType().GetProperties()))
            {
                object[] browsable = pi.GetCustomAttributes(typeof(BrowsableAttribute), true);
                if (evaluateOnlyVisible && browsable.Length > 0 && !((BrowsableAttribute)browsable[0]).Browsable)
                    continue;
                if (!pi.CanWrite)
                    continue;
                object value = pi.GetValue(controlToDuplicate.Attributes, null);
                if (value != null) pi.SetValue(control.Attributes, value, null);
            }
        }

        private void ImageTextPattern_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    string codeString = CustomDragOver<string>(e);
                    if (codeString != null) GetFormattedTextFromDragSender(codeString, Attributes);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Property-grid data of the image-with-caption widget.
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<ImageTextPatternData>))]
    public class ImageTextPatternData : ImageTextDataBase, ITextData
    {
        [Browsable(false)]
        public string TextParameter { get; set; }

        [Browsable(false)]
        public string TextCommand { get; set; }
    }
}
