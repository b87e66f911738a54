<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Scheduler_Actions" MasterPageFile="~/WorkingArea.master" %>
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
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="popupfilteradaptive" TagName="PopupFilterAdaptive" Src="~/UC/PopupFilterAdaptive.ascx" %>
<%@ Register TagPrefix="popupgenericframe" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="subtabmenuscheduler" TagName="SubtabMenuScheduler" Src="~/UC/SubtabMenuScheduler.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" FilterPreviewVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
  <popupfilteradaptive:PopupFilterAdaptive ID="adaptiveFilter" runat="server" />
  <popupgenericframe:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="cssContent" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="treeviewCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <asp:Literal ID="javascriptArrays" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="scheduledActionListTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridScheduledActions" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="categoryContainer" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <generictext:GenericText ID="colName" FieldName="Name" DisablingFieldName="Enabled" Selectable="true" runat="server" />
      <genericliteral:GenericLiteral ID="colType" FieldName="Icon" HasHtmlLabel="false" runat="server" />
      <genericliteral:GenericLiteral ID="colWarning" FieldName="IconWarning" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="actionTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridName" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerName" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cName" FieldName="Name" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cIsEnabled" IsHeader="true" LabelOnTheLeft="true" FieldName="IsEnabled" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gGridActions" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerActionType" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblActionType" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cActionType" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gCommand" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="gcCommand" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblCommand" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="decCommand" PropertyKey="Id" PropertyToDisplay="Name" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gArgs" OutputId="true" runat="server" />
  <genericgrid:GenericGrid ID="gParamMain" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerParamType" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblParamType" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cParamType" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gParamFileName" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerParFileName" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblParFileName" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cParamFileName" FieldName="paramFileName" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gDataExportSettings" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerExportSettings" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblExportPeriod" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cExportPeriod" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
      <generictext:GenericText ID="lblExportUndersampling" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cExportUndersampling" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cExportVariations" IsHeader="true" LabelOnTheLeft="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gDataExportFolder" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerExportFolder" RowCssClass="inputtext" runat="server">
      <genericcheckbox:GenericCheckBox ID="cHasExportFolder" IsHeader="true" LabelOnTheLeft="false" runat="server" />
      <generictextbox:GenericTextBox ID="cExportFolder" FieldName="exportFolder" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cExportCsv" IsHeader="true" LabelOnTheLeft="false" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cExportPdf" IsHeader="true" LabelOnTheLeft="false" runat="server" />
      <genericcheckbox:GenericCheckBox ID="cExportPrint" IsHeader="true" LabelOnTheLeft="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gDataExportEmailRecipients" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerExportEmailRecipients" RowCssClass="inputtext" runat="server">
      <genericcheckbox:GenericCheckBox ID="cHasExportEmailRecipients" IsHeader="true" LabelOnTheLeft="false" runat="server" />
      <generictextbox:GenericTextBox ID="cExportEmailRecipients" FieldName="exportEmailRecipients" runat="server" />
      <genericdirectoutput:GenericDirectOutput ID="genericDirectOutputEmailValidator" HasHtmlLabel="false" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h6 ID="parametersTitle" runat="server" />
  <label ID="param_new_label" class="new_param_input" runat="server" />
  <label ID="param_case_sensitive" class="new_param_info" runat="server" />
  <label ID="param_new_value" class="new_param_input" runat="server" />
  <p ID="param_emptyMessage" runat="server" />
  <h5 ID="scheduleTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridSchedule" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer4" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblScheduleType" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cScheduleType" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainerStartDate" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblStartDate" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cStartDate" FieldName="StartDateString" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainerEndDate" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblEndDate" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cEndDate" FieldName="EndDateString" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcPeriodInt" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblPeriodInt" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cPeriodInt" FieldName="PeriodInt" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="gcPeriodTime" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblPeriodTime" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cPeriodTime" FieldName="PeriodTime" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h6 ID="excecutionTimesTitle" runat="server" />
  <p ID="time_emptyMessage" runat="server" />
  <h6 ID="dayOfTheWeekTitle" runat="server" />
  <genericgrid:GenericGrid ID="gGridDays" MainTableCssClass="optsgroup" IsNested="true" IsList="false" runat="server">
    <genericcontainer:GenericContainer ID="ContainerDays" TableCssClass="optsgroup" runat="server">
      <generictext:GenericText ID="text11" HasHtmlLabel="true" Label="dati" runat="server">
        <genericcontainer:GenericContainer ID="Container12" runat="server">
          <genericcheckbox:GenericCheckBox ID="decDays" FieldName="Id" runat="server" />
          <generictext:GenericText ID="text12" FieldName="Name" HasHtmlLabel="true" runat="server" />
        </genericcontainer:GenericContainer>
      </generictext:GenericText>
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gGridRetry" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerRetryDuration" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblRetryDuration" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cRetryDuration" FieldName="RetryDuration" runat="server" />
    </genericcontainer:GenericContainer>
    <genericcontainer:GenericContainer ID="GenericContainerRetryTimeout" OutputID="true" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblRetryTimeout" IsHeader="true" runat="server" />
      <generictextbox:GenericTextBox ID="cRetryTimeout" FieldName="RetryTimeout" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <h5 ID="filtersTitle" runat="server" />
  <genericgrid:GenericGrid ID="gProfile" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainerProfile" RowCssClass="inputtext" runat="server">
      <generictext:GenericText ID="lblProfile" IsHeader="true" runat="server" />
      <genericselect:GenericSelect ID="cProfiles" PropertyKey="Id" PropertyToDisplay="Name" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericgrid:GenericGrid ID="gFilterLanguage" OutputId="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer3" RowCssClass="inputarea" runat="server">
      <generictext:GenericText ID="lblFilterLanguage" IsHeader="true" runat="server" />
      <generictext:GenericText ID="cCulture" IsBindable="true" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <input ID="btnManageFilters" Value="" type="button" onclick="javascript: filterManager.editData(\'cFilters\', displayDataPreview);" runat="server" />
  <asp:Label ID="lblColSelectAllDevices" runat="server" />
  <asp:Literal ID="literalDeviceSearch" runat="server" />
  <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" Level2CheckedOnOnLine="true" Level3CheckedOnOnLine="true" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuscheduler:SubtabMenuScheduler ID="SubtabMenuScheduler1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
