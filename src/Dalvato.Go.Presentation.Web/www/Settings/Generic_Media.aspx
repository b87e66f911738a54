<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Generic_Media" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="generalmessageserviceneedrestart" TagName="GeneralMessageServiceNeedRestart" Src="~/UC/GeneralMessageServiceNeedRestart.ascx" %>
<%@ Register TagPrefix="mediastatus" TagName="MediaStatus" Src="~/UC/MediaStatus.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="settingsboolean" TagName="SettingsBoolean" Src="~/UC/SettingsBoolean.ascx" %>
<%@ Register TagPrefix="settingsdropdownlist" TagName="SettingsDropDownList" Src="~/UC/SettingsDropDownList.ascx" %>
<%@ Register TagPrefix="settingsneedrestartlegend" TagName="SettingsNeedRestartLegend" Src="~/UC/SettingsNeedRestartLegend.ascx" %>
<%@ Register TagPrefix="settingstext" TagName="SettingsText" Src="~/UC/SettingsText.ascx" %>
<%@ Register TagPrefix="subtabmenugenericsettings" TagName="SubtabMenuGenericSettings" Src="~/UC/SubtabMenuGenericSettings.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenugenericsettings:SubtabMenuGenericSettings ID="SubtabMenuGenericSettings1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="javascriptConstants" runat="server" />
  <generalmessageserviceneedrestart:GeneralMessageServiceNeedRestart ID="GeneralMessageSystemNeedRestart" ExtraCssClass="actionfeedback" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <settingsneedrestartlegend:SettingsNeedRestartLegend ID="SettingsNeedRestartLegend1" runat="server" />
  <asp:Literal ID="literalDetectedMedia" runat="server" />
  <asp:Literal ID="mediaHeaderLiteral" runat="server" />
  <mediastatus:MediaStatus ID="msEthernet" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msPhonePSTN" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msPSTNDialUp" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msPhoneGSM" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msGSMDialUp" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msGPRSDialUp" AutoPostBack="False" runat="server" />
  <mediastatus:MediaStatus ID="msSMS" AutoPostBack="False" runat="server" />
  <asp:Button ID="buttonRescan" OnClick="buttonRescan_Click" runat="server" />
  <asp:Literal ID="literalEmailMediaPriority" runat="server" />
  <settingsdropdownlist:SettingsDropDownList ID="ddlEmailPrimaryMedium" AutoPostBack="False" runat="server" />
  <settingsdropdownlist:SettingsDropDownList ID="ddlEmailSecondaryMedium" AutoPostBack="False" runat="server" />
  <asp:Literal ID="literalPhoneMediaPriority" runat="server" />
  <settingsdropdownlist:SettingsDropDownList ID="ddlPhonePrimaryMedium" AutoPostBack="False" runat="server" />
  <settingsdropdownlist:SettingsDropDownList ID="ddlPhoneSecondaryMedium" AutoPostBack="False" runat="server" />
  <asp:Literal ID="literalPSTNDialUpDetails" runat="server" />
  <settingsboolean:SettingsBoolean ID="PSTNDialUpEnabled" runat="server" />
  <settingstext:SettingsText ID="PSTNDialUpNumber" MaxLength="128" runat="server" />
  <settingstext:SettingsText ID="PSTNDialUpUser" MaxLength="128" runat="server" />
  <settingstext:SettingsText ID="PSTNDialUpPassword" MaxLength="128" IsPasswordTypeText="true" runat="server" />
  <asp:Literal ID="literalPSTNDialUpTest" runat="server" />
  <asp:Literal ID="literalPSTNDialUpTestResult" runat="server" />
  <asp:Literal ID="literalGSMDialUpDetails" runat="server" />
  <settingsboolean:SettingsBoolean ID="GSMDialUpEnabled" runat="server" />
  <settingstext:SettingsText ID="GSMDialUpNumber" MaxLength="128" runat="server" />
  <settingstext:SettingsText ID="GSMDialUpUser" MaxLength="128" runat="server" />
  <settingstext:SettingsText ID="GSMDialUpPassword" MaxLength="128" IsPasswordTypeText="true" runat="server" />
  <asp:Literal ID="literalGSMDialUpTest" runat="server" />
  <asp:Literal ID="literalGSMDialUpTestResult" runat="server" />
  <asp:Literal ID="literalGPRSDialUpDetails" runat="server" />
  <settingsboolean:SettingsBoolean ID="GPRSDialUpEnabled" runat="server" />
  <settingstext:SettingsText ID="GPRSDialUpAPN" MaxLength="128" runat="server" />
  <asp:Literal ID="literalGPRSDialUpTest" runat="server" />
  <asp:Literal ID="literalGPRSDialUpTestResult" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
