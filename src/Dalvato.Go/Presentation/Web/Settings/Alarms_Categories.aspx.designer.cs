using Dalvato.Go.Presentation.Web.UC;
using System.Web.UI.HtmlControls;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Categories
    {
        protected ToolBar ToolBar1;

        protected PopupStartStop popupStartStop;

        protected LiteralPageJsonStartupData LiteralJsStartupData;

        protected GeneralMessage GeneralMessage1;

        protected HtmlGenericControl categoryListTitle;

        protected GenericGrid gGridCategories;

        protected GenericContainer categoryContainer;

        protected GenericText colName;

        protected GenericLiteral colLevel;

        protected GenericClientServerConnector GenericClientServerConnector1;

        protected HtmlGenericControl detailsTitle;

        protected GenericGrid gGridDetails;

        protected GenericContainer GenericContainer2;

        protected GenericText lblName;

        protected GenericTextBox cName;

        protected GenericCheckBox cEnabled;

        protected GenericCheckBox cEscalate;

        protected GenericDirectOutput decFilter;

        protected HtmlGenericControl actionsAndTimeframesTitle;

        protected System.Web.UI.WebControls.Label colActions;

        protected System.Web.UI.WebControls.Label colTimeFrames;

        protected GenericGrid gGridActions;

        protected GenericContainer Container11;

        protected GenericText text11;

        protected GenericContainer Container13;

        protected GenericCheckBox decActions;

        protected GenericText text12;

        protected GenericGrid gGridTimeFrames;

        protected GenericContainer Container14;

        protected GenericText text13;

        protected GenericContainer Container15;

        protected GenericCheckBox decTimeframes;

        protected GenericText text14;

        protected HtmlGenericControl filtersTitle;

        protected System.Web.UI.WebControls.Label lblColSelectAllDevices;

        protected System.Web.UI.WebControls.Literal literalDeviceSearch;

        protected System.Web.UI.WebControls.Label lblColSelectAllAlarms;

        protected System.Web.UI.WebControls.Literal literalAlarmSearch;

        protected NetworkGridControl NetworksGrid1;

        protected System.Web.UI.WebControls.Literal ltrAlarmTable;

        protected HtmlAnchor btnGetDevices;

        protected HtmlAnchor btnCloseDevices;

        protected HtmlAnchor btnSelectAllDeviceFromList;

        protected HtmlAnchor btnUnselectAllDeviceFromList;

        protected HtmlInputButton btnDeviceSelectAll;

        protected HtmlInputHidden allDevicesXml;

        protected HtmlAnchor btnGetAlarms;

        protected HtmlAnchor btnCloseAlarms;

        protected HtmlAnchor btnSelectAllAlarmFromList;

        protected HtmlAnchor btnUnselectAllAlarmFromList;

        protected HtmlInputButton btnAlarmSelectAll;

        protected HtmlInputHidden allAlarmsXml;

        protected SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;

        protected PageTitle PageTitle1;
    }
}
