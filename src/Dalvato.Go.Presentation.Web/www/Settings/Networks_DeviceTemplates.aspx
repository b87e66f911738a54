<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_DeviceTemplates" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ufu" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="ngc" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="nf" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<asp:Content ID="ContentCSS" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <nf:NetworkFilter ID="NetworkFilter1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pss:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <gm:GeneralMessage ID="GeneralMessage1" runat="server" ExtraCssClass="actionfeedback" />
    <div id="fileLoader" class="generalmessage updateprogress" style="display: none;">
        <p><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
    </div>
    <table class="wkaDataEntry">
        <tr>
            <td>
                <blockquote class="detail">
                    <h5><asp:Literal ID="literalBoxSelectTemplate" runat="server" /></h5>
                    <table>
                        <tr><td id="tdCancel" style="display: none;"><a href="Networks_DeviceTemplates.aspx?Cancel=1"><asp:Literal ID="litCancelUpgrade" runat="server" /></a></td></tr>
                        <ufu:UpdateFileUpload ID="uploadNamingRules" runat="server" />
                        <tr><td colspan="4"><asp:Literal ID="litNamingRules" runat="server" /></td></tr>
                        <tr runat="server" id="tdSelectTemplate">
                            <td><asp:Literal ID="litTemplate" runat="server" /></td>
                            <td><asp:DropDownList ID="DDLTemplates" runat="server" /></td>
                        </tr>
                    </table>
                </blockquote>
            </td>
        </tr>
        <tr>
            <td>
                <blockquote class="detail">
                    <h5><asp:Literal ID="literalBoxSelectDevice" runat="server" /></h5>
                    <ngc:NetworkGridControl ID="NetworksGrid1" runat="server" />
                </blockquote>
            </td>
        </tr>
    </table>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
