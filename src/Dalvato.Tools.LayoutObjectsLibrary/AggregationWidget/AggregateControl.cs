/*
 * A bordered, auto-sizing WinForms box control whose look follows an AggregateData object. The
 * control subscribes to that object's PropertyChanged event and sends each changed property name
 * through RefreshData, which copies the matching value onto BackColor, Location, Size or Name.
 * Assigning a new data object moves the subscription and replays five names, so the control
 * matches the new data at once. CloneAggregateProperties copies data values between two controls
 * by reflection, and the drag handlers wired in InitializeComponent hand the work to
 * BoxControlBase helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dalvato.Tools.LayoutObjectsLibrary.Business;

namespace Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget
{
    public class AggregateControl : BoxControlBase
    {
        private System.ComponentModel.Container container = null;

        #region Properties
        //Data Properties
        private AggregateData _aggregateData;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public AggregateData Attributes
        {
            get { return _aggregateData; }
            set
            {
                if (value != null)
                {
                    // Detach from the outgoing object before the field is overwritten. After the
                    // assignment the old reference is gone, and its changes would keep refreshing
                    // this control.
                    _aggregateData.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(AggregateData_PropertyChanged);
                    _aggregateData = value;
                    _aggregateData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AggregateData_PropertyChanged);
                    // Apply each value of the newly assigned data to the control.
                    RefreshData("ContainerBackColor");
                    RefreshData("ContainerLocation");
                    RefreshData("ContainerSize");
                    RefreshData("ContainerAreaWidth");
                    RefreshData("ContainerName");
                }
            }
        }

        #endregion

        #region Constructors
        public AggregateControl()
        {
            InitializeComponent();

            // Replacing Attributes later moves the handler to the newly assigned object.
            _aggregateData = new AggregateData();

            //Events Subscribe
            _aggregateData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AggregateData_PropertyChanged);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AggregateControl
            // 
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Name = "AggregateControl";
            this.Size = new Size(0, 0);
            this.QueryContinueDrag += new QueryContinueDragEventHandler(AggregateControl_QueryContinueDrag);
            this.DragOver += new DragEventHandler(AggregateControl_DragOver);
            this.DragDrop += new DragEventHandler(AggregateControl_DragDrop);
            this.DragLeave += new EventHandler(AggregateControl_DragLeave);
            this.GiveFeedback += new GiveFeedbackEventHandler(AggregateControl_GiveFeedback);
            this.DragEnter += new DragEventHandler(AggregateControl_DragEnter);
            this.ResumeLayout(false);

        }
        #endregion

        #region Dispose method
        protected override void Dispose(bool disposing)
        {
            if (disposing && (container != null))
            {
                container.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        protected override void RefreshContainerSize()
        {
        }

        /// <summary>
        /// Relays every notification from the current data object by property name. RefreshData
        /// ignores names it does not recognise.
        /// </summary>
        private void AggregateData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RefreshData(e.PropertyName);
        }
        /// <summary>
        /// Maps one changed property name onto the control. Back colour, location, size and name
        /// are copied from Attributes, and both area dimensions go to RefreshContainerSize, whose
        /// override in this class is empty. string.Equals is ordinal and case-sensitive, so
        /// "containersize" changes nothing. A null name returns at once.
        /// </summary>
        public override void RefreshData(string propertyChanged)
        {
            if (propertyChanged == null)
            {
                return;
            }

            //Background Color
            if (propertyChanged.Equals("ContainerBackColor") == true)
            {
                this.BackColor = this.Attributes.ContainerBackColor;
            }

                //Container Location
            else if (propertyChanged.Equals("ContainerLocation") == true)
            {
                this.Location = this.Attributes.ContainerLocation;
            }

                //Container Size
            else if (propertyChanged.Equals("ContainerSize") == true)
            {
                this.Size = this.Attributes.ContainerSize;
            }

                //Background Width
            else if (propertyChanged.Equals("ContainerAreaWidth") == true)
            {
                this.RefreshContainerSize();
            }

                //Background Height
            else if (propertyChanged.Equals("ContainerAreaHeight") == true)
            {
                this.RefreshContainerSize();
            }

                //Container Name
            else if (propertyChanged.Equals("ContainerName") == true)
            {
                this.Name = this.Attributes.ContainerName;
            }
        }

        public void SetAttributesFromDesign(AggregateControl aggregateControl)
        {
        }

        /// <summary>
        /// Copies public properties of controlToDuplicate.Attributes onto control.Attributes by
        /// reflection, using the property list of control's data type. With evaluateOnlyVisible
        /// true, AggregateData's Text and TextFont, both Browsable(false), keep their current
        /// values. With false they are copied as well.
        /// </summary>
        public void CloneAggregateProperties(AggregateControl control, AggregateControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            System.Collections.Generic.List<System.Reflection.PropertyInfo> pList = new System.Collections.Generic.List<System.Reflection.PropertyInfo>(control.Attributes.GetType().GetProperties());
            foreach (System.Reflection.PropertyInfo pInfo in pList)
            {
                //Check if the property is a browsable one (visible)
                bool propIsBrowsable = ((System.ComponentModel.BrowsableAttribute)pInfo.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false)[0]).Browsable;

                //Only evaluate visible attributes
                if (!(evaluateOnlyVisible == true) || propIsBrowsable == true)
                {
                    object valueToSet = pInfo.GetValue(controlToDuplicate.Attributes, null);

                    //As this is a static control - no issue in setting the same references, haven't to create new instances
                    if (valueToSet != null)
                    {
                        //special handling of image data
                        if (valueToSet.GetType().Equals(typeof(Bitmap)))
                        {
                            //clone the image thus avoiding the GDI exception 
                            Image imageCloned = ((Image)valueToSet).Clone() as Image;

                            pInfo.SetValue(control.Attributes, imageCloned, null);
                        }
                        else
                        {
                            pInfo.SetValue(control.Attributes, valueToSet, null);
                        }
                    }
                }
            }
        }

        #region Drag&Drop Events
        private void AggregateControl_DragEnter(object sender, DragEventArgs e)
        {
            CustomDragEnter(e);
        }

        private void AggregateControl_DragOver(object sender, DragEventArgs e)
        {
            // An exception from either base helper is swallowed here, so it never escapes into the
            // drag loop, and the drag goes on.
            try
            {
                string senderName = CustomDragOver<string>(e);

                if (senderName != null)
                {
                    GetFormattedTextFromDragSender(senderName, Attributes);
                }
            }
            catch (System.Exception)
            {
                //Don't handle because of dragging without effect
            }
        }

        /// <summary>
        /// Drop and leave both end a drag over this control, so both call the same base helper.
        /// </summary>
        private void AggregateControl_DragDrop(object sender, DragEventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        private void AggregateControl_DragLeave(object sender, EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        /// <summary>
        /// Registered in InitializeComponent but empty, so the framework's default feedback and
        /// drag-continuation behaviour applies.
        /// </summary>
        private void AggregateControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void AggregateControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }
        #endregion
    }
}
