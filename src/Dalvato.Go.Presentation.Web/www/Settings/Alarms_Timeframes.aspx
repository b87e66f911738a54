<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Alarms_Timeframes" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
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
<%@ Register TagPrefix="subtabmenusettingsalarms" TagName="SubtabMenuSettingsAlarms" Src="~/UC/SubtabMenuSettingsAlarms.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="cssContent" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="GroupsListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridTimeframes" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="groupContainer" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <generictext:GenericText ID="colGroupName" FieldName="Name" DisablingFieldName="IsActive" Selectable="true" runat="server" />
      <genericliteral:GenericLiteral ID="colGroupDescription" FieldName="Description" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="GroupDetailsTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridTimeframesDetails" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer2" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cName" Span="2" FieldName="Name" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer3" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblType" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cType" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
      <genericselect:GenericSelect ID="cContinuous" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gGridExtra" runat="server">
    <genericcontainer:GenericContainer ID="gcDirect" RowCssClass="inputarea" runat="server">
      <genericdirectoutput:GenericDirectOutput ID="ltdo" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenusettingsalarms:SubtabMenuSettingsAlarms ID="SubtabMenuSettingsAlarms1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
