<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Generic_Alarms" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="generalmessageserviceneedrestart" TagName="GeneralMessageServiceNeedRestart" Src="~/UC/GeneralMessageServiceNeedRestart.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="popupgenericframe" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="settingsautotext" TagName="SettingsAutoText" Src="~/UC/SettingsAutoText.ascx" %>
<%@ Register TagPrefix="settingsboolean" TagName="SettingsBoolean" Src="~/UC/SettingsBoolean.ascx" %>
<%@ Register TagPrefix="settingsdropdownlist" TagName="SettingsDropDownList" Src="~/UC/SettingsDropDownList.ascx" %>
<%@ Register TagPrefix="settingsneedrestartlegend" TagName="SettingsNeedRestartLegend" Src="~/UC/SettingsNeedRestartLegend.ascx" %>
<%@ Register TagPrefix="settingsnumber" TagName="SettingsNumber" Src="~/UC/SettingsNumber.ascx" %>
<%@ Register TagPrefix="settingstext" TagName="SettingsText" Src="~/UC/SettingsText.ascx" %>
<%@ Register TagPrefix="settingstimespan" TagName="SettingsTimeSpan" Src="~/UC/SettingsTimeSpan.ascx" %>
<%@ Register TagPrefix="subtabmenugenericsettings" TagName="SubtabMenuGenericSettings" Src="~/UC/SubtabMenuGenericSettings.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<asp:Content ID="ContentCSS" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenugenericsettings:SubtabMenuGenericSettings ID="SubtabMenuGenericSettings1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
  <popupgenericframe:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="javascriptConstants" runat="server" />
  <generalmessageserviceneedrestart:GeneralMessageServiceNeedRestart ID="GeneralMessageSystemNeedRestart" ExtraCssClass="actionfeedback" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <settingsneedrestartlegend:SettingsNeedRestartLegend ID="SettingsNeedRestartLegend1" runat="server" />
  <asp:Literal ID="litGeneralGroupTitle" runat="server" />
  <settingstimespan:SettingsTimeSpan ID="settingsTimeSpanSendingAlarmRetryTimeout" MaxLength="11" runat="server" />
  <settingstimespan:SettingsTimeSpan ID="settingsTimeSpanSendingAlarmRetryDuration" MaxLength="11" runat="server" />
  <settingstext:SettingsText ID="settingsEmergencyAlarmRecipient" runat="server" />
  <asp:Literal ID="LiteralMailValidator" runat="server" />
  <asp:Literal ID="litSmsAlphabetGroupTitle" runat="server" />
  <settingsdropdownlist:SettingsDropDownList ID="settingsSmsAlphabet" runat="server" />
  <settingsnumber:SettingsNumber ID="settingsMinimumModemThreshold" MaxLength="3" runat="server" />
  <asp:Literal ID="testTitleSms" runat="server" />
  <asp:Literal ID="lblMsgSms" runat="server" />
  <asp:TextBox ID="txtMsgSms" runat="server" />
  <asp:Literal ID="lblNumSms" runat="server" />
  <asp:TextBox ID="txtNumSms" runat="server" />
  <asp:Literal ID="testResultSms" runat="server" />
  <asp:Literal ID="litEmailDetailsGroupTitle" runat="server" />
  <settingstext:SettingsText ID="settingsEmailServerAddress" MaxLength="128" runat="server" />
  <settingsnumber:SettingsNumber ID="settingsEmailServerPort" MaxLength="5" runat="server" />
  <settingstext:SettingsText ID="settingsEmailSender" MaxLength="128" runat="server" />
  <settingsboolean:SettingsBoolean ID="settingsAccountAuthRequired" runat="server" />
  <settingsautotext:SettingsAutoText ID="settingsEmailAccountName" MaxLength="128" runat="server" />
  <settingstext:SettingsText ID="settingsEmailAccountPassword" MaxLength="128" IsPasswordTypeText="true" runat="server" />
  <settingsboolean:SettingsBoolean ID="settingsAcceptInvalidCertificateWhenSslWithSystemMail" runat="server" />
  <settingsnumber:SettingsNumber ID="settingsEmailServerTimeout" MaxLength="5" runat="server" />
  <settingsboolean:SettingsBoolean ID="settingsEnableSslWithSystemMail" runat="server" />
  <asp:Literal ID="testTitleEmail" runat="server" />
  <asp:Literal ID="lblMsgEmail" runat="server" />
  <asp:TextBox ID="txtMsgEmail" runat="server" />
  <asp:Literal ID="lblAddEmail" runat="server" />
  <asp:TextBox ID="txtAddEmail" runat="server" />
  <asp:Literal ID="testResultEmail" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
