<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupManageOfflineSites" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="updatefileupload" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <h4 id="HeaderLabelWaitMessage"><asp:Label ID="LabelWaitMessage" runat="server" /></h4>
    <asp:LinkButton ID="LinkButtonSaveNewSite" runat="server" CssClass="watGenericSave watSaveNewSite" OnClick="LinkButtonSaveNewSite_Click" />
    <asp:LinkButton ID="LinkButtonSaveDescriptions" runat="server" CssClass="watGenericSave watSaveDescriptions" OnClick="LinkButtonSaveDescriptions_Click" />
    <asp:LinkButton ID="LinkButtonUploadFile" runat="server" CssClass="watLoaddata" />
    <asp:LinkButton ID="LinkButtonDownloadFile" runat="server" CssClass="watSavedata" OnClick="LinkButtonDownloadFile_Click" />
    <asp:LinkButton ID="LinkButtonDelete" runat="server" CssClass="watGenericDelete" OnClick="LinkButtonDelete_Click" />
    <asp:LinkButton ID="LinkButtonCancel" runat="server" CssClass="watGenericUndo" />
    <asp:LinkButton ID="ilbClose" runat="server" CssClass="watPopupClose" OnClick="ilbClose_Click" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="LiteralJsStartupData" runat="server" />
    <asp:Literal ID="litLoadingInProgress" runat="server" />
    <h6><asp:Literal ID="LiteralNewOfflineSiteSectionTitle" runat="server" /></h6>
    <p><asp:Literal ID="LiteralNewOfflineSite" runat="server" /> <asp:TextBox ID="TextBoxNewOfflineSiteName" runat="server" /></p>
    <asp:Literal ID="literalBoxSelectTemplate" runat="server" />
    <asp:Literal ID="litCancelUpgrade" runat="server" />
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <updatefileupload:UpdateFileUpload ID="uploadFile" runat="server" />
    <asp:Literal ID="litNamingRules" runat="server" />
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <asp:Label ID="LabelTitleForTableManagement" runat="server" />
    <table>
        <tr><th><asp:Literal ID="LiteralTableHeaderOfflineSiteName" runat="server" /></th></tr>
    </table>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
