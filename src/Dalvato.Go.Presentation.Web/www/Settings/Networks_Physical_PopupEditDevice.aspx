<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupEditDevice" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="dv" NameSpace="Dalvato.Go.Presentation.Web.UC" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="networkfilter" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label ID="LabelWaitMessage" runat="server" />
  <dv:LinkButton ID="LinkButtonApplyValuesToDevice" CssClass="watGenericSave" OnClick="LinkButtonApplyValuesToDevice_Click" runat="server" />
  <dv:LinkButton ID="LinkButtonGotoSaveTemplateMode" CssClass="watGenericEdit" runat="server" />
  <dv:LinkButton ID="LinkButtonSaveNewTemplate" CssClass="watGenericSave" OnClick="LinkButtonSaveNewTemplate_Click" runat="server" />
  <dv:LinkButton ID="LinkButtonSaveTemplate" CssClass="watGenericSave" OnClick="LinkButtonSaveTemplate_Click" runat="server" />
  <dv:LinkButton ID="LinkButtonDeleteTemplate" CssClass="watGenericDelete" OnClick="LinkButtonDeleteTemplate_Click" runat="server" />
  <dv:LinkButton ID="LinkButtonCancel" CssClass="watGenericUndo" runat="server" />
  <dv:LinkButton ID="ilbClose" CssClass="watPopupClose" OnClick="ilbClose_Click" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <asp:Label ID="LabelForTemplateSelection" runat="server" />
  <networkfilter:NetworkFilter ID="NetworkFilter1" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" Type="Info" runat="server" />
  <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
  <asp:Label ID="LabelForTemplateName" runat="server" />
  <asp:TextBox ID="TextboxTemplateName" runat="server" />
  <asp:Label ID="LabelTemplateToUpdateColumnHeader" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
