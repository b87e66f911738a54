/*
 * A Windows Forms control that shows a picture inside a bordered panel next to a multiline text
 * box, and keeps both in step with an ImageTextData object. Changes flow both ways. When the data
 * raises PropertyChanged, RefreshData copies the named property onto the child controls. Typing in
 * the text box, or dragging text or an image over the control, writes back into the data.
 * SetAttributesFromDesign fills a control's data from its current on-screen state.
 * ClonePictureLabelBoxDataProperties copies child controls and data properties from one instance
 * to another.
 */
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation
{
    [ToolboxBitmap(typeof(PictureLabelAggregateControl), @"C:\Anchor.ico")]
    public class PictureLabelAggregateControl : BoxControlBase
    {
        #region Attributes

        private Container container;
        private PictureBox pbxPicture;
        private TextBox label;
        private Panel pnlPicture;      

        private ImageTextData _imageTextData;

        /// <summary>
        /// Hides the base Attributes with an ImageTextData. Assigning null is ignored and keeps the
        /// current object. A new object has the handler moved off the old one, so the old data no
        /// longer drives this control. RefreshData(null) then maps to an empty name, matches no
        /// branch and only repaints.
        /// </summary>
        [Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ImageTextData Attributes
        {
            get { return _imageTextData; }
            set
            {
                if (value != null)
                {
                    if (_imageTextData != null)
                    {
                        _imageTextData.PropertyChanged -= ImageTextData_PropertyChanged;
                    }
                    _imageTextData = value;
                    _imageTextData.PropertyChanged += ImageTextData_PropertyChanged;
                    RefreshData(null);
                }
            }
        }

        /// <summary>
        /// Each of these setters replaces only the field. The new control is not added to Controls
        /// and gets none of the handlers wired in the constructor or InitializeComponent.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PictureBox Picture
        {
            get { return pbxPicture; }
            set { pbxPicture = value; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBox Label
        {
            get { return label; }
            set { label = value; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel PicturePanel
        {
            get { return pnlPicture; }
            set { pnlPicture = value; }
        }       

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because the lines after it use pbxPicture and label.
        /// Drag handlers are also wired on the picture box, because it fills its panel and a drag
        /// over it is delivered to the picture box rather than to this control.
        /// </summary>
        public PictureLabelAggregateControl()
        {
            InitializeComponent();

            AllowDrop = true;
            pbxPicture.AllowDrop = true;
            pbxPicture.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragEnter);
            pbxPicture.DragOver += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragOver);
            pbxPicture.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragDrop);
            pbxPicture.DragLeave += new System.EventHandler(this.ImageTextControl_DragLeave);
            label.AllowDrop = true;

            // Replaces the 5x20 size set in InitializeComponent with LayoutHelper's starting size.
            label.Width = LayoutHelper.TEXTBOX_INIT_WIDTH;
            label.Height = LayoutHelper.TEXTBOX_INIT_HEIGTH;

            // A default data object is created so Attributes is never null and the handler is
            // attached from the start.
            _imageTextData = new ImageTextData();
            _imageTextData.PropertyChanged += ImageTextData_PropertyChanged;
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Builds the child tree: pbxPicture docked to fill pnlPicture, then pnlPicture and label
        /// added to this control. Layout is suspended while properties are set and resumed at the
        /// end. label's TextChanged is wired here, so any change to label.Text, from code or
        /// typing, writes into Attributes.Text.
        /// </summary>
        private void InitializeComponent()
        {            
            this.pbxPicture = new System.Windows.Forms.PictureBox();
            this.label = new System.Windows.Forms.TextBox();
            this.pnlPicture = new System.Windows.Forms.Panel();
           
            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).BeginInit();
            this.pnlPicture.SuspendLayout();
            this.SuspendLayout();

            // 
            // pbxPicture
            // 
            this.pbxPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbxPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxPicture.Location = new System.Drawing.Point(0, 0);
            this.pbxPicture.Margin = new System.Windows.Forms.Padding(0);
            this.pbxPicture.Name = "pbxPicture";
            this.pbxPicture.Size = new System.Drawing.Size(56, 64);
            this.pbxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPicture.TabIndex = 0;
            this.pbxPicture.TabStop = false;

            //
            // label
            //           
            
            this.label.AllowDrop = true;
            this.label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label.Location = new System.Drawing.Point(32, 80);
            this.label.Margin = new System.Windows.Forms.Padding(0);
            this.label.Multiline = true;
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(5, 20);
            this.label.TabIndex = 2;
            this.label.TextChanged += new System.EventHandler(this.tbxCaption_TextChanged);

            // 
            // pnlPicture
            // 
            this.pnlPicture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlPicture.Controls.Add(this.pbxPicture);
            this.pnlPicture.Location = new System.Drawing.Point(8, 8);
            this.pnlPicture.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Size = new System.Drawing.Size(56, 64);
            this.pnlPicture.TabIndex = 3;

            // 
            // PictureLabelAggregateControl
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            this.Controls.Add(this.pnlPicture);
            this.Controls.Add(this.label);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PictureLabelAggregateControl";
            this.Size = new System.Drawing.Size(73, 104);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(ImageTextControl_QueryContinueDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragDrop);
            this.DragLeave += new System.EventHandler(this.ImageTextControl_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ImageTextControl_GiveFeedback);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragEnter);

            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).EndInit();
            this.pnlPicture.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();                      
        }
            
        #endregion        

        #region Refresh Data
        private void ImageTextData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshData(e.PropertyName);
        }

        /// <summary>
        /// Applies one changed data property to the children, chosen by exact name match; unknown
        /// names and null only repaint. Some branches write back into Attributes (PictureSize,
        /// PictureRotation, PictureBorderColor). If the data raises PropertyChanged for that write,
        /// this method runs again for the new name before the outer call finishes.
        /// </summary>
        public override void RefreshData(string propertyChanged)
        {
            if (propertyChanged == null)
            {
                propertyChanged = string.Empty;
            }

            if (propertyChanged.Equals("ContainerBackColor"))
            {
                BackColor = Attributes.ContainerBackColor;
            }
            else if (propertyChanged.Equals("ContainerLocation"))
            {
                Location = Attributes.ContainerLocation;
            }
            else if (propertyChanged.Equals("ContainerSize"))
            {
                Size = Attributes.ContainerSize;
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                RefreshContainerSize();
            }
            else if (propertyChanged.Equals("ContainerAreaHeight"))
            {
                RefreshContainerSize();
            }
            else if (propertyChanged.Equals("ContainerName"))
            {
                Name = Attributes.ContainerName;
            }
            else if (propertyChanged.Equals("Text"))
            {
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextLocation"))
            {
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextFont"))
            {
                Label.Font = Attributes.TextFont;
                ManageTextChange();                
            }         
            else if (propertyChanged.Equals("TextSize"))
            {
                Label.Size = Attributes.TextAreaSize;
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
                Label.TextAlign = Attributes.TextContentAlign;
            }
            else if (propertyChanged.Equals("TextBackgroundColor"))
            {
                SetTextBoxBackgroundColor(Label, Attributes.TextBackgroundColor);
            }
            else if (propertyChanged.Equals("Picture"))
            {
                // A null picture is ignored, so clearing Attributes.Picture leaves the old image
                // on screen. Otherwise PictureSize takes the image's pixel size, for example
                // 120x80 for a 120x80 image.
                if (Attributes.Picture != null)
                {
                    Picture.Image = Attributes.Picture;
                    Attributes.PictureSize = pbxPicture.Image.Size;                    
                }
            }
            else if (propertyChanged.Equals("PictureRotation"))
            {
                // The brace-less if guards only the switch, so the reset to RotateNone below
                // always runs. That makes rotation a one-shot request. RotateFlip changes the
                // shown Image object in place, for example 120x80 becomes 80x120. That object is
                // the one assigned from Attributes.Picture, so the data's image turns with it.
                if (pbxPicture.Image != null)
                switch (Attributes.PictureRotation)
                {
                    case PictureElementRotation.RotateRight: pbxPicture.Image.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                    case PictureElementRotation.RotateLeft: pbxPicture.Image.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                }
                Attributes.PictureRotation = PictureElementRotation.RotateNone;
            }
            else if (propertyChanged.Equals("PictureSize"))
            {
                pbxPicture.Size = Attributes.PictureSize;
            }
            else if (propertyChanged.Equals("PictureBorderSize"))
            {
                // A width of 0 forces a transparent border colour. The panel's padding becomes the
                // border thickness around the filled picture box: a width of 3 leaves 3 pixels on
                // every side and shrinks the box by 6 in each direction. RefreshImageSizeProperty
                // then records the box's new size.
                if (Attributes.PictureBorderSize == 0)
                {
                    Attributes.PictureBorderColor = Color.Transparent;
                }
                pnlPicture.Padding = new Padding(Attributes.PictureBorderSize);
                RefreshImageSizeProperty();
            }
            else if (propertyChanged.Equals("PictureBorderColor"))
            {
                // The border colour is applied only when an image is shown; without one, the data
                // value is reset to Transparent instead.
                if (pbxPicture.Image != null)
                {
                    pnlPicture.BackColor = Attributes.PictureBorderColor;
                }
                else
                {
                    Attributes.PictureBorderColor = Color.Transparent;
                }
            }            

            RefreshThis();
        }

        /// <summary>
        /// Stores the picture box's on-screen size, not the image's own size, into PictureSize. The
        /// two can differ because the box stretches the image. Without an image, it clears the
        /// border colour instead.
        /// </summary>
        private void RefreshImageSizeProperty()
        {
            if (pbxPicture.Image != null)
            {
                Attributes.PictureSize = new Size(pbxPicture.Size.Width, pbxPicture.Size.Height);
            }
            else
            {
                Attributes.PictureBorderColor = Color.Transparent;
            }
        }

        private void RepositionControls()
        {
        }

        /// <summary>
        /// Every data change takes focus to this control and repaints it at once, since Refresh
        /// paints synchronously.
        /// </summary>
        private void RefreshThis()
        {
            Focus();
            Refresh();
        }

        /// <summary>
        /// Both width and height are read together, so a change to either one applies both current
        /// values.
        /// </summary>
        protected override void RefreshContainerSize()
        {
            Size newContainerSize = new Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            Size = newContainerSize;
        }        

        private void ImageTextControl_Paint(object sender, PaintEventArgs e)
        {
            
        }
        #endregion
        #region Events       

        /// <summary>
        /// A null Text is skipped and the box keeps what it shows. When the text does change,
        /// label's TextChanged handler writes it back into Attributes.Text.
        /// </summary>
        private void ManageTextChange()
        {
            if (Attributes.Text != null)
            {
                Label.Text = Attributes.Text;
            }
         
            RefreshThis();
        }
        private void tbxCaption_TextChanged(object sender, System.EventArgs e)
        {
            Attributes.Text = label.Text;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Child controls in Controls are disposed by the base; container is disposed here as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (container != null)
                {
                    container.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Acts on the control passed in, not on this instance. ContainerSize, ContainerAreaWidth
        /// and ContainerAreaHeight all come from Size: a 73x104 control gives width 73 and height
        /// 104. PictureSize comes from the image's pixel size rather than the picture box's size.
        /// Text position, rotation and text background are set to fixed values.
        /// </summary>
        public void SetAttributesFromDesign(PictureLabelAggregateControl pictureLabelAggregateControl)
        {
            pictureLabelAggregateControl.Attributes.ContainerBackColor = pictureLabelAggregateControl.BackColor;
            pictureLabelAggregateControl.Attributes.ContainerLocation = pictureLabelAggregateControl.Location;
            pictureLabelAggregateControl.Attributes.ContainerSize = pictureLabelAggregateControl.Size;
            pictureLabelAggregateControl.Attributes.ContainerAreaWidth = pictureLabelAggregateControl.Size.Width;
            pictureLabelAggregateControl.Attributes.ContainerAreaHeight = pictureLabelAggregateControl.Size.Height;
            pictureLabelAggregateControl.Attributes.ContainerName = pictureLabelAggregateControl.Name;

            pictureLabelAggregateControl.Attributes.Picture = pictureLabelAggregateControl.pbxPicture.Image;
            if(pictureLabelAggregateControl.pbxPicture.Image != null)
                pictureLabelAggregateControl.Attributes.PictureSize = pictureLabelAggregateControl.pbxPicture.Image.Size;
            pictureLabelAggregateControl.Attributes.PictureRotation = PictureElementRotation.RotateNone;

            pictureLabelAggregateControl.Attributes.TextPosition = Go.BusinessObjects.Xml.CaptionPosition.Bottom;
            pictureLabelAggregateControl.Attributes.TextFont = pictureLabelAggregateControl.Label.Font;
            pictureLabelAggregateControl.Attributes.TextBackgroundColor = Color.Transparent;
        }


        /// <summary>
        /// Copies from controlToDuplicate into control. The image is cloned so the two controls do
        /// not share, and rotate, one object. Panel location and size are copied only when there is
        /// an image. Every public property of the data type needs a BrowsableAttribute, because the
        /// first one found is read without a check.
        /// </summary>
        public void ClonePictureLabelBoxDataProperties(PictureLabelAggregateControl control, PictureLabelAggregateControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            if (controlToDuplicate.pbxPicture.Image != null)
            {
                control.pbxPicture.Image = (Image)controlToDuplicate.pbxPicture.Image.Clone();
                control.PicturePanel.Location = controlToDuplicate.PicturePanel.Location;
                control.PicturePanel.Size = controlToDuplicate.PicturePanel.Size;
            }

            control.Label.Text = controlToDuplicate.Label.Text;
            control.Label.Location = controlToDuplicate.Label.Location;
            control.Label.Size = controlToDuplicate.Label.Size;            

            List<PropertyInfo> allProperties = new List<PropertyInfo>(control.Attributes.GetType().GetProperties());

            foreach (PropertyInfo property in allProperties)
            {
                var attribute = property.GetCustomAttributes(typeof(BrowsableAttribute), false)[0];
                var isVisibleInDesignProperties = ((BrowsableAttribute)attribute).Browsable;

                // With evaluateOnlyVisible false, every property is copied; with true, only those
                // marked Browsable(true) are copied.
                if (evaluateOnlyVisible & !isVisibleInDesignProperties)
                    continue;

                var oldValue = property.GetValue(controlToDuplicate.Attributes, null);

                // Null source values are skipped, so the target keeps its own. Only values whose
                // runtime type is exactly Bitmap are cloned; every other value, including other
                // Image types, is assigned by reference and shared between the two controls.
                if (oldValue != null)
                {
                    if (object.Equals(oldValue.GetType(), typeof(Bitmap)))
                    {
                        object newValue = (oldValue as Bitmap).Clone();
                        property.SetValue(control.Attributes, newValue, null);
                    }
                    else
                    {
                        property.SetValue(control.Attributes, oldValue, null);
                    }
                }
            }
        }

        #endregion

        #region Drag & Drop        

        private void ImageTextControl_DragEnter(object sender, DragEventArgs e)
        {
            CustomDragEnter(e);
        }

        /// <summary>
        /// Text is checked first, so a drag carrying both text and an image sets only
        /// Attributes.Text. Each drag-over event with a non-null result writes the value into the
        /// data again, so the change appears before the drop.
        /// </summary>
        private void ImageTextControl_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                string customValue = CustomDragOver<string>(e);

                if (customValue != null)
                    Attributes.Text = customValue;
            }
            else
            {
                var newPicture = CustomDragOver<System.Drawing.Image>(e);
                if (newPicture != null)
                {
                    Attributes.Picture = newPicture;                    
                }
                
            }
        }

        /// <summary>
        /// Drop and leave both only undo the drag styling, since the value was already applied
        /// during DragOver.
        /// </summary>
        private void ImageTextControl_DragDrop(object sender, DragEventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        private void ImageTextControl_DragLeave(object sender, System.EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        private void ImageTextControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void ImageTextControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {            
        }

        #endregion
    }
}
