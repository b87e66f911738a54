/*
 * Application-relative web folders for stylesheets and images. Every value begins and ends with
 * '/', so a file name is appended directly; for example, IMAGES_PATH_MENU_TABS + "a.png" gives
 * "/media/img/Menu/Tabs/a.png". Each value is a full literal rather than being built from its
 * parent, so moving a parent folder means editing every child constant as well.
 */
namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Web User Interface relevant constants
    /// </summary>
    public static class WebConstants
    {
        // ************************************************
        // en: only path that will be used
        // it: solo i path da usare
        // ************************************************
        public const string CSS_PATH = "/media/css/";
        /// <summary>
        /// Root of all the image folders below except IMAGES_PATH_LAYOUT_VIEWER.
        /// </summary>
        public const string IMAGES_PATH = "/media/img/";
        public const string IMAGES_PATH_CONNECTIVITY = "/media/img/Connectivity/";
        /// <summary>
        /// Common and its sub-folders Ajax, Debug, Grid, Messages and Bullets each repeat this
        /// prefix in full.
        /// </summary>
        public const string IMAGES_PATH_COMMON = "/media/img/Common/";
        public const string IMAGES_PATH_COMMON_AJAX = "/media/img/Common/Ajax/";
        public const string IMAGES_PATH_COMMON_DEBUG = "/media/img/Common/Debug/";
        public const string IMAGES_PATH_COMMON_GRID = "/media/img/Common/Grid/";
        public const string IMAGES_PATH_COMMON_MESSAGES = "/media/img/Common/Messages/";
        public const string IMAGES_PATH_COMMON_BULLETS = "/media/img/Common/Bullets/";
        public const string IMAGES_PATH_ENTITIES = "/media/img/Entities/";
        public const string IMAGES_PATH_ENTITIES_HEADERS = "/media/img/Entities/Headers/";
        public const string IMAGES_PATH_ENTITIES_ITEMS = "/media/img/Entities/Items/";
        public const string IMAGES_PATH_ENTITIES_LISTS = "/media/img/Entities/Lists/";
        public const string IMAGES_PATH_ENTITIES_UTILITIES = "/media/img/Entities/Utilities/";
        public const string IMAGES_PATH_MENU = "/media/img/Menu/";
        public const string IMAGES_PATH_MENU_DECORATION = "/media/img/Menu/Decoration/";
        public const string IMAGES_PATH_MENU_LEVELS = "/media/img/Menu/Levels/";
        public const string IMAGES_PATH_MENU_TABS = "/media/img/Menu/Tabs/";
        /// <summary>
        /// Network folders for each element (alarms, interfaces, devices and resources), all under
        /// /media/img/Networks/.
        /// </summary>
        public const string IMAGES_PATH_NETWORKS = "/media/img/Networks/";
        public const string IMAGES_PATH_NETWORKS_ALARMS = "/media/img/Networks/Alarms/";
        public const string IMAGES_PATH_NETWORKS_INTERFACES = "/media/img/Networks/Interfaces/";
        public const string IMAGES_PATH_NETWORKS_DEVICES = "/media/img/Networks/Devices/";
        public const string IMAGES_PATH_NETWORKS_RESOURCES = "/media/img/Networks/Resources/";
        public const string IMAGES_PATH_OTHERS = "/media/img/Others/";
        public const string IMAGES_PATH_OTHERS_COMMANDS = "/media/img/Others/Commands/";
        public const string IMAGES_PATH_OTHERS_FILTERS = "/media/img/Others/Filters/";
        public const string IMAGES_PATH_OTHERS_START_STOP = "/media/img/Others/StartStop/";
        public const string IMAGES_PATH_OTHERS_UPGRADE = "/media/img/Others/Upgrade/";
        public const string IMAGES_PATH_OTHERS_SETTINGS = "/media/img/Others/Settings/";
        /// <summary>
        /// The folder segment here is spelled ActionSheduler. Links resolve against the string, so
        /// it must match the folder on disk, whatever the constant's name says.
        /// </summary>
        public const string IMAGES_PATH_OTHERS_SCHEDULEDACTION = "/media/img/Others/ActionSheduler/";
        public const string IMAGES_PATH_STATUSBAR = "/media/img/Statusbar/";
        public const string IMAGES_PATH_TOOLBAR = "/media/img/Toolbar/";
        /// <summary>
        /// Lies outside /media/img/, under /bin/Layouts/, so it does not share the IMAGES_PATH
        /// root.
        /// </summary>
        public const string IMAGES_PATH_LAYOUT_VIEWER = "/bin/Layouts/";
    }
}
