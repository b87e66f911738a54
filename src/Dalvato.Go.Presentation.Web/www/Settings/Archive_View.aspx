<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Archive_View" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuarchive" TagName="SubtabMenuArchive" Src="~/UC/SubtabMenuArchive.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <div id="boxSettingsArchiveOverview">
    <blockquote id="boxArchiveControl">
      <h5 ID="ArchiveControlListTitle" runat="server" />
      <asp:Literal ID="ArchiveControlTitle" runat="server" />
      <asp:Literal ID="ArchiveControlHistoricalDataQuickTitle" runat="server" />
    </blockquote>
    <blockquote id="boxArchiveManage">
      <h5 ID="ArchiveManageListTitle" runat="server" />
      <asp:Literal ID="ArchiveManageTitle" runat="server" />
    </blockquote>
  </div>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuarchive:SubtabMenuArchive ID="SubtabMenuArchive1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
