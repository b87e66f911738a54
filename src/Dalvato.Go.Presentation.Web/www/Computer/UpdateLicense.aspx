<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.UpdateLicense" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pss:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage1" runat="server" />
    <gm:GeneralMessage ID="GeneralMessageRestartNeeded" runat="server" />
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordDetail">
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitle" runat="server" /></h5>
                        <table>
                            <tr>
                                <th><asp:Literal ID="litCurrentLicTitle" runat="server" /></th>
                                <td><asp:Literal ID="litCurrentLicText" runat="server" /></td>
                                <td><!-- --></td>
                            </tr>
                            <tr id="uploadSystem">
                                <th><asp:Literal ID="litNewLicenseTitle" runat="server" /></th>
                                <td><asp:TextBox ID="textBoxNewLicense" style="width: 370px" MaxLength="29" runat="server" /></td>
                            </tr>
                            <tr>
                                <th><!-- --></th>
                                <td><asp:Button ID="btnUpgradeLicense" OnClick="btnUpgradeLicense_Click" runat="server" /></td>
                            </tr>
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
