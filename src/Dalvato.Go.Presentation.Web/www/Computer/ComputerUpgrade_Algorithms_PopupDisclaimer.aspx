<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Algorithms_PopupDisclaimer" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <div id="pnlWrapperGenericPopup" style="padding:0"><!-- --></div>
    <table>
        <tr>
            <td class="goprev"><!-- --></td>
            <td class="dosome">
                <asp:LinkButton ID="LinkButtonAccept" CssClass="watGenericSave" OnClick="LinkButtonAccept_Click" runat="server" />
                <asp:TextBox ID="hiddenFileName" style="display:none" runat="server" />
                <asp:LinkButton ID="ilbClose" CssClass="watPopupClose" OnClick="ilbClose_Click" runat="server" />
            </td>
            <td class="gonext"><!-- --></td>
        </tr>
    </table>
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <div class="disclaimer">
        <p><asp:Literal ID="literalDisclaimerText" runat="server" /></p>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
</asp:Content>
