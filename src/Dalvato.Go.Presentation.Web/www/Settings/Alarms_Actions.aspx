<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Alarms_Actions" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericcheckbox" TagName="GenericCheckBox" Src="~/UC/GenericCheckBox.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="genericcontainer" TagName="GenericContainer" Src="~/UC/GenericContainer.ascx" %>
<%@ Register TagPrefix="genericdirectoutput" TagName="GenericDirectOutput" Src="~/UC/GenericDirectOutput.ascx" %>
<%@ Register TagPrefix="genericgrid" TagName="GenericGrid" Src="~/UC/GenericGrid.ascx" %>
<%@ Register TagPrefix="genericliteral" TagName="GenericLiteral" Src="~/UC/GenericLiteral.ascx" %>
<%@ Register TagPrefix="genericselect" TagName="GenericSelect" Src="~/UC/GenericSelect.ascx" %>
<%@ Register TagPrefix="generictext" TagName="GenericText" Src="~/UC/GenericText.ascx" %>
<%@ Register TagPrefix="generictextbox" TagName="GenericTextBox" Src="~/UC/GenericTextBox.ascx" %>
<%@ Register TagPrefix="literalpagejsonstartupdata" TagName="LiteralPageJsonStartupData" Src="~/UC/LiteralPageJsonStartupData.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="pgf" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="subtabmenusettingsalarms" TagName="SubtabMenuSettingsAlarms" Src="~/UC/SubtabMenuSettingsAlarms.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
  <pgf:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="ContentCSS" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <asp:Literal ID="javascriptConstants" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="GroupsListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridActions" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="groupContainer" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <genericliteral:GenericLiteral ID="colIcon" FieldName="Icon" runat="server" />
      <generictext:GenericText ID="colName" FieldName="Name" DisablingFieldName="IsEnabled" Selectable="true" runat="server" />
      <genericliteral:GenericLiteral ID="colDescription" FieldName="Description" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="GroupDetailsTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridGroupDetails" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="gcEnabled" RowCssClass="isenabled" ShowHeader="false" runat="server">
      <genericcheckbox:GenericCheckBox ID="decEnabled" Span="2" HasHtmlLabel="true" LabelOnTheLeft="false" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcType" RowCssClass="combomenu" runat="server">
      <generictext:GenericText ID="lblType" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="decTypeID" PropertyKey="Id" PropertyToDisplay="Name" AddFirstRow="true" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcName" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decName" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcTwinA1" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblAddress1" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decAddress1" runat="server" />
      <generictext:GenericText ID="lblPort1" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPort1" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcTwinA2" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblAddress2" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decAddress2" runat="server" />
      <generictext:GenericText ID="lblPort2" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPort2" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcTwinA3" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblAddress3" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decAddress3" runat="server" />
      <generictext:GenericText ID="lblPort3" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPort3" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcTwinSms" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblTwinSms" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decTwinSms" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcPhone" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblPhone" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPhone" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="genericDirectOutputPhoneValidator" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcEmail" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblEmail" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decEmail" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="genericDirectOutputEmailValidator" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcDevice" RowCssClass="combomenu" runat="server">
      <generictext:GenericText ID="lblDevice" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="decDeviceID" PropertyKey="Id" PropertyToDisplay="Name" AddFirstRow="true" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcRelay1" RowCssClass="isenabled" runat="server">
      <genericcheckbox:GenericCheckBox ID="decRelay1" HasHtmlLabel="true" LabelOnTheLeft="false" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="decRelay1Info" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcRelay2" RowCssClass="isenabled" runat="server">
      <genericcheckbox:GenericCheckBox ID="decRelay2" HasHtmlLabel="true" LabelOnTheLeft="false" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="decRelay2Info" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gCommands1" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="gcCommandHeader1" runat="server">
      <genericdirectoutput:GenericDirectOutput ID="command1Header" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcCommand1" RowCssClass="combomenu" runat="server">
      <generictext:GenericText ID="lblCommand1" IsHeader="true" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="decCommands1" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gArgs1" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server" />
  <genericgrid:GenericGrid ID="gCommands2" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="gcCommandHeader2" runat="server">
      <genericdirectoutput:GenericDirectOutput ID="command2Header" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcCommand2" RowCssClass="combomenu" runat="server">
      <generictext:GenericText ID="lblCommand2" IsHeader="true" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="decCommands2" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gArgs2" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server" />
  <genericgrid:GenericGrid ID="gCommandMessage" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="gcCommandMessage" runat="server">
      <genericdirectoutput:GenericDirectOutput ID="decCommandMessage" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gTest" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="gcTest" runat="server">
      <genericdirectoutput:GenericDirectOutput ID="decSendTest" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenusettingsalarms:SubtabMenuSettingsAlarms ID="SubtabMenuSettingsAlarms1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
