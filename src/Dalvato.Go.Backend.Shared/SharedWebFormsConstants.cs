/*
 * Holds four root-relative .aspx page paths, each starting with a slash, unlike the bare segments
 * in ApiRoutes.
 */
namespace Dalvato.Go.Backend.Shared
{
    public static class SharedWebFormsConstants
    {
        public const string AlarmsRealTimeAlarmsViewAspx = "/Alarms/RealTimeAlarms_View.aspx";
        public const string DataOverviewAspx = "/Data/Overview.aspx";
        public const string DataRealTimeTableAspx = "/Data/RealTimeTable.aspx";
        public const string ToolsLayout02Aspx = "/Tools/Layout02.aspx";
    }
}
