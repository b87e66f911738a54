namespace Dalvato.Tools.LayoutObjectsLibrary.ParametersWidget
{
    using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
    using System.ComponentModel;

    #region Class
    /// <summary>
    /// Parameter editable properties
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<ParametersData>))]
    public class ParametersData
    {
        /// <summary>
        /// Declaration categories constants
        /// </summary>
        #region * CATEGORIES *
        ///<summary> Parameter 1 category constant</summary>
        private const string PARAMETER_1_CATEGORY = "Parameter 1";
        ///<summary> Parameter 2 category constant</summary>
        private const string PARAMETER_2_CATEGORY = "Parameter 2";
        ///<summary> Parameter 3 category constant</summary>
        private const string PARAMETER_3_CATEGORY = "Parameter 3";
        #endregion // * CATEGORIES *

        /// <summary>
        /// Declaration properties constants
        /// </summary>
        #region * PROPERTIES *
        // Param1 CheckBox
        ///<summary>Param1 Checkbox property name constants</summary>
        private const string PROPERTY_PARAM_1_CBX = "Param1Selected";
        // Param1 Labels
        ///<summary>Param1 Label property name constants</summary>
        private const string PROPERTY_PARAM_1_TBX_LABEL = "Param1Label";
        ///<summary>Param1 Device Read Address property name constants</summary>
        private const string PROPERTY_PARAM_1_TBX_READ = "Param1DeviceRead";
        ///<summary>Param1 Device Write Address property name constants</summary>
        private const string PROPERTY_PARAM_1_TBX_WRITE = "Param1DevicesWrite";
        // Label Param2 CheckBox
        ///<summary>Param2 Checkbox property name constants</summary>
        private const string PROPERTY_PARAM_2_CBX = "Param2Selected";
        // Param2 Labels
        ///<summary>Param2 Label property name constants</summary>
        private const string PROPERTY_PARAM_2_TBX_LABEL = "Param2Label";
        ///<summary>Param2 Device Read property name constants</summary>
        private const string PROPERTY_PARAM_2_TBX_READ = "Param2DeviceRead";
        ///<summary>Param2 Device Write property name constants</summary>
        private const string PROPERTY_PARAM_2_TBX_WRITE = "Param2DevicesWrite";
        // Label Param3 CheckBox
        ///<summary>Param3 Checkbox property name constants</summary>
        private const string PROPERTY_PARAM_3_CBX = "Param3Selected";
        // Param3 Labels
        ///<summary>Param3 Label property name constants</summary>
        private const string PROPERTY_PARAM_3_TBX_LABEL = "Param3Label";
        ///<summary>Param3 Device Read property name constants</summary>
        private const string PROPERTY_PARAM_3_TBX_READ = "Param3DeviceRead";
        ///<summary>Param3 Device Write property name constants</summary>
        private const string PROPERTY_PARAM_3_TBX_WRITE = "Param3DevicesWrite";
        #endregion // * PROPERTIES *

        /// <summary>
        /// Declaration widgets fields
        /// </summary>
        #region * FIELDS *
        //Param1 CheckBox
        ///<summary> Value of Param1Selected field</summary>
        private bool _isParam1Selected = false;
        // Param1 Labels
        ///<summary> Value of Ar Param1Label field</summary>
        private string _param1Label;
        ///<summary> Value of Ar Param1DeviceRead field</summary>
        private string _param1DeviceRead;
        ///<summary> Value of Ar Param1DevicesWrite field</summary>
        private string _param1DevicesWrite;
        // Param2 CheckBox
        ///<summary> Value of Param2Selected field</summary>
        private bool _isParam2Selected = false;
        // Param2 Labels
        ///<summary> Value of Ar Param2Label field</summary>
        private string _param2Label;
        ///<summary> Value of Ar Param2DeviceRead field</summary>
        private string _param2DeviceRead;
        ///<summary> Value of Ar Param2DevicesWrite field</summary>
        private string _param2DevicesWrite;
        // Param3 CheckBox
        ///<summary> Value of Param3Selected field</summary>
        private bool _isParam3Selected = false;
        // Param3 Labels
        ///<summary> Value of Ar Param3Label field</summary>
        private string _param3Label;
        ///<summary> Value of Ar Param3DeviceRead field</summary>
        private string _param3DeviceRead;
        ///<summary> Value of Ar Param3DevicesWrite field</summary>
        private string _param3DevicesWrite;
        #endregion // * FIELDS *

        /// <summary>
        /// Initialize the default values for the properties of the parameters object.
        /// </summary>
        public void InitializeDefaults()
        {
            // Fields are written directly, so resetting raises no PropertyChanged, and listeners
            // must reread the values themselves after calling this. Until it is called, all nine
            // string properties return null rather than empty.
            _isParam1Selected = false;
            _param1Label = string.Empty;
            _param1DeviceRead = string.Empty;
            _param1DevicesWrite = string.Empty;
            _isParam2Selected = false;
            _param2Label = string.Empty;
            _param2DeviceRead = string.Empty;
            _param2DevicesWrite = string.Empty;
            _isParam3Selected = false;
            _param3Label = string.Empty;
            _param3DeviceRead = string.Empty;
            _param3DevicesWrite = string.Empty;
        }

        /// <summary>
        /// Event publisher when the property is modified by UI
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Verification of modification of properties
        /// </summary>
        /// <param name="propertyName">Property that has changed</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler that unsubscribes on another
            // thread between the null check and the call cannot leave a null delegate to be
            // invoked. With no subscribers the new value is still stored and nothing is raised.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary> Property Param1Selected </summary>
        #region Param1Selected
        /// <summary>
        /// Value of Param1 Checkbox
        /// </summary>
        [Browsable(true)]
        [DisplayName("Select Parameter 1")]
        [Description("Selection of Parameter 1")]
        [Category(PARAMETER_1_CATEGORY)]
        public bool Param1Selected
        {
            get
            {
                return _isParam1Selected;
            }

            set
            {
                // The event fires only on a real change. Setting the value already held is silent,
                // so listeners never receive duplicate notifications.
                if (_isParam1Selected != value)
                {
                    _isParam1Selected = value;
                    // The name sent comes from the constant, not from the property itself. It must
                    // stay equal to "Param1Selected", or listeners that filter by name will miss
                    // the change. The same holds for every PROPERTY_ constant and its property.
                    OnPropertyChanged(PROPERTY_PARAM_1_CBX);
                }
            }
        }
        #endregion // Param1Select

        /// <summary> Property Param1Label </summary>
        #region Param1Label
        /// <summary>
        /// Label param1
        /// </summary>
        [Browsable(true)]
        [DisplayName("Label Parameter 1")]
        [Description("Label of Parameter 1")]
        [Category(PARAMETER_1_CATEGORY)]
        public string Param1Label
        {
            get { return _param1Label; }
            set
            {
                // String != compares content, so assigning an equal string raises nothing. Null
                // and the empty string count as different. Before InitializeDefaults runs the
                // field is null, so setting "" still raises an event. No format check is made: any
                // text, including null, is stored.
                if (_param1Label != value)
                {
                    _param1Label = value;
                    // Same change-only rule as the checkbox. The name sent must match
                    // "Param1Label".
                    OnPropertyChanged(PROPERTY_PARAM_1_TBX_LABEL);
                }
            }
        }
        #endregion // Param1Label

        /// <summary> Property Param1DeviceRead </summary>
        #region Param1DeviceRead
        /// <summary>
        /// Reading Device param1
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reading Device")]
        [Description("Coordinates of Device from read Parameter 1")]
        [Category(PARAMETER_1_CATEGORY)]
        public string Param1DeviceRead
        {
            // The display name "Reading Device" is shared by all three parameters. The property
            // editor tells them apart only by their category, so each parameter's members must
            // keep the same category constant.
            get { return _param1DeviceRead; }
            set
            {
                // The value is held as one plain string. Nothing here splits, parses or checks it.
                if (_param1DeviceRead != value)
                {
                    _param1DeviceRead = value;
                    OnPropertyChanged(PROPERTY_PARAM_1_TBX_READ);
                }
            }
        }

        #endregion // Param1DeviceRead

        /// <summary> Property Param1DevicesWrite </summary>
        #region Param1DevicesWrite
        /// <summary>
        /// Writing Devices param1
        /// </summary>
        [Browsable(true)]
        [DisplayName("Writing Devices")]
        [Description("Coordinates of Devices to write Parameter 1")]
        [Category(PARAMETER_1_CATEGORY)]
        public string Param1DevicesWrite
        {
            // "Writing Devices" holds all target devices of the parameter in this single string.
            // It is stored exactly as typed.
            get { return _param1DevicesWrite; }
            set
            {
                if (_param1DevicesWrite != value)
                {
                    _param1DevicesWrite = value;
                    // The name sent must match "Param1DevicesWrite", with the plural "Devices",
                    // unlike the read property.
                    OnPropertyChanged(PROPERTY_PARAM_1_TBX_WRITE);
                }
            }
        }
        #endregion // Param1DevicesWrite

        /// <summary> Property Param2Selected </summary>
        #region Param2Selected
        /// <summary>
        /// Value of Param2 Checkbox
        /// </summary>
        [Browsable(true)]
        [DisplayName("Select Parameter 2")]
        [Description("Selection of Parameter 2")]
        [Category(PARAMETER_2_CATEGORY)]
        public bool Param2Selected
        {
            get
            {
                return _isParam2Selected;
            }

            set
            {
                // Parameter 2 keeps the same change-only rule. It raises "Param2Selected" and is
                // grouped under its own category.
                if (_isParam2Selected != value)
                {
                    _isParam2Selected = value;
                    OnPropertyChanged(PROPERTY_PARAM_2_CBX);
                }
            }
        }
        #endregion // Param2Select

        /// <summary> Property Param2Label </summary>
        #region Param2Label
        /// <summary>
        /// Label param2
        /// </summary>
        [Browsable(true)]
        [DisplayName("Label Parameter 2")]
        [Description("Label of Parameter 2")]
        [Category(PARAMETER_2_CATEGORY)]
        public string Param2Label
        {
            get { return _param2Label; }
            set
            {
                // Null and "" differ here as well, so the first empty assignment before
                // InitializeDefaults raises an event.
                if (_param2Label != value)
                {
                    _param2Label = value;
                    OnPropertyChanged(PROPERTY_PARAM_2_TBX_LABEL);
                }
            }
        }
        #endregion // Param2Label

        /// <summary> Property Param2DeviceRead </summary>
        #region Param2DeviceRead
        /// <summary>
        /// Reading Device param2
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reading Device")]
        [Description("Coordinates of Device from read Parameter 2")]
        [Category(PARAMETER_2_CATEGORY)]
        public string Param2DeviceRead
        {
            get { return _param2DeviceRead; }
            set
            {
                // Like parameter 1, the value is stored as given and reported under
                // "Param2DeviceRead".
                if (_param2DeviceRead != value)
                {
                    _param2DeviceRead = value;
                    OnPropertyChanged(PROPERTY_PARAM_2_TBX_READ);
                }
            }
        }

        #endregion // Param2DeviceRead

        /// <summary> Property Param2DevicesWrite </summary>
        #region Param2DevicesWrite
        /// <summary>
        /// Writing Devices param2
        /// </summary>
        [Browsable(true)]
        [DisplayName("Writing Devices")]
        [Description("Coordinates of Devices to write Parameter 2")]
        [Category(PARAMETER_2_CATEGORY)]
        public string Param2DevicesWrite
        {
            get { return _param2DevicesWrite; }
            set
            {
                // The name sent must match "Param2DevicesWrite" for listeners to react.
                if (_param2DevicesWrite != value)
                {
                    _param2DevicesWrite = value;
                    OnPropertyChanged(PROPERTY_PARAM_2_TBX_WRITE);
                }
            }
        }
        #endregion // Param2DevicesWrite

        /// <summary> Property Param3Selected </summary>
        #region Param3Selected
        /// <summary>
        /// Value of Param3 Checkbox
        /// </summary>
        [Browsable(true)]
        [DisplayName("Select Parameter 3")]
        [Description("Selection of Parameter 3")]
        [Category(PARAMETER_3_CATEGORY)]
        public bool Param3Selected
        {
            get
            {
                return _isParam3Selected;
            }

            set
            {
                // Parameter 3 mirrors parameters 1 and 2. Its selection change is reported as
                // "Param3Selected".
                if (_isParam3Selected != value)
                {
                    _isParam3Selected = value;
                    OnPropertyChanged(PROPERTY_PARAM_3_CBX);
                }
            }
        }
        #endregion // Param3Select

        /// <summary> Property Param3Label </summary>
        #region Param3Label
        /// <summary>
        /// Label param3
        /// </summary>
        [Browsable(true)]
        [DisplayName("Label Parameter 3")]
        [Description("Label of Parameter 3")]
        [Category(PARAMETER_3_CATEGORY)]
        public string Param3Label
        {
            get { return _param3Label; }
            set
            {
                // Null and "" differ here as well, so the first empty assignment before
                // InitializeDefaults raises an event.
                if (_param3Label != value)
                {
                    _param3Label = value;
                    OnPropertyChanged(PROPERTY_PARAM_3_TBX_LABEL);
                }
            }
        }
        #endregion // Param3Label

        /// <summary> Property Param3DeviceRead </summary>
        #region Param3DeviceRead
        /// <summary>
        /// Reading Device param3
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reading Device")]
        [Description("Coordinates of Device from read Parameter 3")]
        [Category(PARAMETER_3_CATEGORY)]
        public string Param3DeviceRead
        {
            get { return _param3DeviceRead; }
            set
            {
                // The value is stored as given with no validation and reported as
                // "Param3DeviceRead".
                if (_param3DeviceRead != value)
                {
                    _param3DeviceRead = value;
                    OnPropertyChanged(PROPERTY_PARAM_3_TBX_READ);
                }
            }
        }

        #endregion // Param3DeviceRead

        /// <summary> Property Param3DevicesWrite </summary>
        #region Param3DevicesWrite
        /// <summary>
        /// Writing Devices param3
        /// </summary>
        [Browsable(true)]
        [DisplayName("Writing Devices")]
        [Description("Coordinates of Devices to write Parameter 3")]
        [Category(PARAMETER_3_CATEGORY)]
        public string Param3DevicesWrite
        {
            get { return _param3DevicesWrite; }
            set
            {
                // The name sent must match "Param3DevicesWrite". A mismatch would leave listeners
                // unaware of the change even though the value is stored.
                if (_param3DevicesWrite != value)
                {
                    _param3DevicesWrite = value;
                    OnPropertyChanged(PROPERTY_PARAM_3_TBX_WRITE);
                }
            }
        }
        #endregion // Param3DevicesWrite
    }
    #endregion
}
