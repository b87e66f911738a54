<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ufu" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuComputerUpgrade" Src="~/UC/SubtabMenuComputerUpgrade.ascx" %>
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
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
    <gm:GeneralMessage ID="GeneralMessageRestartNeeded" ExtraCssClass="actionfeedback" runat="server" />
    <gm:GeneralMessage ID="GeneralMessageWarning" runat="server" />
    <div id="fileLoader" class="generalmessage updateprogress" style="display: none;">
        <p><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
        <p><a href="ComputerUpgrade.aspx?Cancel=1"><asp:Literal ID="litCancelUpgrade" runat="server" /></a></p>
    </div>
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordDetail">
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitle" runat="server" /></h5>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadUpgrader" runat="server" />
                            <ufu:UpdateFileUpload ID="uploadApplication" runat="server" />
                            <ufu:UpdateFileUpload ID="uploadTools" runat="server" />
                        </table>
                        <table class="computerUpgradeSlotTable">
                            <asp:Literal ID="litApplication" runat="server" />
                        </table>
                    </blockquote>
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitleLanguages" runat="server" /></h5>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadLanguages" runat="server" />
                        </table>
                        <table class="computerUpgradeSlotTable">
                            <asp:Literal ID="litLanguages" runat="server" />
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
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuComputerUpgrade ID="SubtabComputerUpgrade1" runat="server" />
</asp:Content>
