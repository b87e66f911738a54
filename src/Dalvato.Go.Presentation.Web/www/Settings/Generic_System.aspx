<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Generic_System" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="generalmessageserviceneedrestart" TagName="GeneralMessageServiceNeedRestart" Src="~/UC/GeneralMessageServiceNeedRestart.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="popupgenericframe" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="settingsneedrestartlegend" TagName="SettingsNeedRestartLegend" Src="~/UC/SettingsNeedRestartLegend.ascx" %>
<%@ Register TagPrefix="settingsnumber" TagName="SettingsNumber" Src="~/UC/SettingsNumber.ascx" %>
<%@ Register TagPrefix="settingstext" TagName="SettingsText" Src="~/UC/SettingsText.ascx" %>
<%@ Register TagPrefix="settingstimespan" TagName="SettingsTimeSpan" Src="~/UC/SettingsTimeSpan.ascx" %>
<%@ Register TagPrefix="subtabmenugenericsettings" TagName="SubtabMenuGenericSettings" Src="~/UC/SubtabMenuGenericSettings.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
  <popupgenericframe:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenugenericsettings:SubtabMenuGenericSettings ID="SubtabMenuGenericSettings1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <generalmessageserviceneedrestart:GeneralMessageServiceNeedRestart ID="GeneralMessageSystemNeedRestart" ExtraCssClass="actionfeedback" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <settingsneedrestartlegend:SettingsNeedRestartLegend ID="SettingsNeedRestartLegend1" runat="server" />
  <asp:Literal ID="literalLanguagesGroupTitle" runat="server" />
  <asp:Literal ID="literalSystemLanguageTitle" runat="server" />
  <asp:DropDownList ID="ddlSystemLanguage" AutoPostBack="false" runat="server" />
  <asp:Literal ID="literalPortsGroupTitle" runat="server" />
  <settingsnumber:SettingsNumber ID="settingsNumberWebServerPort" MaxLength="5" runat="server" />
  <settingsnumber:SettingsNumber ID="settingsNumberPullModeDataTransferPort" MaxLength="5" runat="server" />
  <asp:Panel ID="emailLifeTestPanel" runat="server">
    <asp:Literal ID="literalEmailLifeTestGroupTitle" runat="server" />
    <settingstimespan:SettingsTimeSpan ID="settingsEmailLifeTestStartingHour" MaxLength="10" runat="server" />
    <settingsnumber:SettingsNumber ID="settingsEmailLifeTestInterval" MaxLength="2" width="20px" runat="server" />
    <settingstext:SettingsText ID="settingsEmailLifeTestRecipient" width="200px" runat="server" />
    <asp:Literal ID="LiteralMailValidator" runat="server" />
  </asp:Panel>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
