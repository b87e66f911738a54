/*
 * A WinForms picture widget for a layout designer: a bordered panel holding a stretched picture
 * box, driven by a PictureBoxData attribute object. Each PropertyChanged raised by that object is
 * routed to RefreshData, which pushes the named value onto the control or its inner picture and
 * panel and can write derived values back into the attributes. The other public methods move state
 * between the control, its attributes and a PictureBoxDataSerializable for saving, loading and
 * duplication. Dragging an image over the control stores it in Attributes.Picture, so it reaches
 * the picture box through the same refresh path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Properties;

namespace Dalvato.Tools.LayoutObjectsLibrary.PictureWidget
{
    public class PictureBoxControl : BoxControlBase
    {
        #region Fields

        private PictureBox pbxPicture;
        private Panel pnlPicture;

        /// <summary>
        /// Owned by this control; the constructor subscribes to its PropertyChanged, and the setter
        /// moves that subscription to the new object.
        /// </summary>
        private PictureBoxData _pictureBoxData;
        #endregion

        #region Properties

        /// <summary>
        /// Content visibility makes the designer serialize the attribute object's own properties
        /// rather than a reference to it.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PictureBoxData Attributes
        {
            get
            {
                return _pictureBoxData;
            }
            set
            {
                // A null assignment is ignored and the current data object stays attached.
                if (value != null)
                {
                    // The handler is moved off the old object first, so edits to a replaced
                    // attribute object no longer reach this control.
                    this._pictureBoxData.PropertyChanged -= new PropertyChangedEventHandler(this.PictureBoxData_PropertyChanged);
                    this._pictureBoxData = value;
                    this._pictureBoxData.PropertyChanged += new PropertyChangedEventHandler(this.PictureBoxData_PropertyChanged);
                    // A null name selects the full-refresh branch of RefreshData instead of a
                    // single-property update.
                    this.RefreshData((IEquatable<string>)null);
                }
            }
        }

        public PictureBox PictureBoxElem
        {
            get
            {
                return this.pbxPicture;
            }
            set
            {
                this.pbxPicture = value;
            }
        }

        public Panel PictureBoxPanel
        {
            get
            {
                return this.pnlPicture;
            }
            set
            {
                this.pnlPicture = value;
            }
        }
        #endregion

        #region Constructors

        public PictureBoxControl()
        {
            InitializeComponent();
            // Drop is enabled on the inner picture, whose drag events are routed to the outer
            // control's handlers.
            pbxPicture.AllowDrop = true;
            pbxPicture.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragEnter);
            pbxPicture.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragOver);
            pbxPicture.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragDrop);
            pbxPicture.DragLeave += new System.EventHandler(this.PictureBoxControl_DragLeave);
            this._pictureBoxData = new PictureBoxData();
            _pictureBoxData.PropertyChanged += new PropertyChangedEventHandler(this.PictureBoxData_PropertyChanged);
        }

        /// <summary>
        /// Default layout: a 92x82 panel with a single-line border whose 90x80 client area is
        /// filled by the picture box, showing a placeholder resource image stretched to fit until a
        /// real picture is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbxPicture = new System.Windows.Forms.PictureBox();
            this.pnlPicture = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).BeginInit();
            this.pnlPicture.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbxPicture
            // 
            this.pbxPicture.BackColor = System.Drawing.SystemColors.Control;
            this.pbxPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxPicture.Image = global::Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.Picture;
            this.pbxPicture.Location = new System.Drawing.Point(0, 0);
            this.pbxPicture.Margin = new System.Windows.Forms.Padding(0);
            this.pbxPicture.Name = "pbxPicture";
            this.pbxPicture.Size = new System.Drawing.Size(90, 80);
            this.pbxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPicture.TabIndex = 0;
            this.pbxPicture.TabStop = false;
            // 
            // pnlPicture
            // 
            this.pnlPicture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPicture.Controls.Add(this.pbxPicture);
            this.pnlPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPicture.Location = new System.Drawing.Point(0, 0);
            this.pnlPicture.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Size = new System.Drawing.Size(92, 82);
            this.pnlPicture.TabIndex = 1;
            // 
            // PictureBoxControl
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlPicture);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PictureBoxControl";
            this.Size = new System.Drawing.Size(92, 82);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.PictureBoxControl_QueryContinueDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragDrop);
            this.DragLeave += new System.EventHandler(this.PictureBoxControl_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.PictureBoxControl_GiveFeedback);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBoxControl_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).EndInit();
            this.pnlPicture.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods

        /// <summary>
        /// RefreshData, refresh Data and fields if a change on PictureBoxData properties occurs.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void PictureBoxData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is passed on as is and matched against literal names in
            // RefreshData.
            this.RefreshData((IEquatable<string>)e.PropertyName);
        }

        /// <summary>
        /// Refresh data, reload whole object data.
        /// </summary>
        /// <param name="propertyChanged">Property</param>
        private void RefreshData(IEquatable<string> propertyChanged)
        {
            // Null means the whole object changed, so only the base refresh runs.
            if (propertyChanged == null)
            {
                this.RefreshThis();
                return;
            }

            // These names must match the PropertyName strings the attribute object raises; a name
            // that matches no branch still falls through to RefreshThis at the end.
            if (propertyChanged.Equals("ContainerBackColor"))
            {
                this.BackColor = Attributes.ContainerBackColor;
            }
            else if (propertyChanged.Equals("ContainerLocation"))
            {
                this.Location = Attributes.ContainerLocation;
            }
            else if (propertyChanged.Equals("ContainerSize"))
            {
                // The picture box is docked to fill the panel, so resizing the control also
                // resizes the picture.
                this.Size = Attributes.ContainerSize;

                // Writes the picture's resulting size back into Attributes.PictureSize, keeping
                // the two in step.
                this.RefreshImageSizeProperty();
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                // Width and height are applied together, so either one changing resizes the
                // control, e.g. width 200 with height 150 gives a 200x150 control.
                this.RefreshContainerSize();

                this.RefreshImageSizeProperty();
            }
            else if (propertyChanged.Equals("ContainerAreaHeight"))
            {
                this.RefreshContainerSize();

                this.RefreshImageSizeProperty();
            }
            else if (propertyChanged.Equals("ContainerName"))
            {
                this.Name = Attributes.ContainerName;
            }
            else if (propertyChanged.Equals("Picture"))
            {
                // With no picture the placeholder resource image is shown; PictureSize is only
                // recorded when a real picture is present.
                pbxPicture.Image = Attributes.Picture ?? Properties.Resources.Picture;
                if (Attributes.Picture != null) Attributes.PictureSize = pbxPicture.Size;
            }
            else if (propertyChanged.Equals("PictureRotation"))
            {
                // Rotation turns the current image in place by a quarter turn; RotateNone and
                // other values leave it unchanged.
                switch (Attributes.PictureRotation)
                {
                    case PictureElementRotation.RotateRight:
                        pbxPicture.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case PictureElementRotation.RotateLeft:
                        pbxPicture.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
                // Resetting to RotateNone makes rotation a one-shot command: each assignment of
                // RotateRight or RotateLeft turns the image once.
                Attributes.PictureRotation = PictureElementRotation.RotateNone;
            }
            else if (propertyChanged.Equals("PictureSize"))
            {
                pbxPicture.Size = Attributes.PictureSize;
            }
            else if (propertyChanged.Equals("PictureBorderSize"))
            {
                // A zero border forces the border colour to transparent.
                if (Attributes.PictureBorderSize == 0) Attributes.PictureBorderColor = Color.Transparent;

                // The border is drawn as panel padding around the filling picture box, whose
                // visible surround is the panel's back colour; e.g. a border of 3 on the default
                // 90x80 client area leaves the picture 84x74, which RefreshImageSizeProperty then
                // records.
                pnlPicture.Padding = new Padding(Attributes.PictureBorderSize);

                this.RefreshImageSizeProperty();
            }
            else if (propertyChanged.Equals("PictureBorderColor"))
            {
                // The border colour is applied only while an image exists; otherwise the stored
                // colour is replaced with transparent.
                if (pbxPicture.Image != null)
                    pnlPicture.BackColor = Attributes.PictureBorderColor;
                else
                    Attributes.PictureBorderColor = Color.Transparent;
            }

            // Runs after every named update, including names that matched no branch.
            this.RefreshThis();
        }

        /// <summary>
        /// Records the picture box's current size when an image is shown; without an image it
        /// clears the border colour instead.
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

        /// <summary>
        /// Control size is derived from the area width and height attributes, not from
        /// ContainerSize.
        /// </summary>
        protected override void RefreshContainerSize()
        {
            Size newSize = new Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            this.Size = newSize;
        }

        //not used
        public override void RefreshData(string propertyChanged) { }

        /// <summary>
        /// Set Attributes from design.
        /// </summary>
        /// <param name="pictureBoxControl">PictureBox Editor in Design</param>
        public void SetAttributesFromDesign(PictureBoxControl pictureBoxControl)
        {
            // Copies the given control's current on-screen state into its own attributes; each
            // assignment can feed back through that control's RefreshData.
            pictureBoxControl.Attributes.ContainerBackColor = pictureBoxControl.BackColor;
            pictureBoxControl.Attributes.ContainerLocation = pictureBoxControl.Location;
            pictureBoxControl.Attributes.ContainerSize = pictureBoxControl.Size;
            pictureBoxControl.Attributes.ContainerAreaWidth = pictureBoxControl.Size.Width;
            pictureBoxControl.Attributes.ContainerAreaHeight = pictureBoxControl.Size.Height;
            pictureBoxControl.Attributes.ContainerName = pictureBoxControl.Name;

            pictureBoxControl.Attributes.Picture = pictureBoxControl.PictureBoxElem.Image;
            // PictureSize is kept unchanged when the picture box has no image.
            if (pictureBoxControl.PictureBoxElem.Image != null) pictureBoxControl.Attributes.PictureSize = pictureBoxControl.PictureBoxElem.Size;
            pictureBoxControl.Attributes.PictureRotation = PictureElementRotation.RotateNone;
            pictureBoxControl.Attributes.PictureBorderSize = pictureBoxControl.PictureBoxPanel.Padding.All;
            pictureBoxControl.Attributes.PictureBorderColor = pictureBoxControl.PictureBoxPanel.BackColor;
        }

        /// <summary>
        /// Prepare the serialization object.
        /// </summary>
        /// <param name="pbxSerialization">Serialization of control</param>
        /// <param name="pbcControl">Control</param>
        public void SetSerializableFromAttributes(PictureBoxDataSerializable pbxSerialization, PictureBoxControl pbcControl)
        {
            // Size mode and location are always written; every other field is filled only when an
            // image exists, so an empty control serializes with their default values.
            pbxSerialization.PictureSizeMode = pbcControl.PictureBoxElem.SizeMode;
            pbxSerialization.PictureBoxLocation = pbcControl.Location;
            if (pbcControl.PictureBoxElem.Image != null)
            {
                pbxSerialization.Picture = pbcControl.PictureBoxElem.Image;
                pbxSerialization.PictureBoxSize = pbcControl.Size;
                pbxSerialization.PanelSize = pbcControl.PictureBoxPanel.Size;
                pbxSerialization.PictureSize = pbcControl.PictureBoxElem.Size;
                pbxSerialization.PictureName = pbcControl.Attributes.PictureName;
                pbxSerialization.PictureBorderSize = pbcControl.PictureBoxPanel.Padding.All;
                pbxSerialization.PictureBorderColor = pbcControl.PictureBoxPanel.BackColor;
            }
        }

        /// <summary>
        /// Rebuild the control starting from a serialization.
        /// </summary>
        /// <param name="pbcControl">Empty PictureBox object.</param>
        /// <param name="pictureBoxSerializationFromXml">Serialized PictureBox object.</param>
        public void SetAttributesFromSerializable(PictureBoxControl pbcControl, PictureBoxDataSerializable pictureBoxSerializationFromXml)
        {
            // Container and panel sizes are restored directly on the controls before the
            // attributes are set, so the attribute refreshes act on the restored layout.
            pbcControl.Size = pictureBoxSerializationFromXml.PictureBoxSize;
            pbcControl.PictureBoxPanel.Size = pictureBoxSerializationFromXml.PanelSize;

            //Attributes rebuilt from xml
            pbcControl.Attributes.Picture = pictureBoxSerializationFromXml.Picture;
            pbcControl.Attributes.PictureSize = pictureBoxSerializationFromXml.PictureSize;
            pbcControl.Attributes.PictureName = pictureBoxSerializationFromXml.PictureName;
            pbcControl.Attributes.LinkRef = pictureBoxSerializationFromXml.LinkRef;
            pbcControl.Attributes.PictureBorderSize = pictureBoxSerializationFromXml.PictureBorderSize;
            pbcControl.Attributes.PictureBorderColor = pictureBoxSerializationFromXml.PictureBorderColor;

            //Control rebuilt from attributes
            pbcControl.PictureBoxElem.SizeMode = pictureBoxSerializationFromXml.PictureSizeMode;
            pbcControl.Attributes.Picture = pictureBoxSerializationFromXml.Picture;
        }

        /// <summary>
        /// Clone properties from a control to another. Can evaluate only visible properties.
        /// </summary>
        /// <param name="control">Control which has to copy properties</param>
        /// <param name="controlToDuplicate">Control to be copied properties from</param>
        public void ClonePictureBoxDataProperties(PictureBoxControl control, PictureBoxControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            // The image is cloned so the two controls do not share one Image instance.
            if (controlToDuplicate.PictureBoxElem.Image != null)
            {
                Image clonedImage = (Image)controlToDuplicate.PictureBoxElem.Image.Clone();
                control.PictureBoxElem.Image = clonedImage;
            }

            // Walks every public property of the attribute object's runtime type and copies the
            // source control's value into the target.
            List<PropertyInfo> propertyList = new List<PropertyInfo>(control.Attributes.GetType().GetProperties());
            foreach (var propertyInfo in propertyList)
            {
                bool isBrowsable = ((BrowsableAttribute)propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false)[0]).Browsable;
                // With evaluateOnlyVisible set, properties marked Browsable(false) are left as
                // they are on the target.
                if (evaluateOnlyVisible && !isBrowsable) continue;

                object objectValue = propertyInfo.GetValue(controlToDuplicate.Attributes, null);

                // Null source values are skipped, so the target keeps its own value for them.
                if (objectValue == null) continue;

                // Only values whose exact type is Bitmap are cloned; all other values are assigned
                // directly.
                if (Equals(objectValue.GetType(), typeof(Bitmap)))
                {
                    object clonedImageObject = ((Image)objectValue).Clone();
                    propertyInfo.SetValue(control.Attributes, clonedImageObject, null);
                }
                else propertyInfo.SetValue(control.Attributes, objectValue, null);
            }
        }

        /// <summary>
        /// Round-trips the image through a base64 string, returning a separate Image built from the
        /// encoded data.
        /// </summary>
        public Image CloneImageBySerialization(Image imageToClone)
        {
            string imageSerialized = LayoutHelper.SerializeImageToBase64(imageToClone);
            Image imageDeserialized = LayoutHelper.DeserializeImageFromBase64(imageSerialized);

            return imageDeserialized;
        }

        /// <summary>
        /// Button gets into a DragEnter Event occurring during a DragDrop action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PictureBoxControl_DragEnter(object sender, DragEventArgs e)
        {
            // Execute base class event handler
            this.CustomDragEnter(e);
        }

        private void PictureBoxControl_DragOver(object sender, DragEventArgs e)
        {
            // Only a non-null result from the base drag-over is kept; storing it in
            // Attributes.Picture shows it as a preview during the drag.
            Image dragImage = CustomDragOver<Image>(e);
            if (dragImage != null) Attributes.Picture = dragImage;
        }

        private void PictureBoxControl_DragDrop(object sender, DragEventArgs e)
        {
            // Dropping and leaving both undo the drag styling, so the control's look is restored
            // however the drag ends.
            this.UndoDragAndDropStyleChanges();
        }

        private void PictureBoxControl_DragLeave(object sender, EventArgs e)
        {
            this.UndoDragAndDropStyleChanges();
        }

        private void PictureBoxControl_GiveFeedback(object sender, GiveFeedbackEventArgs e) { }
        private void PictureBoxControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) { }
        #endregion
    }
}
