<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_DiscoverStart" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label ID="LabelWaitMessage" runat="server" />
  <asp:LinkButton ID="LinkButtonCancel" CssClass="watGenericUndo" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" Type="Information" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
