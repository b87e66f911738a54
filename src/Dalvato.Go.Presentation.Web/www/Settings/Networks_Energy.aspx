<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Energy" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
    <script language="JavaScript" type="text/JavaScript" src="/script/js/datepicker.js"></script>
    <script language="JavaScript" type="text/JavaScript" src="/script/js/jxlib.js"></script>
    <link rel="stylesheet" type="text/css" href="/media/css/datepicker_vista.css" />
    <link rel="stylesheet" type="text/css" href="/media/css/jxt/jxtheme.css" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="FilterArea" runat="server">
    <asp:Literal ID="jsDateTimePickerDictionaries" runat="server" />
    <asp:Literal ID="jsTimeSpanPicker" runat="server" />
    <h6><asp:Label ID="lblColumnsCount" runat="server" /></h6>
    <asp:DropDownList ID="ddlColumnsCount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlColumnsCount_SelectedIndexChanged" />
    <h6><asp:Label ID="lblControls" runat="server" /></h6>
    <div><asp:Image ID="AnalogInputsImageUrl" runat="server" /><asp:CheckBox ID="chkAnalogInputs" runat="server" /></div>
    <div><asp:Image ID="DigitalInputsImageUrl" runat="server" /><asp:CheckBox ID="chkDigitalInputs" runat="server" /></div>
    <div><asp:Image ID="StatesImageUrl" runat="server" /><asp:CheckBox ID="chkStates" runat="server" /></div>
    <div><asp:Image ID="AlarmsImageUrl" runat="server" /><asp:CheckBox ID="chkAlarms" runat="server" /></div>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="horizontalToolbar" runat="server">
        <div class="wkaHorizontalControlBar">
            <asp:Label ID="labelRegistrationInterval" runat="server" />
            <asp:TextBox ID="textBoxRegistrationInterval" runat="server" />
        </div>
    </div>
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <asp:Literal ID="tableContent" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <toolbar:ToolBar ID="ToolBar1" runat="server" GridEditingVisible="true" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
