<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.BackupRestore" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="pgf" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ufu" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pss:PopupStartStop ID="popupStartStop" runat="server" />
    <pgf:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <gm:GeneralMessage ID="GeneralMessageRestartNeeded" ExtraCssClass="actionfeedback" runat="server" />
    <div id="Div1">
        <table class="wkaDataEntry">
            <tr>
                <td>
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxtitleBackup" runat="server" /></h5>
                        <table>
                            <tr>
                                <td><asp:Image ID="imageDownloadBackup" runat="server" /></td>
                                <td><asp:Button ID="buttonDownloadBackup" OnClick="buttonDownloadBackup_Click" runat="server" /></td>
                            </tr>
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td>
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitleRestore" runat="server" /></h5>
                        <gm:GeneralMessage ID="warningMessage" runat="server" />
                        <gm:GeneralMessage ID="generalMessage" ExtraCssClass="actionfeedback" runat="server" />
                        <div id="fileLoader" class="generalmessage updateprogress" style="display: none;">
                            <p><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
                            <p><a href="BackupRestore.aspx?Cancel=1"><asp:Literal ID="litCancelUpgrade" runat="server" /></a></p>
                        </div>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadRestoreFile" runat="server" />
                            <tr><td colspan="4"><asp:Literal ID="litRestoreDeletion" runat="server" /></td></tr>
                            <tr><td colspan="4"><asp:Literal ID="litMessage" runat="server" /></td></tr>
                        </table>
                        <asp:Panel ID="panelRestore" runat="server">
                            <table>
                                <tbody>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxNetworkNamingSnapshot" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxNetworkNamingRules" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxDeviceTemplates" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxAlarmConfiguration" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxScheduledActions" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxLayoutPages" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxGenericSettings" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:CheckBox ID="checkBoxDeviceDrivers" runat="server" /></td></tr>
                                    <tr><td><!-- --></td><td><asp:Button ID="buttonApplySelected" style="width:100px" OnClick="buttonApplySelected_Click" runat="server" /></td></tr>
                                </tbody>
                            </table>
                        </asp:Panel>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
