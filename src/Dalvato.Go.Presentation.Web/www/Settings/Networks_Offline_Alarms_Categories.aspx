<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_Alarms_Categories" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericcheckbox" TagName="GenericCheckBox" Src="~/UC/GenericCheckBox.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="genericcontainer" TagName="GenericContainer" Src="~/UC/GenericContainer.ascx" %>
<%@ Register TagPrefix="genericdirectoutput" TagName="GenericDirectOutput" Src="~/UC/GenericDirectOutput.ascx" %>
<%@ Register TagPrefix="genericgrid" TagName="GenericGrid" Src="~/UC/GenericGrid.ascx" %>
<%@ Register TagPrefix="genericliteral" TagName="GenericLiteral" Src="~/UC/GenericLiteral.ascx" %>
<%@ Register TagPrefix="generictext" TagName="GenericText" Src="~/UC/GenericText.ascx" %>
<%@ Register TagPrefix="generictextbox" TagName="GenericTextBox" Src="~/UC/GenericTextBox.ascx" %>
<%@ Register TagPrefix="literalpagejsonstartupdata" TagName="LiteralPageJsonStartupData" Src="~/UC/LiteralPageJsonStartupData.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="subtabmenusettingsalarms" TagName="SubtabMenuSettingsAlarms" Src="~/UC/SubtabMenuSettingsAlarms.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" FilterPreviewVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="categoryListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridCategories" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="categoryContainer" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <generictext:GenericText ID="colName" FieldName="Name" DisablingFieldName="Enabled" Selectable="true" runat="server" />
      <genericliteral:GenericLiteral ID="colLevel" FieldName="Icon" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="detailsTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridDetails" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer2" RowCssClass="detail-container" runat="server">
      <generictext:GenericText ID="lblName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cName" FieldName="Name" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cEnabled" FieldName="Enabled" Selected="true" HasHtmlLabel="false" Span="1" LabelOnTheLeft="false" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cEscalate" FieldName="Escalate" HasHtmlLabel="false" Span="1" LabelOnTheLeft="false" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="decFilter" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h5 ID="actionsAndTimeframesTitle" runat="server" />
  <asp:Label ID="colActions" runat="server" />
  <asp:Label ID="colTimeFrames" runat="server" />
  <genericgrid:GenericGrid ID="gGridActions" MainTableCssClass="optsgroup" IsNested="true" IsList="false" runat="server">
    <genericcontainer:GenericContainer ID="Container11" TableCssClass="optsgroup" runat="server">
      <generictext:GenericText ID="text11" HasHtmlLabel="true" Label="dati" runat="server">
        <genericcontainer:GenericContainer ID="Container13" runat="server">
          <genericcheckbox:GenericCheckBox ID="decActions" FieldName="Id" runat="server" />
          <generictext:GenericText ID="text12" FieldName="Name" HasHtmlLabel="true" runat="server" />
        </genericcontainer:GenericContainer>
      </generictext:GenericText>
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gGridTimeFrames" MainTableCssClass="optsgroup" IsNested="true" IsList="false" runat="server">
    <genericcontainer:GenericContainer ID="Container14" TableCssClass="optsgroup" runat="server">
      <generictext:GenericText ID="text13" HasHtmlLabel="true" Label="dati" runat="server">
        <genericcontainer:GenericContainer ID="Container15" runat="server">
          <genericcheckbox:GenericCheckBox ID="decTimeframes" FieldName="Id" runat="server" />
          <generictext:GenericText ID="text14" FieldName="Name" HasHtmlLabel="true" runat="server" />
        </genericcontainer:GenericContainer>
      </generictext:GenericText>
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h5 ID="filtersTitle" runat="server" />
  <asp:Label ID="lblColSelectAllDevices" runat="server" />
  <asp:Literal ID="literalDeviceSearch" runat="server" />
  <asp:Label ID="lblColSelectAllAlarms" runat="server" />
  <asp:Literal ID="literalAlarmSearch" runat="server" />
  <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" Level2CheckedOnOnLine="true" Level3CheckedOnOnLine="true" runat="server" />
  <asp:Literal ID="ltrAlarmTable" runat="server" />
  <a ID="btnGetDevices" runat="server" />
  <a ID="btnCloseDevices" runat="server" />
  <a ID="btnSelectAllDeviceFromList" runat="server" />
  <a ID="btnUnselectAllDeviceFromList" runat="server" />
  <input ID="btnDeviceSelectAll" Value="" type="button" runat="server" />
  <input ID="allDevicesXml" type="hidden" runat="server" />
  <a ID="btnGetAlarms" runat="server" />
  <a ID="btnCloseAlarms" runat="server" />
  <a ID="btnSelectAllAlarmFromList" runat="server" />
  <a ID="btnUnselectAllAlarmFromList" runat="server" />
  <input ID="btnAlarmSelectAll" Value="" type="button" runat="server" />
  <input ID="allAlarmsXml" type="hidden" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenusettingsalarms:SubtabMenuSettingsAlarms ID="SubtabMenuSettingsAlarms1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
