<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Scheduler_View" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="literalpagejsonstartupdata" TagName="LiteralPageJsonStartupData" Src="~/UC/LiteralPageJsonStartupData.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuscheduler" TagName="SubtabMenuScheduler" Src="~/UC/SubtabMenuScheduler.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <div id="boxSettingsAccountsOverview">
    <table width="100%" class="wkaDataOverview">
      <tr>
        <td>
          <blockquote id="boxAccountsOverview">
            <h5 ID="listTitle" runat="server" />
            <asp:Literal ID="Literal1" runat="server" />
          </blockquote>
        </td>
      </tr>
    </table>
  </div>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuscheduler:SubtabMenuScheduler ID="SubtabMenuScheduler1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
