<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupImportExportSnapshot" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="updatefileupload" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <h4 id="HeaderLabelWaitMessage"><asp:Label ID="LabelWaitMessage" runat="server" /></h4>
    <asp:LinkButton ID="LinkButtonDownloadSnapshotFile" runat="server" CssClass="watTakeSnapshot" OnClick="LinkButtonDownloadSnapshotFile_Click" />
    <asp:LinkButton ID="LinkButtonDownloadOfflineNetwork" runat="server" CssClass="watTakeSnapshot" OnClick="LinkButtonDownloadOfflineNetwork_Click" />
    <asp:LinkButton ID="ilbClose" runat="server" CssClass="watPopupClose" OnClick="ilbClose_Click" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="LiteralJsStartupData" runat="server" />
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <asp:Literal ID="jsPlaceHolder" runat="server" />
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" ExtraCssClass="actionfeedback" />
    <asp:Literal ID="litLoadingInProgress" runat="server" />
    <asp:Literal ID="literalBoxSelectTemplate" runat="server" />
    <asp:Literal ID="litCancelUpgrade" runat="server" />
    <updatefileupload:UpdateFileUpload ID="uploadNaming" runat="server" />
    <asp:Literal ID="litNaming" runat="server" />
    <table>
        <tr id="tdSelectTemplate" runat="server">
            <td><asp:Literal ID="litTemplate" runat="server" /></td>
            <td><asp:DropDownList ID="DDLTemplates" runat="server" /></td>
        </tr>
    </table>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
