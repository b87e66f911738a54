/*
 * Implements a box control that shows one picture with a caption in one of four text boxes placed
 * above, below, left or right of it, all driven by the ImageTextData object held in Attributes.
 * Change notifications from that object reach RefreshData by property name, which updates the
 * control and, for caption and picture changes, calls ManageTextChange. ManageTextChange syncs all
 * four text boxes, shows the one matching TextPosition and lays out the picture and caption
 * through RepositionControls. Typing in a caption box and dragging text or an image over the
 * control write into Attributes rather than into the child controls directly. The
 * _pictureExtentChanged flag carries the picture's narrowed-for-a-side-caption state from one
 * layout to the next, and two public helpers copy designer state or another control's content into
 * a control's data.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Image = System.Drawing.Image;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects.Xml;
using System;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget
{
    /// <summary>
    /// Only one of the four caption boxes is meant to be visible at a time; the designer leaves
    /// tbxBottom visible and hides the other three, which matches the Bottom position that
    /// SetAttributesFromDesign writes.
    /// </summary>
    public class ImageTextControl: BoxControlBase
    {
        #region Private Members
        private System.ComponentModel.Container components = null;
        public PictureBox pictureBox1;
        internal TextBox tbxTop;
        public TextBox tbxBottom;
        internal TextBox tbxLeft;
        internal TextBox tbxRight;
        /// <summary>
        /// True while the picture box has been narrowed by a side caption's width;
        /// RepositionControls sets it when a left or right caption narrows the picture and clears
        /// it when a top or bottom caption widens it again, so repeated layouts for the same side
        /// do not narrow the picture twice.
        /// </summary>
        private bool _pictureExtentChanged;

        #endregion

        #region Costructor

        public ImageTextControl()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Allow Drop
            this.AllowDrop = true;
            // Drag events are raised on the child under the cursor, so the picture box gets the
            // control's own handlers to let drags over the image reach the same code.
            pictureBox1.AllowDrop = true;
            pictureBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragEnter);
            pictureBox1.DragOver += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragOver);
            pictureBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragDrop);
            pictureBox1.DragLeave += new System.EventHandler(this.ImageTextControl_DragLeave);
            tbxBottom.AllowDrop = true;
            tbxTop.AllowDrop = true;
            tbxLeft.AllowDrop = true;
            tbxRight.AllowDrop = true;

            // Set Textbox inital size
            tbxBottom.Width = LayoutHelper.TEXTBOX_INIT_WIDTH;
            tbxTop.Width = LayoutHelper.TEXTBOX_INIT_WIDTH;
            tbxLeft.Width = LayoutHelper.TEXTBOX_INIT_WIDTH;
            tbxRight.Width = LayoutHelper.TEXTBOX_INIT_WIDTH;
            // The caption boxes start at the LayoutHelper initial width and height instead of the
            // designer's 5 by 20, and RepositionControls centres them using these sizes.
            tbxBottom.Height = LayoutHelper.TEXTBOX_INIT_HEIGTH;
            tbxTop.Height = LayoutHelper.TEXTBOX_INIT_HEIGTH;
            tbxLeft.Height = LayoutHelper.TEXTBOX_INIT_HEIGTH;
            tbxRight.Height = LayoutHelper.TEXTBOX_INIT_HEIGTH;

            // The data object is created after InitializeComponent and subscribed here, so each of
            // its property changes reaches RefreshData with the property's name.
            _imageTextData = new ImageTextData();
            _imageTextData.PropertyChanged += new PropertyChangedEventHandler(ImageTextData_PropertyChanged);
        }
        #endregion

        #region Componetns Created by Designer
        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbxTop = new System.Windows.Forms.TextBox();
            this.tbxBottom = new System.Windows.Forms.TextBox();
            this.tbxLeft = new System.Windows.Forms.TextBox();
            this.tbxRight = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(15, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(70, 62);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tbxTop
            // 
            this.tbxTop.AllowDrop = true;
            this.tbxTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.tbxTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxTop.Location = new System.Drawing.Point(47, 3);
            this.tbxTop.Multiline = true;
            this.tbxTop.Name = "tbxTop";
            this.tbxTop.Size = new System.Drawing.Size(5, 20);
            this.tbxTop.TabIndex = 1;
            this.tbxTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxTop.Visible = false;
            this.tbxTop.TextChanged += new System.EventHandler(this.tbxTop_TextChanged);
            // 
            // tbxBottom
            // 
            this.tbxBottom.AllowDrop = true;
            this.tbxBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.tbxBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxBottom.Location = new System.Drawing.Point(48, 97);
            this.tbxBottom.Multiline = true;
            this.tbxBottom.Name = "tbxBottom";
            this.tbxBottom.Size = new System.Drawing.Size(5, 20);
            this.tbxBottom.TabIndex = 2;
            this.tbxBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxBottom.TextChanged += new System.EventHandler(this.tbxBottom_TextChanged);
            // 
            // tbxLeft
            // 
            this.tbxLeft.AllowDrop = true;
            this.tbxLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.tbxLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxLeft.Location = new System.Drawing.Point(5, 54);
            this.tbxLeft.Multiline = true;
            this.tbxLeft.Name = "tbxLeft";
            this.tbxLeft.Size = new System.Drawing.Size(5, 20);
            this.tbxLeft.TabIndex = 3;
            this.tbxLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxLeft.Visible = false;
            this.tbxLeft.TextChanged += new System.EventHandler(this.tbxLeft_TextChanged);
            // 
            // tbxRight
            // 
            this.tbxRight.AllowDrop = true;
            this.tbxRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.tbxRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxRight.Location = new System.Drawing.Point(89, 54);
            this.tbxRight.Multiline = true;
            this.tbxRight.Name = "tbxRight";
            this.tbxRight.Size = new System.Drawing.Size(5, 20);
            this.tbxRight.TabIndex = 4;
            this.tbxRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxRight.Visible = false;
            this.tbxRight.TextChanged += new System.EventHandler(this.tbxRight_TextChanged);
            // 
            // ImageTextControl
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tbxRight);
            this.Controls.Add(this.tbxLeft);
            this.Controls.Add(this.tbxBottom);
            this.Controls.Add(this.tbxTop);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImageTextControl";
            this.Size = new System.Drawing.Size(101, 122);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.ImageTextControl_QueryContinueDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragDrop);
            this.DragLeave += new System.EventHandler(this.ImageTextControl_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ImageTextControl_GiveFeedback);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImageTextControl_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        #region Public Members

        /// <summary>
        /// Browsable shows the data object in a property grid, and Content visibility makes the
        /// designer serialize its properties rather than the object reference.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageTextData Attributes
        {
            get { return _imageTextData; }
            set
            {
                // A null value is ignored and the current data object stays attached.
                if (value != null)
                {
                    // The handler moves from the old object to the new one, so changes on the
                    // replaced object no longer drive this control.
                    _imageTextData.PropertyChanged -= new PropertyChangedEventHandler(ImageTextData_PropertyChanged);
                    _imageTextData = value;
                    _imageTextData.PropertyChanged += new PropertyChangedEventHandler(ImageTextData_PropertyChanged);
                    // An empty name matches no branch in RefreshData, so only RefreshThis runs;
                    // the new object's values are not pushed into the child controls here.
                    RefreshData(string.Empty);
                }
            }
        }

        #endregion

        #region Protected Members
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Members

        private ImageTextData _imageTextData;
        #endregion

        #region Events Handlers

        /// <summary>
        /// The property name is forwarded unchanged, so RefreshData's branch names must match
        /// ImageTextData property names exactly, e.g. a PropertyName of "Picture" reaches the image
        /// branch.
        /// </summary>
        private void ImageTextData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshData(e.PropertyName);
        }

        /// <summary>
        /// Dispatches on the changed property name; propertyChanged must not be null because it
        /// goes to GetField and Equals. Every path, including an unknown or empty name, ends in
        /// RefreshThis.
        /// </summary>
        public override void RefreshData(string propertyChanged)
        {
            typeof(ImageTextData).GetField(propertyChanged);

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
                //Set  min width
                if(pictureBox1.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH)
                {
                    if (pictureBox1.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                    {
                        // The new size is applied only while the picture box is at least
                        // MINIMUN_PICTURE_WIDTH wide and more than MINIMUN_PICTURE_EIGHT high; the
                        // check reads the picture box's current size, not the requested one, and
                        // otherwise the request is dropped.
                        this.Size = Attributes.ContainerSize;
                        if (pictureBox1.Image != null)
                        {
                            // With an image loaded, PictureSize takes the displayed box size here,
                            // whereas the Picture branch stores the bitmap's own pixel size.
                            Attributes.PictureSize = new System.Drawing.Size(pictureBox1.Size.Width, pictureBox1.Size.Height);
                        }
                        ManageTextChange();
                    }
                }
                
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                if (pictureBox1.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH)
                {
                    if (pictureBox1.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                    {
                        // Width and height changes share the same picture-size guard and resize
                        // the control to ContainerAreaWidth by ContainerAreaHeight.
                        RefreshContainerSize();
                    }
                }
            }
            else if (propertyChanged.Equals("ContainerAreaHeight"))
            {
                if (pictureBox1.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH)
                {
                    if (pictureBox1.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                    {
                        RefreshContainerSize();
                    }
                }
            }
            else if (propertyChanged.Equals("ContainerName"))
            {
                this.Name = Attributes.ContainerName;
            }
            else if (propertyChanged.Equals("Text"))
            {
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextLocation"))
            {
                // TextLocation triggers the same sync and layout as Text; which box is shown is
                // decided from TextPosition.
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
            }
            else if (propertyChanged.Equals("TextFont"))
            {
                // Only the visible box is set here; ManageTextChange then copies font and colour
                // to all four boxes.
                GetTextBoxVisible().Font = Attributes.TextFont;
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextColor"))
            {
                GetTextBoxVisible().ForeColor = Attributes.TextColor;
                ManageTextChange();
            }
            else if (propertyChanged.Equals("TextBackgroundColor"))
            {
                TextBox tb = GetTextBoxVisible();
                // Background colour goes only to the box visible now; ManageTextChange does not
                // copy it, so a box shown later keeps its own background.
                SetTextBoxBackgroundColor(tb, Attributes.TextBackgroundColor);
                ManageTextChange();
            }
            else if (propertyChanged.Equals("Picture"))
            {
                pictureBox1.Image = Attributes.Picture;
                if (Attributes.Picture != null)
                {
                    // PictureSize records the bitmap's pixel size, e.g. a 640 by 480 image gives
                    // 640 by 480 whatever the box size.
                    Attributes.PictureSize = pictureBox1.Image.Size;
                }
            }
            else if (propertyChanged.Equals("PictureRotation"))
            {
                if (pictureBox1.Image != null)
                {
                    // RotateRight turns the image 90 degrees clockwise and RotateLeft 270 degrees
                    // clockwise, that is 90 counterclockwise; RotateFlip changes the image object
                    // in place.
                    PictureElementRotation rotation = Attributes.PictureRotation;
                    switch (rotation)
                    {
                        case PictureElementRotation.RotateRight:
                            //ruota immagine
                            pictureBox1.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        case PictureElementRotation.RotateLeft:
                            //ruota immagine
                            pictureBox1.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                    }
                    // Resetting to RotateNone makes the rotation a one-shot command; a later
                    // RotateNone notification matches no case in the switch, so nothing turns
                    // again. The reset happens only when an image is loaded.
                    Attributes.PictureRotation = PictureElementRotation.RotateNone;
                }
                ManageTextChange();
            }
            else if (propertyChanged.Equals("PictureSize"))
            {
                ManageTextChange();
            }

            RefreshThis();
        }

        /// <summary>
        /// Keeps all four caption boxes identical in text, font and colour so switching position
        /// loses nothing, then shows only the box for TextPosition and redoes the layout.
        /// </summary>
        private void ManageTextChange()
        {
            if (Attributes.Text != null)
            {
                // A null Text leaves whatever the boxes already hold.
                tbxTop.Text = tbxBottom.Text = tbxLeft.Text = tbxRight.Text = Attributes.Text;
            }

            tbxTop.Font = tbxBottom.Font = tbxLeft.Font = tbxRight.Font = Attributes.TextFont;

            tbxTop.ForeColor = tbxBottom.ForeColor = tbxLeft.ForeColor = tbxRight.ForeColor = Attributes.TextColor;

            // Exactly one box is visible when TextPosition is Top, Bottom, Left or Right; if it is
            // none of these, all four are hidden and GetTextBoxVisible falls back to tbxBottom.
            tbxTop.Visible = Attributes.TextPosition == CaptionPosition.Top;
            tbxBottom.Visible = Attributes.TextPosition == CaptionPosition.Bottom;
            tbxLeft.Visible = Attributes.TextPosition == CaptionPosition.Left;
            tbxRight.Visible = Attributes.TextPosition == CaptionPosition.Right;

            GetTextBoxVisible();

            // Layout runs after visibility is set because RepositionControls decides what to move
            // from the Visible flags.
            RepositionControls();
            RefreshThis();
        }

        /// <summary>
        /// Lays out the picture and the visible caption. The picture is first put back at the
        /// padding origin, and that location plus the current width and height are captured before
        /// any change, so each branch computes from the same start point.
        /// </summary>
        private void RepositionControls()
        {
            //Imposto la posizione iniziale dell'immagine nel container
            pictureBox1.Location = new Point(LayoutHelper.IMAGE_X_PADDING_FROM_CONTAINER, LayoutHelper.IMAGE_Y_PADDING_FROM_CONTAINER);

            Point currentPictureBoxLocation = pictureBox1.Location;
            int pictureBoxWidth = pictureBox1.Width;
            int pictureBoxHeight = pictureBox1.Height;

            if (tbxBottom.Visible)
            {
                // A picture narrowed earlier for a side caption is widened back by this box's
                // width, and the flag is cleared.
                if (_pictureExtentChanged)
                {
                    pictureBox1.Width = pictureBox1.Width + tbxBottom.Width;
                    pictureBoxWidth = pictureBox1.Width;
                    _pictureExtentChanged = false;
                }

                Point textLocation = tbxBottom.Location;
                int textWidth = tbxBottom.Width;
                int textHeight = tbxBottom.Height;

                // The shift moves the text centre onto the picture centre, so newX is the picture
                // centre minus half the text width; e.g. picture at X 10 and width 70 gives centre
                // 45, text at X 48 and width 20 gives centre 58, delta -13 and newX 35.
                int pictureBoxHalfWidth = currentPictureBoxLocation.X + (pictureBoxWidth / 2);
                int textBoxHalfWidth = textLocation.X + (textWidth / 2);

                int deltaCentreX = pictureBoxHalfWidth - textBoxHalfWidth;

                int newXTextBoxPosition = textLocation.X + deltaCentreX;

                //Se la text box è diminuita la sposto centrale, altrimenti abasso l'immagine
                if (newXTextBoxPosition > LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER)
                {
                    //text box
                    int yTextBox = currentPictureBoxLocation.Y + pictureBoxHeight + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;
                    // When newX stays right of TEXTBOX_X_PADDING_FROM_CONTAINER the caption fits:
                    // it is centred and placed PADDING_BETWEEN_TEXTBOX_AND_IMAGE below the
                    // picture's bottom edge.
                    tbxBottom.Location = new Point(newXTextBoxPosition, yTextBox);
                }
                else
                {
                    //immagine
                    int yTextBox = currentPictureBoxLocation.Y + pictureBoxHeight + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;

                    // Otherwise the caption is too wide: it is pinned at the left padding and the
                    // picture moves right by the absolute value of newX plus that padding, keeping
                    // both centred; e.g. picture at X 10 and width 40 with a 100-wide caption
                    // gives newX -20, so with padding P the picture goes to X 30 + P and both
                    // centres sit at 50 + P.
                    tbxBottom.Location = new Point(
                        LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER,
                        yTextBox
                        );

                    pictureBox1.Location = new Point(
                        currentPictureBoxLocation.X + Math.Abs(newXTextBoxPosition) + LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER,
                        currentPictureBoxLocation.Y
                        );
                }

            }

            if (tbxTop.Visible)
            {
                if (_pictureExtentChanged)
                {
                    pictureBox1.Width = pictureBox1.Width + tbxTop.Width;
                    pictureBoxWidth = pictureBox1.Width;
                    _pictureExtentChanged = false;
                }

                Point textLocation = tbxTop.Location;
                int textWidth = tbxTop.Width;
                int textHeight = tbxTop.Height;

                int pictureBoxHalfWidth = currentPictureBoxLocation.X + (pictureBoxWidth / 2);
                int textBoxHalfWidth = textLocation.X + (textWidth / 2);

                int deltaCentreX = pictureBoxHalfWidth - textBoxHalfWidth;

                int newXTextBoxPosition = textLocation.X + deltaCentreX;

                //Se la text box è diminuita la sposto centrale, altrimenti abasso l'immagine
                if (newXTextBoxPosition > LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER)
                {
                    //text box
                    tbxTop.Location = new Point(
                        newXTextBoxPosition,
                        textLocation.Y
                        );

                    //immagine
                    int yTextBox = textLocation.Y + textHeight + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;

                    // For a top caption the text keeps its Y and is centred horizontally, and the
                    // picture moves down to start PADDING_BETWEEN_TEXTBOX_AND_IMAGE below the
                    // text's bottom edge.
                    pictureBox1.Location = new Point(
                        currentPictureBoxLocation.X,
                        yTextBox
                        );
                }
                else
                {
                    //text box
                    tbxTop.Location = new Point(
                        LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER,
                        textLocation.Y
                        );

                    //immagine
                    int yTextBox = textLocation.Y + textHeight + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;

                    // Same wide-caption case as for the bottom caption, with the picture also
                    // moved below the text.
                    pictureBox1.Location = new Point(
                        currentPictureBoxLocation.X + Math.Abs(newXTextBoxPosition) + LayoutHelper.TEXTBOX_X_PADDING_FROM_CONTAINER,
                        yTextBox
                        );
                }

            }

            if (tbxLeft.Visible)
            {
                //Ridimensiono l'immagine
                if (!_pictureExtentChanged)
                {
                    // A side caption takes width from the picture: the box is narrowed by the
                    // caption's width only if more than MINIMUN_PICTURE_WIDTH remains; otherwise
                    // the method returns, leaving the picture at the padding origin and the
                    // caption where it was.
                    if (pictureBox1.Width - tbxLeft.Width > LayoutHelper.MINIMUN_PICTURE_WIDTH)
                    {
                        pictureBox1.Width = pictureBox1.Width - tbxLeft.Width;
                        pictureBoxWidth = pictureBox1.Width;
                        // Setting the flag stops the next layout from narrowing the picture again.
                        _pictureExtentChanged = true;
                    }
                    else
                    {
                        return;
                    }
                }

                Point textLocation = tbxLeft.Location;
                int textWidth = tbxLeft.Width;
                int textHeight = tbxLeft.Height;

                // The caption is centred vertically on the picture, newY being the picture centre
                // Y minus half the text height; the picture keeps its height and Y.
                int pictureBoxHalfHeight = currentPictureBoxLocation.Y + (pictureBoxHeight / 2);
                int textBoxHalfHeight = textLocation.Y + (textHeight / 2);

                int deltaCentreY = pictureBoxHalfHeight - textBoxHalfHeight;

                int newYTextBoxPosition = textLocation.Y + deltaCentreY;

                //text box
                tbxLeft.Location = new Point(
                         textLocation.X,
                        newYTextBoxPosition
                        );
                //immagine
                int xTextBox = textLocation.X + textWidth + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;

                // The caption keeps its X, and the picture starts
                // PADDING_BETWEEN_TEXTBOX_AND_IMAGE right of the caption's right edge.
                pictureBox1.Location = new Point(
                    xTextBox,
                    currentPictureBoxLocation.Y
                    );
            }

            if (tbxRight.Visible)
            {
                //Ridimensiono l'immagine
                if (!_pictureExtentChanged)
                {
                    // Same narrowing rule as the left caption, sharing the same flag.
                    if (pictureBox1.Width - tbxRight.Width > LayoutHelper.MINIMUN_PICTURE_WIDTH)
                    {
                        pictureBox1.Width = pictureBox1.Width - tbxRight.Width;
                        pictureBoxWidth = pictureBox1.Width;
                        _pictureExtentChanged = true;
                    }
                    else
                    {
                        return;
                    }
                }

                Point textLocation = tbxRight.Location;
                int textWidth = tbxRight.Width;
                int textHeight = tbxRight.Height;

                int pictureBoxHalfHeight = currentPictureBoxLocation.Y + (pictureBoxHeight / 2);
                int textBoxHalfHeight = textLocation.Y + (textHeight / 2);

                int deltaCentreY = pictureBoxHalfHeight - textBoxHalfHeight;

                int newYTextBoxPosition = textLocation.Y + deltaCentreY;

                //text box
                tbxRight.Location = new Point(
                        textLocation.X,
                        newYTextBoxPosition
                        );
                // The caption ends at the narrowed picture's right edge plus
                // PADDING_BETWEEN_TEXTBOX_AND_IMAGE, at the centred Y, while the picture stays at
                // the padding origin.
                int xTextBox = currentPictureBoxLocation.X + pictureBoxWidth + LayoutHelper.PADDING_BETWEEN_TEXTBOX_AND_IMAGE;

                tbxRight.Location = new Point(
                    xTextBox,
                    newYTextBoxPosition
                    );
            }
        }

        /// <summary>
        /// Resizes the control from the area values; RefreshData applies the picture-size guard
        /// before calling this.
        /// </summary>
        protected override void RefreshContainerSize()
        {
            Size newContainerSize = new System.Drawing.Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            this.Size = newContainerSize;
        }

        private void ImageTextControl_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Checks top, left and right in that order and returns tbxBottom when none of them is
        /// visible, even if it is hidden too, so callers always get a box.
        /// </summary>
        private TextBox GetTextBoxVisible()
        {

            TextBox result;

            if (tbxTop.Visible)
            {
                result = tbxTop;
            }
            else if (tbxLeft.Visible)
            {
                result = tbxLeft;
            }
            else if (tbxRight.Visible)
            {
                result = tbxRight;
            }
            else
            {
                result = tbxBottom;
            }

            return result;
        }

        /// <summary>
        /// Maps the visible box to LabelVisible with the same priority as GetTextBoxVisible,
        /// defaulting to LabelBottom.
        /// </summary>
        LabelVisible GetLabelVisible()
        {

            if (tbxTop.Visible)
            {
                return LabelVisible.LabelTop;
            }
            if (tbxLeft.Visible)
            {
                return LabelVisible.LabelLeft;
            }
            if (tbxRight.Visible)
            {
                return LabelVisible.LabelRight;
            }
            return LabelVisible.LabelBottom;
        }

        #region Events Handlers

        /// <summary>
        /// Each box writes what the user types to Attributes.Text, from where ManageTextChange
        /// copies it into all four boxes the next time it runs.
        /// </summary>
        private void tbxTop_TextChanged(object sender, System.EventArgs e)
        {
            Attributes.Text = tbxTop.Text;
        }

        private void tbxRight_TextChanged(object sender, System.EventArgs e)
        {
            Attributes.Text = tbxRight.Text;
        }

        private void tbxBottom_TextChanged(object sender, System.EventArgs e)
        {
            Attributes.Text = tbxBottom.Text;
        }

        private void tbxLeft_TextChanged(object sender, System.EventArgs e)
        {
            Attributes.Text = tbxLeft.Text;
        }
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Works on the control passed in, not on this one: its current container, picture and
        /// bottom-caption state is stored into its Attributes, with the caption forced to Bottom,
        /// rotation to RotateNone and a transparent text background.
        /// </summary>
        public void SetAttributesFromDesign(ImageTextControl imageTextControl)
        {
            imageTextControl.Attributes.ContainerBackColor = imageTextControl.BackColor;
            imageTextControl.Attributes.ContainerLocation = imageTextControl.Location;
            imageTextControl.Attributes.ContainerSize = imageTextControl.Size;
            // Area width and height come from the same Size as ContainerSize, so both describe the
            // control's current extent.
            imageTextControl.Attributes.ContainerAreaWidth = imageTextControl.Size.Width;
            imageTextControl.Attributes.ContainerAreaHeight = imageTextControl.Size.Height;
            imageTextControl.Attributes.ContainerName = imageTextControl.Name;

            imageTextControl.Attributes.Picture = imageTextControl.pictureBox1.Image;
            // PictureSize is set only with an image; without one the earlier value stays.
            if (imageTextControl.pictureBox1.Image != null)
            {
                imageTextControl.Attributes.PictureSize = imageTextControl.pictureBox1.Image.Size;
            }
            imageTextControl.Attributes.PictureRotation = PictureElementRotation.RotateNone;

            imageTextControl.Attributes.TextPosition = CaptionPosition.Bottom;
            imageTextControl.Attributes.TextFont = imageTextControl.tbxBottom.Font;
            imageTextControl.Attributes.TextColor = imageTextControl.tbxBottom.ForeColor;
            imageTextControl.Attributes.TextAreaSize = imageTextControl.tbxBottom.Size;
            imageTextControl.Attributes.TextBackgroundColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Copies controlToDuplicate into control: picture, the text and location of all four
        /// caption boxes, then every public property of the data object by reflection.
        /// </summary>
        public void ClonePictureLabelBoxDataProperties(ImageTextControl control, ImageTextControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            // The image is cloned so each control has its own bitmap; RotateFlip changes an image
            // in place and would otherwise affect both controls if they shared one.
            control.pictureBox1.Image = controlToDuplicate.pictureBox1.Image == null
                ? null
                : (Image)controlToDuplicate.pictureBox1.Image.Clone();
            control.pictureBox1.Location = controlToDuplicate.pictureBox1.Location;

            control.tbxTop.Text = controlToDuplicate.tbxTop.Text;
            control.tbxLeft.Text = controlToDuplicate.tbxLeft.Text;
            control.tbxBottom.Text = controlToDuplicate.tbxBottom.Text;
            control.tbxRight.Text = controlToDuplicate.tbxRight.Text;

            control.tbxTop.Location = controlToDuplicate.tbxTop.Location;
            control.tbxLeft.Location = controlToDuplicate.tbxLeft.Location;
            control.tbxBottom.Location = controlToDuplicate.tbxBottom.Location;
            control.tbxRight.Location = controlToDuplicate.tbxRight.Location;

            // Each public property of the data type must carry a Browsable attribute, since
            // element 0 of the lookup is read, and must be readable and writable; with
            // evaluateOnlyVisible, Browsable(false) properties such as TextParameter and
            // TextCommand are skipped.
            foreach (PropertyInfo aPropertyInfo in new List<PropertyInfo>(control.Attributes.GetType().GetProperties()))
            {
                //Browsable is a flag that declares property as visible by the user
                var IsBrowsable = ((BrowsableAttribute)aPropertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false)[0]).Browsable;
                if (evaluateOnlyVisible && !IsBrowsable)
                    continue;

                object propertyValue = aPropertyInfo.GetValue(controlToDuplicate.Attributes, null);

                // Only values whose runtime type is exactly Bitmap are cloned; every other value,
                // other Image types included, is passed to the setter unchanged.
                if (propertyValue != null && propertyValue.GetType().Equals(typeof(Bitmap)))
                {
                    object Img = ((Image)propertyValue).Clone();
                    aPropertyInfo.SetValue(control.Attributes, Img, null);
                }
                else
                {
                    aPropertyInfo.SetValue(control.Attributes, propertyValue, null);
                }
            }
        }
        #endregion

        #region Drag&Drop for "Text" and for "Picture"
        // ******** Begin of dRag&DROP support ********

        private void ImageTextControl_DragEnter(object sender, DragEventArgs e)
        {
            // Text versus image handling happens in DragOver; entering only calls CustomDragEnter.
            this.CustomDragEnter(e);
        }

        private void ImageTextControl_DragOver(object sender, DragEventArgs e)
        {
            // Text data goes to Attributes.Text and anything else is tried as an Image for
            // Attributes.Picture; the value is applied on every DragOver while the cursor moves,
            // not on drop, and a null result changes nothing.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                var destination = this.CustomDragOver<String>(e);
                if (destination != null)
                {
                    this.Attributes.Text = destination;
                }
            }
            else
            {
                var destination = this.CustomDragOver<Image>(e);
                if (destination != null)
                {
                    this.Attributes.Picture = destination;
                }
            }
        }

        private void ImageTextControl_DragDrop(object sender, DragEventArgs e)
        {
            // Drop and leave only undo the drag styling, because the content was already written
            // during DragOver.
            this.UndoDragAndDropStyleChanges();
        }

        private void ImageTextControl_DragLeave(object sender, EventArgs e)
        {
            this.UndoDragAndDropStyleChanges();
        }
        #endregion Drag&Drop
        private void ImageTextControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }

        private void ImageTextControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {

        }
    }

    /// <summary>
    /// The two added string properties are Browsable(false), so a property grid hides them and
    /// ClonePictureLabelBoxDataProperties skips them when asked for visible properties only.
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<ImageTextData>))]
    public class ImageTextData : ImageTextDataBase
    {
        #region IWidgetText Members

        [Browsable(false)]
        public string TextParameter { get; set; }

        [Browsable(false)]
        public string TextCommand { get; set; }

        #endregion
    }
}
