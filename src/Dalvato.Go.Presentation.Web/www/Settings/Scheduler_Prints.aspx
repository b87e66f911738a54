<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Scheduler_Prints" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuscheduler" TagName="SubtabMenuScheduler" Src="~/UC/SubtabMenuScheduler.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" />
  <div id="fileLoader" class="generalmessage updateprogress" style="display: none;">
    <p><img src="/media/img/Common/Ajax/Progress3.gif" alt="" /><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
  </div>
  <div id="box">
    <table class="wkaDataEntry">
      <tr>
        <td class="wdeRecordDetail">
          <blockquote class="detail">
            <h5><asp:Literal ID="literalBoxTitle" runat="server" /></h5>
            <table>
              <tr><td><asp:Literal ID="litHeaderSchedulerPrints" runat="server" /></td></tr>
              <tr><td><asp:Literal ID="litSchedulerPrints" runat="server" /></td></tr>
            </table>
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
