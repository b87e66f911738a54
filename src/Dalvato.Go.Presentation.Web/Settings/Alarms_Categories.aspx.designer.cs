namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Categories
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content topForm;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;

        protected global::System.Web.UI.WebControls.Content cssContent;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl categoryListTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridCategories;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer categoryContainer;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericLiteral colLevel;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl detailsTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridDetails;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer2;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText lblName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericTextBox cName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox cEnabled;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox cEscalate;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericDirectOutput decFilter;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl actionsAndTimeframesTitle;

        protected global::System.Web.UI.WebControls.Label colActions;

        protected global::System.Web.UI.WebControls.Label colTimeFrames;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridActions;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container11;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText text11;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container13;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox decActions;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText text12;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridTimeFrames;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container14;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText text13;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container15;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox decTimeframes;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText text14;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl filtersTitle;

        protected global::System.Web.UI.WebControls.Label lblColSelectAllDevices;

        protected global::System.Web.UI.WebControls.Literal literalDeviceSearch;

        protected global::System.Web.UI.WebControls.Label lblColSelectAllAlarms;

        protected global::System.Web.UI.WebControls.Literal literalAlarmSearch;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::System.Web.UI.WebControls.Literal ltrAlarmTable;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnGetDevices;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnCloseDevices;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnSelectAllDeviceFromList;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnUnselectAllDeviceFromList;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDeviceSelectAll;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden allDevicesXml;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnGetAlarms;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnCloseAlarms;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnSelectAllAlarmFromList;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnUnselectAllAlarmFromList;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAlarmSelectAll;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden allAlarmsXml;

        protected global::System.Web.UI.WebControls.Content Content4;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
