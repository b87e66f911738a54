<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Generic_Other" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="generalmessageserviceneedrestart" TagName="GeneralMessageServiceNeedRestart" Src="~/UC/GeneralMessageServiceNeedRestart.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="settingsboolean" TagName="SettingsBoolean" Src="~/UC/SettingsBoolean.ascx" %>
<%@ Register TagPrefix="settingsneedrestartlegend" TagName="SettingsNeedRestartLegend" Src="~/UC/SettingsNeedRestartLegend.ascx" %>
<%@ Register TagPrefix="settingstimespan" TagName="SettingsTimeSpan" Src="~/UC/SettingsTimeSpan.ascx" %>
<%@ Register TagPrefix="subtabmenugenericsettings" TagName="SubtabMenuGenericSettings" Src="~/UC/SubtabMenuGenericSettings.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenugenericsettings:SubtabMenuGenericSettings ID="SubtabMenuGenericSettings1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <generalmessageserviceneedrestart:GeneralMessageServiceNeedRestart ID="GeneralMessageSystemNeedRestart" ExtraCssClass="actionfeedback" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <settingsneedrestartlegend:SettingsNeedRestartLegend ID="SettingsNeedRestartLegend1" runat="server" />
  <h6><asp:Literal ID="literalSendingLifeTestNotificationsGroupTitle" runat="server" /></h6>
  <settingsboolean:SettingsBoolean ID="settingsNamingSnapshotExportParameters" runat="server" />
  <settingsboolean:SettingsBoolean ID="settingsShowAlarmResourcesInHistoricalData" runat="server" />
  <settingsboolean:SettingsBoolean ID="settingsShowAlarmResourcesInRealTimeData" runat="server" />
  <settingstimespan:SettingsTimeSpan ID="settingsSchedulerDataExportStartTime" MaxLength="11" runat="server" />
  <settingstimespan:SettingsTimeSpan ID="settingsRestartAfterTime" MaxLength="11" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
