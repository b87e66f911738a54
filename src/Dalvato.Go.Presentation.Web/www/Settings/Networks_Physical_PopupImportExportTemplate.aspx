<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupImportExportTemplate" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="updatefileupload" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label ID="LabelWaitMessage" runat="server" />
  <asp:LinkButton ID="LinkButtonUploadTemplateFile" CssClass="watLoaddata" runat="server" />
  <asp:LinkButton ID="LinkButtonDownloadTemplateFile" CssClass="watSavedata" OnClick="LinkButtonDownloadTemplateFile_Click" runat="server" />
  <asp:LinkButton ID="LinkButtonDeleteTemplate" CssClass="watGenericDelete" OnClick="LinkButtonDeleteTemplate_Click" runat="server" />
  <asp:LinkButton ID="LinkButtonCancel" CssClass="watGenericUndo" runat="server" />
  <asp:LinkButton ID="ilbClose" CssClass="watPopupClose" OnClick="ilbClose_Click" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <asp:Literal ID="litLoadingInProgress" runat="server" />
  <asp:Literal ID="literalBoxSelectTemplate" runat="server" />
  <asp:Literal ID="litCancelUpgrade" runat="server" />
  <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
  <updatefileupload:UpdateFileUpload ID="uploadTemplate" runat="server" />
  <asp:Literal ID="litNamingRules" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" />
  <asp:Label ID="LabelTemplateToDownloadColumnHeader" runat="server" />
  <asp:Literal ID="TableHeaderLabelId" runat="server" />
  <asp:Literal ID="TableHeaderLabelName" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
