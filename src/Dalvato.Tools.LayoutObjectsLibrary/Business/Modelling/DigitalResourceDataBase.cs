using System.ComponentModel;
using System.Drawing.Design;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Property-grid data of the multi-state widgets (digital resource, device status):
    /// TextBoxDataBase plus the multi-state image settings (IMultistateData).
    /// </summary>
    public class DigitalResourceDataBase : TextBoxDataBase, IMultistateData
    {
        private string _imagePattern;
        private string _pattern;
        private ListMultiStateData _multiState = new ListMultiStateData();
        private System.Drawing.Image _defaultImage;
        private string _defaultImageName;

        public DigitalResourceDataBase()
        {
            NeedDesignInitialization = true;
        }

        [Multivalue_Category("Multivalues")]
        [DigitalImagePattern_Description("Pattern")]
        [DigitalImagePattern_DisplayName("Pattern")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ImagePattern
        {
            get { return _imagePattern; }
            set { if (_imagePattern == value) return; _imagePattern = value; OnPropertyChanged(LayoutHelper.PROPERTY_MULTISTATE_IMAGE_PATTERN); }
        }

        [Multivalue_Category("Multivalues")]
        [DigitalPattern_Description("Pattern")]
        [DigitalPattern_DisplayName("Pattern")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        public string Pattern
        {
            get { return _pattern; }
            set { if (_pattern == value) return; _pattern = value; OnPropertyChanged(LayoutHelper.PROPERTY_MULTISTATE_PATTERN); }
        }

        [Multivalue_Category("Multivalues")]
        [DigitalMultiState_Description("MultiState")]
        [DigitalMultistate_DisplayName("MultiState")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ListMultiStateData MultiState
        {
            get { return _multiState; }
            set { if (_multiState == value) return; _multiState = value; OnPropertyChanged(LayoutHelper.PROPERTY_MULTISTATE); }
        }

        [Multivalue_Category("Multivalues")]
        [DigitalDefaultImage_Description("Default Image")]
        [DigitalDefaultImage_DisplayName("Default Image")]
        [DefaultValue(typeof(System.Drawing.Image), "null")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Drawing.Image DefaultImage
        {
            get { return _defaultImage; }
            set { if (_defaultImage == value) return; _defaultImage = value; OnPropertyChanged(LayoutHelper.PROPERTY_MULTISTATE_DEFAULTIMAGE); }
        }

        [Multivalue_Category("Multivalues")]
        [DigitalDefaultImageName_Description("Default Image Name")]
        [DigitalDefaultImageName_DisplayName("Default Image Name")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DefaultImageName
        {
            get { return _defaultImageName; }
            set { if (_defaultImageName == value) return; _defaultImageName = value; OnPropertyChanged("DefaultImageName"); }
        }
    }
}
