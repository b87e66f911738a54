<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.AccountsView" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuaccounts" TagName="SubtabMenuAccounts" Src="~/UC/SubtabMenuAccounts.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <h5 ID="listTitle" runat="server" />
  <asp:Literal ID="Literal1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuaccounts:SubtabMenuAccounts ID="SubtabMenuAccounts1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
