/*
 * Provides the shared base for layout box controls, chiefly their drag-and-drop behaviour. While
 * something is dragged over a box of a recognised kind, CustomDragOver switches the border to
 * Fixed3D, remembers the previous border and back color, and shows a tooltip whose text comes from
 * GetDecodedTextFromDragSender. The payload is only taken, through CustomDragDrop, once Shift,
 * Ctrl or Alt is held or SpaceKeyPressed is set. A successful take, or a call to
 * UndoDragAndDropStyleChanges, restores the saved style and discards the tooltip. Derived controls
 * pass text payloads to GetFormattedTextFromDragSender to fill their text attributes.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Image = System.Drawing.Image;
    using System.Text;
    using System.Windows.Forms;
    using Dalvato.Go.BusinessObjects.Xml;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
    using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;

    public abstract class BoxControlBase : UserControl
    {
        #region Constants and Fields
        /// <summary>
        /// Back color captured when a drag first reaches this control; null means nothing is saved,
        /// so the next drag captures a fresh value.
        /// </summary>
        private Color? _oldbackColor;

        /// <summary>
        /// Border style in effect before the drag highlight; while it has a value the control is
        /// showing Fixed3D and must be restored by UndoDragAndDropStyleChanges.
        /// </summary>
        private BorderStyle? _oldBorderStyle;

        /// <summary>
        /// Disposed only when it is non-null and disposal is explicit.
        /// </summary>
        private System.ComponentModel.Container _container;

        /// <summary>
        /// Created lazily on the first DragOver of a drag and disposed on undo, so at most one
        /// tooltip exists per control at a time.
        /// </summary>
        private ToolTip boxTooltip = null;

        #endregion

        /// <summary>
        /// When true, the next DragOver takes the payload at once and clears the flag, so one key
        /// press delivers one drop.
        /// </summary>
        public bool SpaceKeyPressed { get; set; }

        #region Constructors and Destructors
        protected abstract void RefreshContainerSize();
        public abstract void RefreshData(string propertyChanged);

        public BoxControlBase()
        {
            this.SpaceKeyPressed = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _container != null)
                _container.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Focus first, then Refresh, which invalidates the control and repaints it synchronously
        /// so new attribute values show immediately.
        /// </summary>
        protected void RefreshThis()
        {
            // Tell the container to repaint itself.
            this.Focus();
            this.Refresh();
        }

        protected void SetTextBoxBackgroundColor(TextBox textbox, Color color)
        {
            textbox.BackColor = LayoutHelper.GetTransparentColorWhenNotSupported(color);
        }

        #region Drag and Drop

        /// <summary>
        /// Only file drops, bitmaps and text are accepted with Copy; any other format gets None. If
        /// the data offers no formats at all, Effect is left unchanged.
        /// </summary>
        protected void CustomDragEnter(DragEventArgs e)
        {
            if (e.Data.GetFormats().Length != 0)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if (e.Data.GetDataPresent(DataFormats.Bitmap))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Refresh the new content at the destionation
        /// </summary>
        protected TS CustomDragOver<TS>(DragEventArgs e) where TS : class
        {
            // Only these control kinds get the highlight and tooltip; other derived controls skip
            // straight to the drop checks below.
            if (LayoutHelper.IsATypeOf<TextBoxControl>(this) || LayoutHelper.IsATypeOf<TextBoxCommandControl>(this) || LayoutHelper.IsATypeOf<TextBoxParameterControl>(this)
                || LayoutHelper.IsATypeOf<AnalogResource>(this) || LayoutHelper.IsATypeOf<DeviceStatus>(this) || LayoutHelper.IsATypeOf<DigitalResource>(this) || LayoutHelper.IsATypeOf<ImageTextPattern>(this)
                || LayoutHelper.IsATypeOf<AggregateControl>(this))
            {
                // Saving only when no value is held keeps the original style across the many
                // DragOver events of one drag; saving every time would capture Fixed3D itself.
                if (!_oldBorderStyle.HasValue)
                {
                    _oldBorderStyle = this.BorderStyle;
                    this.BorderStyle = BorderStyle.Fixed3D;
                }

                if (!_oldbackColor.HasValue)
                {
                    _oldbackColor = this.BackColor;
                }

                // The tooltip is built and shown once per drag, so its text reflects the payload
                // seen on the first DragOver.
                if (boxTooltip == null)
                {
                    // Set up the ToolTip.
                    boxTooltip = new ToolTip() { OwnerDraw = false, Active = true, IsBalloon = false, ShowAlways = false, 
                                                    UseAnimation = true, UseFading = true, InitialDelay = 500, ReshowDelay = 100, AutoPopDelay = 1000, ToolTipTitle = "CTRL", 
                                                    BackColor = Color.LightYellow, ForeColor = Color.Black };

                    string data = string.Empty;
                    // The payload is read as text only when the caller asked for a string; for
                    // other payload types the decoded text is built from an empty string.
                    if (typeof(TS).Name == "String" && e.Data.GetDataPresent(DataFormats.Text))
                    {
                        data = (string)e.Data.GetData(DataFormats.Text);
                    }                    
                    string strToolTip = string.Format("{0}: {1}", Translation.Translate(DictionaryConstants.TO_DROP), GetDecodedTextFromDragSender(data));
                    // Places the tooltip at the control's right edge, level with its top.
                    boxTooltip.Show(strToolTip, this, this.ClientRectangle.X + this.Size.Width, this.ClientRectangle.Y);
                }
            }

            // SpaceKeyPressed is only read and cleared here, so some other code must set it to
            // request a drop.
            if (this.SpaceKeyPressed)
            {
                Console.WriteLine(" ==> [BaseControlBase] Space key pressed !! ");
                this.SpaceKeyPressed = false;
                return CustomDragDrop<TS>(e);
            }

            // DragEventArgs.KeyState bits 4, 8 and 32 are Shift, Ctrl and Alt; holding any of them
            // turns the hover into a drop. For example, KeyState 9 (left button plus Ctrl) passes
            // the test, while 1 (left button alone) does not.
            if ((e.KeyState & 4) == 4 || (e.KeyState & 8) == 8 || (e.KeyState & 32) == 32)
            {
                return CustomDragDrop<TS>(e);
            }

            // Null means no drop happened on this event, and callers treat null as nothing to
            // apply.
            return null;
        }

        /// <summary>
        /// Chooses the payload by the simple type name of T: "String" reads text, and "Image" tries
        /// a dropped file first and a bitmap second. Any other T, or no match, yields null and
        /// leaves the drag styling in place.
        /// </summary>
        private T CustomDragDrop<T>(DragEventArgs e) where T : class
        {
            if (e.Data.GetFormats().Length != 0)
            {
                if ((typeof(T).Name == "String"))
                {
                    if (e.Data.GetDataPresent(DataFormats.Text))
                    {
                        string text = (string)e.Data.GetData(DataFormats.Text);
                        this.UndoDragAndDropStyleChanges();
                        return text as T;
                    }
                }
                else if (typeof(T).Name == "Image")
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // The dropped paths are joined one per line and trimmed, so a single file
                        // gives exactly its path.
                        string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                        var fileName = new StringBuilder();
                        foreach (string file in fileList)
                        {
                            fileName.AppendLine(file);
                        }

                        try
                        {
                            // Open Image
                            Image tmpImage = Image.FromFile(fileName.ToString().Trim());
                            this.UndoDragAndDropStyleChanges();
                            return tmpImage as T;
                        }
                        catch (OutOfMemoryException exception)
                        {
                            // When the file cannot be loaded, the error is shown and execution
                            // falls through to the bitmap check below instead of returning.
                            EnvironmentHost.UIService.ShowError(exception, Translation.Translate(DictionaryConstants.ERROR_WHILE_OPENING_FILE));
                        }
                        catch (Exception exception)
                        {
                            EnvironmentHost.UIService.ShowError(exception, Translation.Translate(DictionaryConstants.ERROR_WHILE_OPENING_FILE));
                        }
                    }

                    if (e.Data.GetDataPresent(DataFormats.Bitmap))
                    {
                        var image = (Image)e.Data.GetData(DataFormats.Bitmap);

                        // Set Image
                        this.UndoDragAndDropStyleChanges();
                        return image as T;
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Each part is reset to null after it is restored, so the method can run any number of
        /// times (DragDrop, DragLeave and a successful take all call it) without effect after the
        /// first.
        /// </summary>
        protected void UndoDragAndDropStyleChanges()
        {
            if (boxTooltip != null)
            {
                boxTooltip.Active = false;
                boxTooltip.RemoveAll();
                boxTooltip.Dispose();
                boxTooltip = null;
            }
            
            //undo old boder if applicable
            if (_oldBorderStyle.HasValue)
            {
                this.BorderStyle = _oldBorderStyle.Value;
                _oldBorderStyle = null;
            }

            if (_oldbackColor.HasValue)
            {
                this.BackColor = _oldbackColor.Value;
                _oldbackColor = null;
            }
        }

        /// <summary>
        /// The drag text is split into fields: field 0 is the sender kind, 1 and 2 form the device
        /// description "a.b", and 3 and 4 hold further names. Fewer than three fields leave the
        /// device description empty.
        /// </summary>
        protected string GetDecodedTextFromDragSender(string newValue)
        {
            // Split keeps empty fields (StringSplitOptions.None), so field positions stay fixed
            // even when a field is blank.
            string[] splittedValues = newValue.Split(new[] { LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR }, StringSplitOptions.None);
            // For example, fields kind, A, B, C, D give the description "A.B"; with only kind and
            // A it is empty.
            var deviceDescription = splittedValues.Length > 2 ? string.Format("{0}.{1}", splittedValues[1], splittedValues[2]) : string.Empty;

            if (splittedValues[0].Equals(LayoutHelper.IS_DEVICE_SENDER_DRAGDROP))
            {
                // Parameter and command boxes show nothing for device drags; only their own kinds
                // produce text for them.
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this) || LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    return string.Empty;
                }

                return deviceDescription;
            }
            if (splittedValues[0].Equals(LayoutHelper.IS_RESOURCE_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this) || LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    return string.Empty;
                }

                // With fields kind, A, B, C, D, an aggregate box shows "A.B" and any other box
                // shows "A.B.D"; this branch expects at least five fields.
                return LayoutHelper.IsATypeOf<AggregateControl>(this) ? deviceDescription : string.Format("{0}.{1}", deviceDescription, splittedValues[4]);
            }
            if (splittedValues[0].Equals(LayoutHelper.IS_PARAMETER_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this))
                {
                    return string.Format("{0}", splittedValues[3]);
                }
            }
            else if (splittedValues[0].Equals(LayoutHelper.IS_COMMAND_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    return string.Format("{0}", splittedValues[4]);
                }
            }

            // Parameter or command drags over a non-matching box, and unknown sender kinds,
            // produce an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Uses the same field layout as GetDecodedTextFromDragSender but writes the results into
        /// the given attributes, resetting the fields of the other kinds to empty so only one kind
        /// is active. If the sender kind matches none of the four, the raw text becomes Text and
        /// the other attributes are left untouched.
        /// </summary>
        protected void GetFormattedTextFromDragSender(string newValue, ITextData textBoxDataAttributes)
        {
            string[] splittedValues = newValue.Split(new[] { LayoutHelper.DRAG_DROP_SPLIT_STRONG_CHAR }, StringSplitOptions.None);
            var deviceDescription = splittedValues.Length > 2 ? string.Format("{0}.{1}", splittedValues[1], splittedValues[2]) : string.Empty;

            // DEVICE
            if (splittedValues[0].Equals(LayoutHelper.IS_DEVICE_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this) || LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    return;
                }

                textBoxDataAttributes.TextDevice = deviceDescription;
                textBoxDataAttributes.TextResource = string.Empty;
                textBoxDataAttributes.TextParameter = string.Empty;
                textBoxDataAttributes.TextCommand = string.Empty;
                textBoxDataAttributes.Text = deviceDescription;
                textBoxDataAttributes.TextTooltip = string.Empty;
                // Each branch stores its content type last, after the text fields it depends on
                // have been set.
                textBoxDataAttributes.TextContent = CaptionContent.DeviceName;
            }

            // RESOURCE
            else if (splittedValues[0].Equals(LayoutHelper.IS_RESOURCE_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this) || LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    return;
                }

                textBoxDataAttributes.TextDevice = deviceDescription;
                // Field 3 is stored as the resource while field 4 forms the shown text; for kind,
                // A, B, R, L this gives TextResource "R" and Text "A.B.L".
                textBoxDataAttributes.TextResource = splittedValues[3];
                textBoxDataAttributes.TextParameter = string.Empty;
                textBoxDataAttributes.TextCommand = string.Empty;
                textBoxDataAttributes.Text = string.Format("{0}.{1}", deviceDescription, splittedValues[4]);
                textBoxDataAttributes.TextTooltip = string.Empty;
                textBoxDataAttributes.TextContent = CaptionContent.ResourceValue;
            }
            // PARAMETER
            else if (splittedValues[0].Equals(LayoutHelper.IS_PARAMETER_SENDER_DRAGDROP))
            {
                // Parameter drags change nothing unless this is a parameter box; the same rule
                // holds below for command drags and command boxes.
                if (LayoutHelper.IsATypeOf<TextBoxParameterControl>(this))
                {
                    textBoxDataAttributes.TextDevice = deviceDescription;
                    textBoxDataAttributes.TextResource = string.Empty;
                    textBoxDataAttributes.TextParameter = splittedValues[3];
                    textBoxDataAttributes.TextCommand = string.Empty;
                    textBoxDataAttributes.Text = splittedValues[3];
                    textBoxDataAttributes.TextTooltip = string.Empty;
                    textBoxDataAttributes.TextContent = CaptionContent.ResourceValue;
                }
            }

                // COMMAND
            else if (splittedValues[0].Equals(LayoutHelper.IS_COMMAND_SENDER_DRAGDROP))
            {
                if (LayoutHelper.IsATypeOf<TextBoxCommandControl>(this))
                {
                    textBoxDataAttributes.TextDevice = deviceDescription;
                    textBoxDataAttributes.TextResource = string.Empty;
                    textBoxDataAttributes.TextParameter = string.Empty;
                    textBoxDataAttributes.TextCommand = splittedValues[3];
                    // The command box stores field 3 as the command but shows field 4, as plain
                    // text.
                    textBoxDataAttributes.Text = splittedValues[4];
                    textBoxDataAttributes.TextTooltip = string.Empty;
                    textBoxDataAttributes.TextContent = CaptionContent.PlainText;
                }
            }
            else
            {
                textBoxDataAttributes.Text = newValue;
            }

        }

        #endregion

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BoxControlBase
            // 
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BoxControlBase";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
