/*
 * Holds the settings of a layout designer's host form, such as title, colors, font, background
 * image, sizes, access level and refresh frequency, and raises PropertyChanged when a value
 * actually changes. Values arrive by three routes: InitializeDefaults sets a fixed starting state,
 * InitializeFromDesign copies part of the state from a live WinForms Control, and
 * InitializeFromSerialization copies it from a FormHostDataSerializable. Most setters return early
 * on an equal value, so a no-op assignment raises no event. The attributes on each property decide
 * whether a property grid shows it, and its order, category and editor.
 */
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;
using Dalvato.Go.Constants;
using System;
using System.ComponentModel;
using System.Drawing;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutObjectsLibrary.FormSurface
{
    /// <summary>
    /// The class-level attributes choose the converter used when the grid expands this object and
    /// make HostTitle the property selected by default.
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<FormHostData>))]
    [DefaultProperty("HostTitle")]
    public class FormHostData : IFormHostData
    {
        #region Events

        /// <summary>
        /// Subscribers receive the strings passed to OnPropertyChanged, which are not always the C#
        /// property names: HostName reports "Name", HostTitle reports "Title" and LayoutAccessLevel
        /// reports "LayoutUserAccessLevel".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        
        #region Fields

        private UserLevelAccess _access;

        private Color _backColor;

        private Image _backgroundImage;

        private ImageLayoutValues _backgroundImageLayout;

        /// <summary>
        /// Holds only the file-name part of a path when the image loads, and the raw assigned text
        /// when loading fails.
        /// </summary>
        private string _backgroundImageName;

        /// <summary>
        /// Stays 0 until a positive value is assigned, because the setter ignores zero and negative
        /// values.
        /// </summary>
        private int _containerAreaHeight;

        private int _containerAreaWidth;

        private Color _fontColor;

        private Font _fontSettings;

        private string _name;

        private bool _parametricLayout;

        private int _refreshFrequency;

        private Size _surfaceSize;

        private string _title;

        private TitlePosition _titlePosition;

        #endregion

        #region Operations

        public static void InitializeFromDesign(FormHostData formHostDataAttributes, Control formHost)
        {
            // If the control's color name matches the transparent alias, BackColor is left
            // unchanged and keeps whatever it held before.
            if (!formHost.BackColor.Name.Equals(LayoutHelper.TRANSPARENT_COLOR_ALIAS_NAME))
            {
                formHostDataAttributes.BackColor = formHost.BackColor;
            }

            // Only Center is kept; every other layout, for example Zoom or Tile, is stored as
            // Stretch.
            switch (formHost.BackgroundImageLayout)
            {
                case ImageLayout.Center:
                    formHostDataAttributes.HostBackgroundImageDisplay = ImageLayoutValues.Center;
                    break;
                case ImageLayout.Stretch:
                    formHostDataAttributes.HostBackgroundImageDisplay = ImageLayoutValues.Stretch;
                    break;
                default:
                    formHostDataAttributes.HostBackgroundImageDisplay = ImageLayoutValues.Stretch;
                    break;
            }

            // Title position, access level, parametric flag, refresh frequency, container area and
            // background image are not read from the control, so they keep their earlier values.
            formHostDataAttributes.HostFontSettings = formHost.Font;
            formHostDataAttributes.HostFontColor = formHost.ForeColor;
            formHostDataAttributes.HostTitle = formHost.Text;
            formHostDataAttributes.SurfaceSize = formHost.Size;
        }

        /// <summary>
        /// Font and font color are not restored here, so they keep the values set before this call,
        /// for example by InitializeDefaults.
        /// </summary>
        public static void InitializeFromSerialization(FormHostData formHostDataAttributes,
                                                       FormHostDataSerializable formHostDataSerializable)
        {
            formHostDataAttributes.HostTitle = formHostDataSerializable.Title;
            formHostDataAttributes.HostTitlePosition = formHostDataSerializable.TitlePosition;
            formHostDataAttributes.LayoutAccessLevel = formHostDataSerializable.LayoutUserAccessLevel;
            formHostDataAttributes.ParametricLayout = formHostDataSerializable.ParametricLayout;
            formHostDataAttributes.LayoutRefreshFrequency = formHostDataSerializable.LayoutRefreshFrequency;
            // The container area setters ignore non-positive values, so a stored width or height
            // of 0 leaves the current value in place.
            formHostDataAttributes.ContainerAreaWidth = formHostDataSerializable.ContainerAreaWidth;
            formHostDataAttributes.ContainerAreaHeight = formHostDataSerializable.ContainerAreaHeight;
            // The picture must be assigned before the name: the name setter then tries
            // Image.FromFile, replaces this picture if the file loads, keeps it if loading fails
            // on a non-empty name, and clears it if the name is null or empty.
            formHostDataAttributes.HostBackgroundImage = formHostDataSerializable.Picture;
            formHostDataAttributes.HostBackgroundImageName = formHostDataSerializable.PictureName;
            formHostDataAttributes.HostBackgroundImageDisplay = formHostDataSerializable.PictureLayout;
            formHostDataAttributes.BackColor = formHostDataSerializable.HostBackColor;
            formHostDataAttributes.SurfaceSize = formHostDataSerializable.SurfaceSizeSerializable;
        }

        /// <summary>
        /// Each assignment raises PropertyChanged only where the new value differs from the current
        /// one; HostName, HostBackgroundImageName and ParametricLayout are not touched.
        /// </summary>
        public void InitializeDefaults(Size defaultSize)
        {
            BackColor = Color.White;
            HostBackgroundImage = null;
            HostBackgroundImageDisplay = ImageLayoutValues.Stretch;
            // A new Font object is built on each call, so the reference check in HostFontSettings
            // always sees a different value and raises FontSettings.
            HostFontSettings = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular);
            HostFontColor = Color.Black;
            HostTitle = LayoutHelper.DESIGNER_DEFAULT_NAME;
            HostTitlePosition = TitlePosition.None;
            SurfaceSize = defaultSize;
            LayoutAccessLevel = UserLevelAccess.Two;
            LayoutRefreshFrequency = 60;
            ContainerAreaWidth = 700;
            ContainerAreaHeight = 500;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the property grid; still raised as "Name" when changed in code.
        /// </summary>
        [Browsable(false)]
        [HostName_DisplayName("Designer Name")]
        [HostName_Description("Name of Designer")]
        [Host_Category("Designer")]
        [PropertyGridOrder(0)]
        public string HostName
        {
            get { return _name; }
            set
            {
                // String equality compares contents, so assigning an equal string held in another
                // instance raises no event.
                if (_name == value)
                {
                    return;
                }

                _name = value; OnPropertyChanged("Name");
            }
        }

        [Browsable(true)]
        [HostTitle_DisplayName("Title")]
        [HostTitle_Description("Title of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(10)]
        public string HostTitle
        {
            get { return _title; }
            set
            {
                if (_title == value)
                {
                    return;
                }

                _title = value; OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Hidden from the grid; changes are reported as "TitlePosition".
        /// </summary>
        [Browsable(false)]
        [HostTitlePosition_DisplayName("Title Location")]
        [HostTitlePosition_Description("Title Location of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(20)]
        public TitlePosition HostTitlePosition
        {
            get { return _titlePosition; }
            set
            {
                if (_titlePosition == value)
                {
                    return;
                }

                _titlePosition = value; 
                OnPropertyChanged("TitlePosition");
            }
        }

        /// <summary>
        /// No range check is made, so zero or negative values are stored, unlike the container area
        /// properties.
        /// </summary>
        [Browsable(true)]
        [HostLayoutRefreshFrequency_DisplayName("Refresh Frequency")]
        [HostLayoutRefreshFrequency_Description("Refresh Frequency of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(30)]
        public int LayoutRefreshFrequency
        {
            get { return _refreshFrequency; }
            set
            {
                if (_refreshFrequency == value)
                {
                    return;
                }

                _refreshFrequency = value; 
                OnPropertyChanged("LayoutRefreshFrequency");
            }
        }

        [Browsable(true)]
        [HostLayoutAccessLevel_DisplayName("Access Level")]
        [HostLayoutAccessLevel_Description("Access Level of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(40)]
        public UserLevelAccess LayoutAccessLevel
        {
            get { return _access; }
            set
            {
                if (_access == value)
                {
                    return;
                }

                _access = value;
                OnPropertyChanged("LayoutUserAccessLevel");
            }
        }

        [Browsable(true)]
        [ParametricLayout_DisplayName("Parametric Layout")]
        [ParametricLayout_Description("Parametric Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(45)]
        public bool ParametricLayout
        {
            get
            {
                return _parametricLayout;
            }
            set
            {
                if (_parametricLayout == value)
                {
                    return;
                }

                _parametricLayout = value;
                OnPropertyChanged("ParametricLayout");
            }
        }

        /// <summary>
        /// Hidden from the grid; Size equality compares width and height, so the event fires only
        /// if one of them changes.
        /// </summary>
        [Browsable(false)]
        [HostSurfaceSize_DisplayName("Designer Size")]
        [HostSurfaceSize_Description("Size of Designer")]
        [Host_Category("Designer")]
        [PropertyGridOrder(50)]
        public Size SurfaceSize
        {
            get { return _surfaceSize; }
            set
            {
                if (_surfaceSize == value)
                {
                    return;
                }

                _surfaceSize = value;
                OnPropertyChanged("SurfaceSize");
            }
        }

        /// <summary>
        /// Color equality also compares name and known-color state, so Color.White and
        /// Color.FromArgb(255, 255, 255, 255) count as different and raise the event.
        /// </summary>
        [Browsable(true)]
        [HostBackColor_DisplayName("Backcolor")]
        [HostBackColor_Description("Backcolor of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(60)]
        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                if (_backColor == value)
                {
                    return;
                }

                _backColor = value; OnPropertyChanged("BackColor");
            }
        }

        /// <summary>
        /// Compared by reference, so assigning another Image with identical pixels still raises
        /// "BackgroundImage".
        /// </summary>
        [Browsable(false)]
        [HostBackgroundImage_DisplayName("Background Image")]
        [HostBackgroundImage_Description("Background image of Layout")]
        [Host_Category("Designer")]
        [DefaultValue(typeof(Image), "null")]
        [PropertyGridOrder(70)]
        public Image HostBackgroundImage
        {
            get { return _backgroundImage; }
            set
            {
                if (_backgroundImage == value)
                {
                    return;
                }

                _backgroundImage = value;
                OnPropertyChanged("BackgroundImage");
            }
        }

        /// <summary>
        /// Setting this property loads the image file; the name itself raises no event, and only
        /// the HostBackgroundImage assignment inside it does.
        /// </summary>
        [Browsable(true)]
        [HostBackgroundImageName_DisplayName("Background Image Name")]
        [HostBackgroundImageName_Description("Background image name of Layout")]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        [Host_Category("Designer")]
        [DefaultValue(typeof(Image), "null")]
        [PropertyGridOrder(80)]
        public string HostBackgroundImageName
        {
            get { return _backgroundImageName; }

            set
            {
                // The stored value is only a file name, so assigning a full path to the same file
                // again, for example "C:\img\bg.png" when "bg.png" is stored, passes this check
                // and reloads the file.
                if (_backgroundImageName == value)
                {
                    return;
                }

                try
                {
                    // On success the image is replaced first and then only the name part is kept:
                    // "C:\img\bg.png" yields the name "bg.png".
                    HostBackgroundImage = Image.FromFile(value);
                    _backgroundImageName = Path.GetFileName(value);
                }
                catch (Exception)
                {
                    // Any failure of Image.FromFile lands here, including a missing file, an
                    // unreadable format and a null or empty value; only the null or empty case
                    // clears the image.
                    if (String.IsNullOrEmpty(value))
                    {
                        HostBackgroundImage = null;
                    }

                    // A failed non-empty path is stored as given while the previous image stays,
                    // so the name and the image can then refer to different files.
                    _backgroundImageName = value;
                }
            }
        }

        [Browsable(true)]
        [HostBackgroundImageDisplay_DisplayName("Background Image Display")]
        [HostBackgroundImageDisplay_Description("Background Image display of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(90)]
        public ImageLayoutValues HostBackgroundImageDisplay
        {
            get { return _backgroundImageLayout; }
            set
            {
                if (_backgroundImageLayout == value)
                {
                    return;
                }

                // Raised as "BackgroundImageLayout", the name used by the Control property this
                // value is mapped from.
                _backgroundImageLayout = value;
                OnPropertyChanged("BackgroundImageLayout");
            }
        }

        [Browsable(false)]
        [HostFontSettings_DisplayName("Font Settings")]
        [HostFontSettings_Description("Font settings of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(100)]
        public Font HostFontSettings
        {
            get { return _fontSettings; }
            set
            {
                // Compared by reference, so an equal but separately built Font still counts as a
                // change.
                if (_fontSettings == value)
                {
                    return;
                }

                _fontSettings = value; 
                OnPropertyChanged("FontSettings");
            }
        }

        /// <summary>
        /// Hidden from the grid; set from the control's ForeColor in InitializeFromDesign.
        /// </summary>
        [Browsable(false)]
        [HostFontColor_DisplayName("Font Color")]
        [HostFontColor_Description("Font Color of Layout")]
        [Host_Category("Designer")]
        [PropertyGridOrder(110)]
        public Color HostFontColor
        {
            get { return _fontColor; }
            set
            {
                if (_fontColor == value)
                {
                    return;
                }

                _fontColor = value;
                OnPropertyChanged("FontColor");
            }
        }

        [Browsable(true)]
        [ContainerAreaWidth_DisplayName("Layout Area Width")]
        [ContainerAreaWidth_Description("Width of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Viewer_Category("Viewer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyGridOrder(120)]
        public int ContainerAreaWidth
        {
            get { return _containerAreaWidth; }

            set
            {
                // Non-positive widths are dropped without an error; setting -5 after
                // InitializeDefaults leaves the width at 700.
                if (value <= 0 || _containerAreaWidth == value)
                {
                    return;
                }
                _containerAreaWidth = value;
                OnPropertyChanged("ContainerAreaWidth");
            }
        }

        [Browsable(true)]
        [ContainerAreaHeight_DisplayName("Layout Area Height")]
        [ContainerAreaHeight_Description("Height of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Viewer_Category("Viewer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyGridOrder(130)]
        public int ContainerAreaHeight
        {
            get { return _containerAreaHeight; }

            set
            {
                // Same rule as the width: zero or negative heights are ignored, and the previous
                // height, 500 after defaults, stays.
                if (value <= 0 || _containerAreaHeight == value)
                {
                    return;
                }

                _containerAreaHeight = value;
                OnPropertyChanged("ContainerAreaHeight");
            }
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means that a subscriber removed on another thread
            // between the null check and the call cannot make the call hit null; with no
            // subscribers nothing is raised.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
