<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.AccountsUsers" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericcheckbox" TagName="GenericCheckBox" Src="~/UC/GenericCheckBox.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="genericcontainer" TagName="GenericContainer" Src="~/UC/GenericContainer.ascx" %>
<%@ Register TagPrefix="genericgrid" TagName="GenericGrid" Src="~/UC/GenericGrid.ascx" %>
<%@ Register TagPrefix="genericselect" TagName="GenericSelect" Src="~/UC/GenericSelect.ascx" %>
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
  <h5 ID="UsersListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridUsers" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="UsersListGroupedByGroups" RowDisabledCssClass="disabled" ShowHeader="true" runat="server">
      <generictext:GenericText ID="lcolGroupName" FieldName="Name" CellCssClass="evidence spanned" runat="server" />
      <generictext:GenericText ID="lcolUsers" FieldName="Users" runat="server">
        <genericcontainer:GenericContainer ID="userContainer" RowDisabledCssClass="disabled" ShowHeader="true" runat="server">
          <generictext:GenericText ID="lcolUserName" FieldName="Name" DisablingFieldName="IsActive" Selectable="true" runat="server" />
          <generictext:GenericText ID="lcolUserDescription" FieldName="Description" runat="server" />
        </genericcontainer:GenericContainer>
      </generictext:GenericText>
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="UserDetailTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridUserDetail" MainTableCssClass="wdeRecordDetailSection" IsNested="false" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer1" RowCssClass="isenabled" ShowHeader="false" runat="server">
      <genericcheckbox:GenericCheckBox ID="decEnabled" FieldName="IsActive" Span="2" HasHtmlLabel="true" LabelOnTheLeft="false" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer3" RowCssClass="combomenu" runat="server">
      <generictext:GenericText ID="detGroup" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="decGroup" PropertyKey="Id" PropertyToDisplay="Name" AddFirstRow="true" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="cntName" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="detUserName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decName" FieldName="UserName" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer2" RowCssClass="inputpass" runat="server">
      <generictext:GenericText ID="detPassword" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPassword" IsPassword="true" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainer5" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="detDescription" IsHeader="true" runat="server" />
      <generictextarea:GenericTextArea ID="decDescription" FieldName="UserDescription" RowCount="3" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="cntLink" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="detLink" IsHeader="true" runat="server" />
      <generictextarea:GenericTextArea ID="decLink" FieldName="UserLink" RowCount="6" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="cntPasswordExpirationDate" RowCssClass="inputtext password-expiration-container" runat="server">
      <generictext:GenericText ID="detPasswordExpirationDate" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="decPasswordExpirationDate" ReadFromPost="false" runat="server" />
      <genericselect:GenericSelect ID="decPasswordExpirationDatesForAdd" PropertyKey="Id" PropertyToDisplay="Name" CellCssClass="tdPasswordExpirationDatesForAdd" AddFirstRow="false" runat="server" />
      <genericselect:GenericSelect ID="decPasswordExpirationDatesForEdit" PropertyKey="Id" PropertyToDisplay="Name" CellCssClass="tdPasswordExpirationDatesForEdit" AddFirstRow="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuaccounts:SubtabMenuAccounts ID="SubtabMenuAccounts1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
