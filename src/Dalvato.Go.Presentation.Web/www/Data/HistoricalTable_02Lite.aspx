<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Data.HistoricalTable_02Lite" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="nf" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ngc" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="stn" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="toolBar" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">
    <div><asp:Label ID="labelFrom" runat="server" /></div>
    <div><asp:Label ID="labelTo" runat="server" /></div>
    <div><asp:Label ID="labelDateFrom" runat="server" /></div>
    <div><asp:Label ID="labelDateTo" runat="server" /></div>
    <div><asp:Label ID="labelProfile" runat="server" /></div>
    <div><asp:Label ID="labelProfileName" runat="server" /></div>
    <div><asp:Label ID="labelProfileSettings" runat="server" /></div>
    <div><asp:Label ID="labelTimeIntervals" runat="server" /></div>
    <div><asp:Label ID="labelConfigurations" runat="server" /></div>
    <div><asp:Literal ID="literalConfigurationList" runat="server" /></div>
    <div><asp:Label ID="labelUndersampling" runat="server" /></div>
    <div><asp:Label ID="labelNumberOfRecords" runat="server" /></div>
    <div><asp:Label ID="lblControls" runat="server" /></div>
    <div><asp:CheckBox ID="chkAnalogInputs" runat="server" AutoPostBack="true" /></div>
    <div><asp:CheckBox ID="chkDigitalInputs" runat="server" /></div>
    <div><asp:CheckBox ID="chkStates" runat="server" /></div>
    <div><asp:CheckBox ID="chkAlarms" runat="server" /></div>
    <div><asp:Label ID="lblColumnsCount" runat="server" /></div>
    <div><asp:DropDownList ID="ddlColumnsCount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlColumnsCount_SelectedIndexChanged" /></div>
    <div><nf:NetworkFilter ID="NetworkFilter1" runat="server" /></div>
    <div><asp:Image ID="AnalogInputsImageUrl" runat="server" /></div>
    <div><asp:Image ID="DigitalInputsImageUrl" runat="server" /></div>
    <div><asp:Image ID="StatesImageUrl" runat="server" /></div>
    <div><asp:Image ID="AlarmsImageUrl" runat="server" /></div>
    <div><gm:GeneralMessage ID="generalMessage" runat="server" /></div>
    <div><ngc:NetworkGridControl ID="networksGrid" runat="server" /></div>
    <div><stn:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" /></div>
    <div><asp:HiddenField ID="isHistoricalAlarm" runat="server" /></div>
    <div><asp:CheckBox ID="checkBoxUseSamples" runat="server" /></div>
    <div><asp:TextBox ID="textBoxSamplings" runat="server" /></div>
    <div><asp:Literal ID="RealTimeTableContent" runat="server" /></div>
    <div><asp:Literal ID="LiteralJsUrlfragmentForSelectingMenuLink" runat="server" /></div>
</asp:Content>
