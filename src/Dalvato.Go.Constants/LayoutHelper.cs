/*
 * Supplies string, number and color constants for a layout designer, its property browser and its
 * file handling, plus static helpers that use them. Folder paths are built once, at type
 * initialization, by joining the application's base directory with fixed folder names. The dialog
 * helpers show WinForms file dialogs and return the chosen path or a loaded XmlDocument. Other
 * helpers create or empty folders, compare runtime type names, format and convert colors, and turn
 * images into bytes or Base64 and back. Only the color helpers and the folder paths read other
 * members of the class; the remaining helpers stand alone.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Xml;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Must stay static and non-generic because IsATypeOf and IsNotATypeOf are extension methods.
    /// </summary>
    public static class LayoutHelper
    {
        /// <summary>
        /// Like every const in this class, the value is copied into calling assemblies at compile
        /// time, so changing it has no effect on them until they are rebuilt.
        /// </summary>
        public const int LAYOUT_VIEWER_REFRESH_FREQUENCY_IN_SECS = 60;

        #region FormHost Constants

        #region Categories
        /// <summary>
        /// Category names grouped by kind of layout element; plain strings, so any comparison
        /// against them is exact and case-sensitive unless the caller says otherwise.
        /// </summary>
        public const string CONTAINER_CATEGORY = "Container";
        public const string VIEWER_CATEGORY = "Viewer";
        public const string DESIGNER_CATEGORY = "Designer";
        public const string IMAGE_CATEGORY = "Image";
        public const string TEXT_CATEGORY = "Textual";
        public const string MULTIVALUES_CATEGORY = "Multivalues";
        public const string SLIDER_CATEGORY = "Slider";
        public const string LINK_CATEGORY = "Link";
        public const string DEVICE_CATEGORY = "Device";
        #endregion

        #region Generic Properties
        /// <summary>
        /// Property keys for the hosting designer surface itself; the groups that follow hold keys
        /// for containers, pictures and text boxes.
        /// </summary>
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_TITLE = "Title";
        public const string PROPERTY_TITLE_POSITION = "TitlePosition";
        public const string PROPERTY_BACKCOLOR = "BackColor";
        public const string PROPERTY_BACKGROUNDIMAGE = "BackgroundImage";
        public const string PROPERTY_BACKGROUNDIMAGE_LAYOUT = "BackgroundImageLayout";
        public const string PROPERTY_FONT_SETTINGS = "FontSettings";
        public const string PROPERTY_FONT_COLOR = "FontColor";
        public const string PROPERTY_ALLOWDROP = "AllowDrop";
        public const string PROPERTY_SURFACE_SIZE = "SurfaceSize";
        public const string PROPERTY_LAYOUT_USER_ACCESS_LEVEL = "LayoutUserAccessLevel";
        public const string PROPERTY_LAYOUT_REFRESH_FREQUENCY = "LayoutRefreshFrequency";
        public const string PROPERTY_PARAMETRIC_LAYOUT = "ParametricLayout";
        #endregion

        #region Container Properties
        public const string PROPERTY_CONTAINER_BACKCOLOR = "ContainerBackColor";
        public const string PROPERTY_CONTAINER_LOCATION = "ContainerLocation";
        public const string PROPERTY_CONTAINER_SIZE = "ContainerSize";
        public const string PROPERTY_CONTAINER_AREA_WIDTH = "ContainerAreaWidth";
        public const string PROPERTY_CONTAINER_AREA_HEIGHT = "ContainerAreaHeight";
        public const string PROPERTY_CONTAINER_NAME = "ContainerName";
        #endregion

        #region PictureBox Properties
        public const string PROPERTY_IMAGE = "Picture";
        public const string PROPERTY_IMAGE_ROTATION = "PictureRotation";
        public const string PROPERTY_IMAGE_SIZE = "PictureSize";
        public const string PROPERTY_IMAGE_BORDER_SIZE = "PictureBorderSize";
        public const string PROPERTY_IMAGE_BORDER_COLOR = "PictureBorderColor";
        #endregion

        #region TextBox Properties
        public const string PROPERTY_TEXTBOX_TEXT = "Text";
        public const string PROPERTY_TEXTBOX_LOCATION = "TextLocation";
        public const string PROPERTY_TEXTBOX_FONT = "TextFont";
        public const string PROPERTY_TEXTBOX_COLOR = "TextColor";
        public const string PROPERTY_TEXTBOX_BACKGROUND_COLOR = "TextBackgroundColor";
        public const string PROPERTY_TEXTBOX_CONTENT_TYPE = "TextContentType";
        public const string PROPERTY_TEXTBOX_CONTENT_ALIGN = "TextContentAlign";
        public const string PROPERTY_TEXTBOX_SIZE = "TextSize";
        public const string PROPERTY_TEXTBOX_DEVICE = "TextDevice";
        public const string PROPERTY_TEXTBOX_RESOURCE = "TextResource";
        public const string PROPERTY_TEXTBOX_TOOLTIP = "TextTooltip";
        #endregion FormHost
        #endregion

        #region Property Browser Constants
        #region Generic Properties
        /// <summary>
        /// Display name and description pairs shown for host properties in a property browser; the
        /// _DISPLAYNAME value is the label and the _DESCRIPTION value is the help text.
        /// </summary>
        public const string HOST_NAME_DISPLAYNAME = "Designer Name";
        public const string HOST_NAME_DESCRIPTION = "Name of Designer";
        public const string HOST_TITLE_DISPLAYNAME = "Title";
        public const string HOST_TITLE_DESCRIPTION = "Title of Layout";
        public const string HOST_TITLE_POSITION_DISPLAYNAME = "Title Location";
        public const string HOST_TITLE_POSITION_DESCRIPTION = "Title Location of Layout";
        public const string HOST_BACKCOLOR_DISPLAYNAME = "Backcolor";
        public const string HOST_BACKOLOR_DESCRIPTION = "Backcolor of Layout";
        public const string HOST_BACKGROUNDIMAGE_DISPLAYNAME = "Background Image";
        public const string HOST_BACKGROUNDIMAGE_DESCRIPTION = "Background image of Layout";
        public const string HOST_BACKGROUNDIMAGE_NAME_DISPLAYNAME = "Background Image Name";
        public const string HOST_BACKGROUNDIMAGE_NAME_DESCRIPTION = "Background image name of Layout";
        public const string HOST_BACKGROUNDIMAGE_DISPLAY_DISPLAYNAME = "Background Image Display";
        public const string HOST_BACKGROUNDIMAGE_DISPLAY_DESCRIPTION = "Background Image display of Layout";
        public const string HOST_FONT_SETTINGS_DISPLAYNAME = "Font Settings";
        public const string HOST_FONT_SETTINGS_DESCRIPTION = "Font settings of Layout";
        public const string HOST_FONT_COLOR_DISPLAYNAME = "Font Color";
        public const string HOST_FONT_COLOR_DESCRIPTION = "Font Color of Layout";
        public const string HOST_SURFACE_SIZE_DISPLAYNAME = "Designer Size";
        public const string HOST_SURFACE_SIZE_DESCRIPTION = "Size of Designer";
        public const string HOST_ACCESS_LEVEL_DISPLAYNAME = "Access Level";
        public const string HOST_ACCESS_LEVEL_DESCRIPTION = "Access Level of Layout";
        public const string HOST_REFRESH_FREQUENCY_DISPLAYNAME = "Refresh Frequency";
        public const string HOST_REFRESH_FREQUENCY_DESCRIPTION = "Refresh Frequency of Layout";
        public const string HOST_PARAMETRIC_LAYOUT_DISPLAYNAME = "Parametric Layout";
        public const string HOST_PARAMETRIC_LAYOUT_DESCRIPTION = "Parametric Layout";
        #endregion

        #region Container Properties
        public const string CONTAINER_BACKCOLOR_DISPLAYNAME = "Container BackColor";
        public const string CONTAINER_BACKCOLOR_DESCRIPTION = "Backcolor of container";
        public const string CONTAINER_LOCATION_DISPLAYNAME = "Container Location";
        public const string CONTAINER_LOCATION_DESCRIPTION = "Location of control's container";
        public const string CONTAINER_SIZE_DISPLAYNAME = "Container Size";
        public const string CONTAINER_SIZE_DESCRIPTION = "Size of control's container";
        public const string CONTAINER_AREAWIDTH_DISPLAYNAME = "Layout Area Width";
        public const string CONTAINER_AREAWIDTH_DESCRIPTION = "Width of the Layout Area";
        public const string CONTAINER_AREAHEIGHT_DISPLAYNAME = "Layout Area Height";
        public const string CONTAINER_AREAHEIGHT_DESCRIPTION = "Height of the Layout Area";
        public const string CONTAINER_NAME_DISPLAYNAME = "Container Name";
        public const string CONTAINER_NAME_DESCRIPTION = "Name of the Layout Area";
        #endregion

        #region Slider Properties
        public const string SLIDER_MINVALUE_DISPLAYNAME = "Min Value";
        public const string SLIDER_MINVALUE_DESCRIPTION = "Min Value of graduated scale of Slider";
        public const string SLIDER_MAXVALUE_DISPLAYNAME = "Max Value";
        public const string SLIDER_MAXVALUE_DESCRIPTION = "Max Value of graduated scale of Slider";
        public const string SLIDER_ISHORIZONTAL_DISPLAYNAME = "Horizontal display";
        public const string SLIDER_ISHORIZONTAL_DESCRIPTION = "Horizontal view of Slider if true, otherwise (false) vertical view";
        public const string SLIDER_FILLINGCOLOR_DISPLAYNAME = "Filling Color";
        public const string SLIDER_FILLINGCOLOR_DESCRIPTION = "Filling Color of Slider";
        public const string SLIDER_BACKGROUNDCOLOR_DISPLAYNAME = "Background Color";
        public const string SLIDER_BACKGROUNDCOLOR_DESCRIPTION = "Background Color of Slider";
        #endregion

        #region MultiState Properties
        public const string MULTISTATE_IMAGEPATTERN_DISPLAYNAME = "Image Pattern";
        public const string MULTISTATE_IMAGEPATTERN_DESCRIPTION = "Image Pattern";
        public const string MULTISTATE_PATTERN_DISPLAYNAME = "Pattern";
        public const string MULTISTATE_PATTERN_DESCRIPTION = "Pattern";
        public const string MULTISTATE_LIST_DISPLAYNAME = "MultiState";
        public const string MULTISTATE_LIST_DESCRIPTION = "MultiState";
        public const string MULTISTATE_DEFAULTIMAGE_DISPLAYNAME = "Default Image";
        public const string MULTISTATE_DEFAULTIMAGE_DESCRIPTION = "Default Image";
        public const string MULTISTATE_DEFAULTIMAGE_NAME_DISPLAYNAME = "Default Image Name";
        public const string MULTISTATE_DEFAULTIMAGE_NAME_DESCRIPTION = "Default Image Name";
        #endregion

        #region PictureBox Properties
        public const string IMAGE_PICTURE_DISPLAYNAME = "Image";
        public const string IMAGE_PICTURE_DESCRIPTION = "The Image";
        public const string IMAGE_PICTURE_NAME_DISPLAYNAME = "Name";
        public const string IMAGE_PICTURE_NAME_DESCRIPTION = "Image Name";
        public const string IMAGE_PICTURE_ROTATION_DISPLAYNAME = "Rotation";
        public const string IMAGE_PICTURE_ROTATION_DESCRIPTION = "Image Rotation";
        public const string IMAGE_PICTURE_SIZE_DISPLAYNAME = "Size";
        public const string IMAGE_PICTURE_SIZE_DESCRIPTION = "Image Size";
        public const string IMAGE_PICTURE_BORDERSIZE_DISPLAYNAME = "Border Size";
        public const string IMAGE_PICTURE_BORDERSIZE_DESCRIPTION = "Image Border Size";
        public const string IMAGE_PICTURE_BORDERCOLOR_DISPLAYNAME = "Border Color";
        public const string IMAGE_PICTURE_BORDERCOLOR_DESCRIPTION = "Image Border Color";
        #endregion

        #region TextBox Properties
        /// <summary>
        /// TEXT_TEXT shows its value as "Title" even though its key is PROPERTY_TEXTBOX_TEXT,
        /// "Text".
        /// </summary>
        public const string TEXT_TEXT_DISPLAYNAME = "Title";
        public const string TEXT_TEXT_DESCRIPTION = "Title";
        public const string TEXT_POSITION_DISPLAYNAME = "Position";
        public const string TEXT_POSITION_DESCRIPTION = "Title element Position";
        public const string TEXT_FONT_DISPLAYNAME = "Font";
        public const string TEXT_FONT_DESCRIPTION = "Title Font Settings";
        public const string TEXT_COLOR_DISPLAYNAME = "Color";
        public const string TEXT_COLOR_DESCRIPTION = "Title Color Settings";
        public const string TEXT_BACKGROUNDCOLOR_DISPLAYNAME = "Background Color";
        public const string TEXT_BACKGROUNDCOLOR_DESCRIPTION = "Title Background Color Settings";
        public const string TEXT_CONTENT_DISPLAYNAME = "Content Type";
        public const string TEXT_CONTENT_DESCRIPTION = "Title Content Type information";
        public const string TEXT_CONTENT_ALIGN_DISPLAYNAME = "Content Align";
        public const string TEXT_CONTENT_ALIGN_DESCRIPTION = "Title Content align information";
        public const string TEXT_SIZE_DISPLAYNAME = "Title Area Size";
        public const string TEXT_SIZE_DESCRIPTION = "Title Size";
        public const string TEXT_DEVICE_DISPLAYNAME = "Device";
        public const string TEXT_DEVICE_DESCRIPTION = "Device Associated";
        public const string TEXT_RESOURCE_DISPLAYNAME = "Resource";
        public const string TEXT_RESOURCE_DESCRIPTION = "Resource Associated";
        public const string TEXT_TOOLTIP_DISPLAYNAME = "Tooltip";
        public const string TEXT_TOOLTIP_DESCRIPTION = "Tooltip Associated";
        #endregion FormHost

        #region Link
        public const string LINK_NAME_DISPLAYNAME = "Link";
        public const string LINK_NAME_DESCRIPTION = "Layout Page to Link";
        #endregion

        #region Interface Properties
        public const string PARAMETER_LABEL_DISPLAYNAME = "Parameter";
        public const string PARAMETER_LABEL_DESCRIPTION = "Parameter Label";
        public const string COMMAND_LABEL_DISPLAYNAME = "Command";
        public const string COMMAND_LABEL_DESCRIPTION = "Command Label";
        #endregion
        #endregion Property Browser Constants
        /// <summary>
        /// From here on the members are static fields rather than const, so they are read at run
        /// time, any code can reassign them, and they cannot appear in attribute arguments or
        /// switch case labels.
        /// </summary>
        public static string COMPONENT_PROPERTY_DESCRIPTOR_NAMING_FOR_NAME = "Name-User";
        public static string ROOT_COMPONENT_TYPEOF_COMPONENT_NAME = "Component1";
        public static string ROOT_COMPONENT_TYPEOF_CONTROL_NAME = "Control1";
        public static string ROOT_COMPONENT_TYPEOF_FORM_NAME = "Form1";
        public static string ROOT_COMPONENT_TYPEOF_USERCONTROL_NAME = "UserControl1";
        /// <summary>
        /// Point is a struct, so each read of this field gives a copy; changing a copy leaves the
        /// field as it was.
        /// </summary>
        public static Point HOST_LOCATION = new Point(0, 0);
        public static string TRANSPARENT_COLOR_ALIAS_NAME = "ffffffff";
        /// <summary>
        /// Compared against Color.Name in ConvertColorToHexFormat and
        /// GetTransparentColorWhenNotSupported; Color.Transparent reports exactly this name.
        /// </summary>
        public static string TRANSPARENT = "Transparent";
        /// <summary>
        /// Given without a leading dot, which is the form FileDialog.DefaultExt expects.
        /// </summary>
        public static string FILE_DEFAULT_XML_EXTENSION = "xml";
        /// <summary>
        /// WinForms filter strings pair a label and a pattern, separated by '|', and join several
        /// patterns with ';'; the image and layout filters each hold two such pairs, the second
        /// allowing all files.
        /// </summary>
        public static string FILE_XML_FILTER = "Xml Files|*.xml";
        public static string FILE_IMAGES_FILTER = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg|All Files|*.*";
        public static string FILE_LAYOUT_FILTER = "Xml Files|*.xml|All Files|*.*";
        public static string TB_AGGREGATE_ITEM_DISPLAY_NAME = "AGGREGATE";
        public static string TB_UNSELECT_ITEM_DISPLAY_NAME = "<Unselect Item>";
        /// <summary>
        /// Tree view prefixes; the tagged names that take a text after them end in a space, while
        /// the root node and argument labels stand alone.
        /// </summary>
        public static string TV_ROOT_COMMAND_NAME = "[command] ";
        public static string TV_ROOT_DEVICE_NAME = "[device] ";
        public static string TV_ROOT_INTERFACE_NAME = "[interface] ";
        public static string TV_ROOT_NODE_NAME = "[CurrentConfigurationResponse]";
        public static string TV_ROOT_RESOUCE_NAME = "[resource] ";
        public static string TV_ROOT_COMMANDS_ARGUMENT_NAME = "[Argument]";
        public static string RESOURCES_NODE_TEXT = "resources";
        public static string PARAMETERS_NODE_TEXT = "parameters";
        public static string COMMANDS_NODE_TEXT = "commands";
        /// <summary>
        /// An absolute path, so unlike the PATH_ values below it does not depend on where the
        /// application runs.
        /// </summary>
        public static string TV_AUTOMATICSNAPSHOTBACKUP_FILENAME = @"C:\Dalvato\Televis\bin\AutomaticBackupNetworkNamingSnapshot.xml";
        /// <summary>
        /// The private folder names can only be reached through the matching PATH_ fields.
        /// </summary>
        private static string FOLDER_AGGREGATIONS = "Aggregations Saved";
        private static string FOLDER_EXPORT = "Export";
        public static string FOLDER_IMAGES = "Images";
        public static string TGO_LOCAL_FOLDER_EXPORT = @"C:\Dalvato\Televis\bin\Layouts";
        private static string FOLDER_LAYOUTS_SAVED = "Layout Saved";
        public static string FOLDER_NETWORKS = "Networks-Device Templates";
        /// <summary>
        /// Static initializers run in the order they are written, so every FOLDER_ value must be
        /// declared above the PATH_ field that uses it. The PATH_ values are computed once, so
        /// later changes to FOLDER_IMAGES or FOLDER_NETWORKS do not change PATH_IMAGES or
        /// PATH_NETWORKS.
        /// </summary>
        public static string PATH_AGGREGATIONS = Path.Combine(GetApplicationPath(), FOLDER_AGGREGATIONS);
        public static string PATH_EXPORT = Path.Combine(GetApplicationPath(), FOLDER_EXPORT);
        public static string PATH_IMAGES = Path.Combine(GetApplicationPath(), FOLDER_IMAGES);
        public static string PATH_LAYOUTS_SAVED = Path.Combine(GetApplicationPath(), FOLDER_LAYOUTS_SAVED);
        public static string PATH_NETWORKS = Path.Combine(GetApplicationPath(), FOLDER_NETWORKS);
        /// <summary>
        /// Must come after all five PATH_ fields; placed above them, it would capture null entries
        /// because those fields would not yet be initialized.
        /// </summary>
        public static string[] WorkingFolders = new string[] { PATH_NETWORKS, PATH_AGGREGATIONS, PATH_LAYOUTS_SAVED, PATH_IMAGES, PATH_EXPORT };
        /// <summary>
        /// Also without a dot; FORMHOST_AGGREGATE_LIST uses the same extension.
        /// </summary>
        public static string FORM_HOST_SERIALIZATION_EXTENSION = "xmlh";
        public static string FORM_HOST_XML = "frmHost.xml";
        public static string AGGREGATE_LIST = "AggregateList.xml";
        public static string FORMHOST_AGGREGATE_LIST = "AggregateList.xmlh";
        public static string PICTUREBOX_CONTROL_XML = "pbxControl.xml";
        public static string PICTUREBOX_NATIVE_XML = "pbx.xml";
        public static string TEXTBOX_CONTROL_XML = "tbxControl.xml";
        public static string TEXTBOX_NATIVE_XML = "tbx.xml";
        public static int AGGREGATE_CONTAINER_X_LOCATION = 9999;
        public static int AGGREGATE_CONTAINER_Y_LOCATION = 9999;
        /// <summary>
        /// Added to both axes, so with the value 30 a point at (100, 100) becomes (130, 130).
        /// </summary>
        public static int DISPLACEMENT_X_ADDING_FOR_DUPLICATION = 30;
        public static int DISPLACEMENT_Y_ADDING_FOR_DUPLICATION = 30;
        public static int LACK_CONTAINER_HEIGHT = 0;
        public static int LACK_CONTAINER_WIDTH = 0;
        public static char SPLIT_CHAR = ';';
        public static string DESIGNER_DEFAULT_NAME = "[MyLayout]";
        public static int TEXTBOX_INIT_WIDTH = 50;
        public static int TEXTBOX_INIT_HEIGTH = 10;
        public static int PADDING_BETWEEN_TEXTBOX_AND_IMAGE = 5;
        public static int IMAGE_X_PADDING_FROM_CONTAINER = 10;
        public static int IMAGE_Y_PADDING_FROM_CONTAINER = 10;
        public static int TEXTBOX_X_PADDING_FROM_CONTAINER = 10;
        public static int TEXTBOX_Y_PADDING_FROM_CONTAINER = 10;
        public static int AGGREGATION_X_PADDING = 0;
        public static int AGGREGATION_Y_PADDING = 0;
        public static int MINIMUN_PICTURE_WIDTH = 5;
        public static int MINIMUN_PICTURE_EIGHT = 5;
        public static Color DRAG_AND_DROP_MOUSE_OVER_COLOR = Color.Gold;
        public static char SPLIT_CHAR_DOT = '.';
        public static char SPLIT_CHAR_PIPE = '|';
        /// <summary>
        /// A five-character separator, so splitting or searching for it needs the string-based
        /// overloads of Split and IndexOf, not the char ones.
        /// </summary>
        public static string DRAG_DROP_SPLIT_STRONG_CHAR = "<|#|>";
        /// <summary>
        /// Sender tags for drag and drop; IS_DEVICE_SENDER_DRAGDROP has the same value as
        /// DEVICE_CATEGORY, so a plain value comparison cannot tell the two apart.
        /// </summary>
        public static string IS_INTERFACE_SENDER_DRAGDROP = "Interface";
        public static string IS_DEVICE_SENDER_DRAGDROP = "Device";
        public static string IS_RESOURCE_SENDER_DRAGDROP = "Resource";
        public static string IS_COMMAND_SENDER_DRAGDROP = "Command";
        public static string IS_PARAMETER_SENDER_DRAGDROP = "Parameter";
        /// <summary>
        /// Further property keys, kept as static fields unlike the const PROPERTY_ keys above.
        /// </summary>
        public static string PROPERTY_MULTISTATE = "MultiState";
        public static string PROPERTY_MULTISTATE_IMAGE_PATTERN = "ImagePattern";
        public static string PROPERTY_MULTISTATE_PATTERN = "Pattern";
        public static string PROPERTY_MULTISTATE_DEFAULTIMAGE = "DefaultImage";
        public static string PROPERTY_MULTISTATE_FIRST_PATTERN_IMAGE = "FirstPatternImage";
        public static string PROPERTY_SLIDER_MINVALUE = "MinValue";
        public static string PROPERTY_SLIDER_MAXVALUE = "MaxValue";
        public static string PROPERTY_SLIDER_FILLING_COLOR = "FillingColor";
        public static string PROPERTY_SLIDER_BACKGROUND_COLOR = "BackgroundColor";
        public static string PROPERTY_SLIDER_ISHORIZONTAL = "IsHorizontal";
        public static string PROPERTY_LINK_NAME = "LinkName";
        public static string PROPERTY_PARAMETER_LABEL = "ParameterLabel";
        public static string COMMAND_PARAMETER_LABEL = "CommandLabel";


        /// <summary>
        /// AppDomain.CurrentDomain.BaseDirectory is the folder the application was loaded from, not
        /// the current working directory, so the PATH_ values stay the same whatever directory the
        /// process starts in. Path.Combine joins correctly whether or not this value ends with a
        /// separator.
        /// </summary>
        public static string GetApplicationPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Shows a modal open dialog limited to XML files and a single selection; null or empty
        /// path leaves the dialog's default starting folder. Returns the chosen full path, or null
        /// when the user does not press OK. Like all WinForms common dialogs, it must be called on
        /// an STA thread.
        /// </summary>
        public static string OpenXmlFileNameFromFileDialog(string path)
        {
            string FileName = null;
            OpenFileDialog ofdOpen = new OpenFileDialog();
            if (!string.IsNullOrEmpty(path))
            {
                ofdOpen.InitialDirectory = path;
            }
            ofdOpen.DefaultExt = FILE_DEFAULT_XML_EXTENSION;
            ofdOpen.Filter = FILE_XML_FILTER;
            ofdOpen.Multiselect = false;
            DialogResult drOK = ofdOpen.ShowDialog();
            if (drOK == DialogResult.OK)
            {
                FileName = ofdOpen.FileName;
            }
            return FileName;
        }

        /// <summary>
        /// Loads the file picked through OpenXmlFileNameFromFileDialog. If the user cancels, a null
        /// file name reaches the StreamReader constructor, which throws ArgumentNullException, so
        /// callers must handle that case. Passing true lets the reader detect the encoding from a
        /// byte order mark, and a null XmlResolver stops Load from fetching external DTDs or
        /// entities.
        /// </summary>
        public static XmlDocument OpenXmlDocumentFromFileDialog(string path)
        {
            string fileName = OpenXmlFileNameFromFileDialog(path);
            XmlDocument xdLayout = new XmlDocument();
            xdLayout.XmlResolver = null;
            using (StreamReader srXmlDocument = new StreamReader(fileName, true))
            {
                xdLayout.Load(srXmlDocument);
            }
            return xdLayout;
        }

        /// <summary>
        /// Shows a modal save dialog, pre-filling the file name with layoutTitle when one is given.
        /// Returns the chosen path, or string.Empty when the user does not press OK, unlike the
        /// open helper, which returns null. A name typed without an extension gets ".xml" added,
        /// because the dialog's AddExtension is true by default.
        /// </summary>
        public static string SaveXmlFileNameUsingFileDialog(string path, string layoutTitle)
        {
            string FileName = string.Empty;
            SaveFileDialog sfdSave = new SaveFileDialog();
            if (!string.IsNullOrEmpty(path))
            {
                sfdSave.InitialDirectory = path;
            }
            if (!string.IsNullOrEmpty(layoutTitle))
            {
                sfdSave.FileName = layoutTitle;
            }
            sfdSave.DefaultExt = FILE_DEFAULT_XML_EXTENSION;
            sfdSave.Filter = FILE_XML_FILTER;
            DialogResult drOK = sfdSave.ShowDialog();
            if (drOK == DialogResult.OK)
            {
                FileName = sfdSave.FileName;
            }
            return FileName;
        }

        /// <summary>
        /// Ensures the folder exists and, when cleanContents is true, deletes every subdirectory
        /// recursively and then every file, leaving the folder itself in place. Every exception is
        /// caught and ignored, so a failure part way through leaves the folder partly cleaned and
        /// the caller is not told. A null path makes DirectoryInfo throw inside the try, so the
        /// method just returns.
        /// </summary>
        public static void VerifyFolder(string path, bool cleanContents)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                {
                    di.Create();
                }
                if (cleanContents)
                {
                    foreach (DirectoryInfo f in di.GetDirectories())
                    {
                        f.Delete(true);
                    }
                    foreach (FileInfo f in di.GetFiles())
                    {
                        f.Delete();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares only simple type names, without namespaces: two different classes named Item in
        /// separate namespaces match, a derived type does not match its base, and a generic type's
        /// name carries its arity, such as "List`1". A null receiver throws NullReferenceException
        /// at GetType, and value types are boxed to call it.
        /// </summary>
        public static bool IsATypeOf<T>(this object myObject)
        {
            return myObject.GetType().Name.Equals(typeof(T).Name);
        }
        /// <summary>
        /// The exact negation of IsATypeOf, with the same name-only rules and the same exception on
        /// null.
        /// </summary>
        public static bool IsNotATypeOf<T>(this object myObject)
        {
            return !myObject.GetType().Name.Equals(typeof(T).Name);
        }

        /// <summary>
        /// Finds the enum field whose name equals value.ToString() and returns its Description
        /// attribute, or that name when there is none. This works only for a single defined member:
        /// a combined flags value or an undefined number yields a name with no matching field,
        /// GetField returns null, and the call throws NullReferenceException.
        /// </summary>
        private static string GetEnumFieldDescription(Enum value)
        {
            string description;
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                description = attributes[0].Description;
            }
            else
            {
                description = value.ToString();
            }
            return description;
        }
        /// <summary>
        /// Returns the word "Transparent" for colors whose Name is "Transparent", and otherwise "#"
        /// followed by two uppercase hex digits each for red, green and blue, dropping alpha. For
        /// example, Color.FromArgb(128, 10, 255, 0) gives "#0AFF00". Named colors still come out as
        /// hex here, unlike ConvertColorToHtmlColor.
        /// </summary>
        public static string ConvertColorToHexFormat(Color color)
        {
            if (color.Name == TRANSPARENT)
            {
                return TRANSPARENT;
            }
            string htmlColor = ColorTranslator.ToHtml(color);
            return string.Format(
                "#{0}{1}{2}",
                color.R.ToString("X2"),
                color.G.ToString("X2"),
                color.B.ToString("X2"));
        }

        /// <summary>
        /// Decimal channels with alpha dropped; Color.FromArgb(128, 10, 255, 0) gives "RGB(10, 255,
        /// 0)".
        /// </summary>
        public static string ConvertColorToRGBFormat(Color color)
        {
            return string.Format(
                "RGB({0}, {1}, {2})",
                color.R,
                color.G,
                color.B);
        }

        /// <summary>
        /// Puts alpha first; Color.FromArgb(128, 10, 255, 0) gives "ARGB(128, 10, 255, 0)".
        /// </summary>
        public static string ConvertColorToARGBFormat(Color color)
        {
            return string.Format(
                "ARGB({0}, {1}, {2}, {3})",
                color.A,
                color.R,
                color.G,
                color.B);
        }

        /// <summary>
        /// ColorTranslator.ToHtml returns a name for known colors, such as "Red" for Color.Red, and
        /// "#RRGGBB" for others; alpha is lost either way.
        /// </summary>
        public static string ConvertColorToHtmlColor(Color color)
        {
            return ColorTranslator.ToHtml(color);
        }

        /// <summary>
        /// The reverse of ConvertColorToHtmlColor; ColorTranslator.FromHtml accepts "#RRGGBB",
        /// "#RGB" or a color name and throws on text it cannot parse.
        /// </summary>
        public static Color ConvertColorFromHtmlColor(string htmlColor)
        {
            return ColorTranslator.FromHtml(htmlColor);
        }

        /// <summary>
        /// Only a color named "Transparent" changes: it keeps its red, green and blue values and
        /// gets alpha 255, making it fully opaque. Any other color, including partly transparent
        /// ones made with FromArgb, is returned as given. The catch returns the same opaque result.
        /// </summary>
        public static Color GetTransparentColorWhenNotSupported(Color colorValue)
        {
            try
            {
                if (colorValue.Name == TRANSPARENT)
                {
                    return Color.FromArgb(255, colorValue.R, colorValue.G, colorValue.B);
                }
                return colorValue;
            }
            catch (Exception)
            {
                return Color.FromArgb(255, colorValue.R, colorValue.G, colorValue.B);
            }
        }

        /// <summary>
        /// TypeDescriptor returns the registered ImageConverter, whose byte array conversion gives
        /// the encoded image bytes, which are then Base64 encoded. DeserializeImageFromBase64
        /// reverses it.
        /// </summary>
        public static string SerializeImageToBase64(Image image)
        {
            var converter = TypeDescriptor.GetConverter(typeof(System.Drawing.Image));
            return Convert.ToBase64String(converter.ConvertTo(image, typeof(byte[])) as byte[]);
        }

        /// <summary>
        /// Malformed Base64 throws FormatException, and bytes that are not a readable image make
        /// the Bitmap constructor throw ArgumentException. GDI+ needs the source stream to stay
        /// open for the bitmap's whole life, so the MemoryStream is left open here.
        /// </summary>
        public static Image DeserializeImageFromBase64(string value)
        {
            return new Bitmap(new MemoryStream(Convert.FromBase64String(value)));
        }

        /// <summary>
        /// Same as DeserializeImageFromBase64 but from raw bytes, such as those from
        /// SerializeImageToBytes; the stream stays open for the same reason.
        /// </summary>
        public static Image DeserializeImageFromBytes(byte[] bytes)
        {
            return new Bitmap(new MemoryStream(bytes));
        }

        /// <summary>
        /// The byte array form of SerializeImageToBase64, without the Base64 step.
        /// </summary>
        public static byte[] SerializeImageToBytes(Image image)
        {
            var converter = TypeDescriptor.GetConverter(typeof(Image));
            return converter.ConvertTo(image, typeof(byte[])) as byte[];
        }
    }
}
