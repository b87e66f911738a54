<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupAddDevice" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <h4 id="HeaderLabelWaitMessage"><asp:Label ID="LabelWaitMessage" runat="server" /></h4>
    <asp:LinkButton ID="LinkButtonSelectDevice" runat="server" CssClass="watLoaddata" />
    <asp:LinkButton ID="LinkButtonAddDevice" runat="server" CssClass="watSavedata" OnClick="LinkButtonAddDevice_Click" />
    <asp:LinkButton ID="LinkButtonCancel" runat="server" CssClass="watGenericUndo" />
    <asp:LinkButton ID="ilbClose" runat="server" CssClass="watPopupClose" OnClick="ilbClose_Click" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="LiteralJsStartupData" runat="server" />
    <p><asp:Label ID="LabelForInterfaceSelection" runat="server" /> <asp:DropDownList ID="DropDownListInterfaces" runat="server" CssClass="dropdown-list-interfaces" /></p>
    <p><asp:Label ID="LabelDeviceFilter" runat="server" /> <asp:TextBox ID="TextBoxDeviceFilter" runat="server" /> <asp:Label ID="LabelDeviceCount" runat="server" class="label-device-count" /></p>
    <table>
        <tr>
            <th><asp:Label ID="LabelTableModelSelectionHeader" runat="server" /></th>
            <th><asp:Label ID="LabelTableModelSelectionHeaderDriver" runat="server" /></th>
        </tr>
    </table>
    <p><asp:Label ID="LabelSelectedModel" runat="server" /> <asp:TextBox ID="TextboxSelectedModel" runat="server" CssClass="input-model" />
       <asp:TextBox ID="HiddenTextboxSelectedDriverId" runat="server" style="visibility:hidden;width:2px;" /></p>
    <p><asp:Label ID="LabelDeviceAddress" runat="server" />
       <asp:TextBox ID="HiddenTextBoxAllAddressesSelected" runat="server" style="visibility:hidden;width:2px;" /></p>
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
