<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.AccountsGroups" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericcheckbox" TagName="GenericCheckBox" Src="~/UC/GenericCheckBox.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="genericcontainer" TagName="GenericContainer" Src="~/UC/GenericContainer.ascx" %>
<%@ Register TagPrefix="genericgrid" TagName="GenericGrid" Src="~/UC/GenericGrid.ascx" %>
<%@ Register TagPrefix="generictext" TagName="GenericText" Src="~/UC/GenericText.ascx" %>
<%@ Register TagPrefix="generictextarea" TagName="GenericTextArea" Src="~/UC/GenericTextArea.ascx" %>
<%@ Register TagPrefix="generictextbox" TagName="GenericTextBox" Src="~/UC/GenericTextBox.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuaccounts" TagName="SubtabMenuAccounts" Src="~/UC/SubtabMenuAccounts.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="GroupsListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridGroups" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="groupContainer" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <generictext:GenericText ID="colGroupName" FieldName="Name" DisablingFieldName="IsActive" Selectable="true" runat="server" />
      <generictext:GenericText ID="colGroupDescription" FieldName="Description" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="GroupDetailsTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridGroupDetails" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer1" RowCssClass="isenabled" ShowHeader="false" runat="server">
      <genericcheckbox:GenericCheckBox ID="decEnabled" FieldName="IsActive" Selected="true" HasHtmlLabel="true" Span="2" LabelOnTheLeft="false" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer2" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decName" FieldName="Name" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer4" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblDescription" IsHeader="true" runat="server" />
      <generictextarea:GenericTextArea ID="decDescription" FieldName="Description" RowCount="3" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h5 ID="GroupPermissionsTitle" runat="server" />
  <label ID="colPermissions" runat="server" />
  <genericgrid:GenericGrid ID="gGridGroupPermissions" MainTableCssClass="optsgroup" IsNested="true" IsList="false" runat="server">
    <genericcontainer:GenericContainer ID="Container10" TableCssClass="optsgroup" runat="server">
      <generictext:GenericText ID="categoryDescription" FieldName="Description" HasHtmlLabel="true" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="Container11" TableCssClass="optsgroup" runat="server">
      <generictext:GenericText ID="text10" runat="server" />
      <generictext:GenericText ID="text11" HasHtmlLabel="true" FieldName="Permissions" Label="dati" runat="server">
        <genericcontainer:GenericContainer ID="Container12" runat="server">
          <genericcheckbox:GenericCheckBox ID="decPermissions" FieldName="Id" runat="server" />
          <generictext:GenericText ID="text12" FieldName="Description" HasHtmlLabel="true" runat="server" />
        </genericcontainer:GenericContainer>
      </generictext:GenericText>
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuaccounts:SubtabMenuAccounts ID="SubtabMenuAccounts1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
