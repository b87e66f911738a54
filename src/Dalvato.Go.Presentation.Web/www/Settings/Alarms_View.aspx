<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Alarms_View" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="literalpagejsonstartupdata" TagName="LiteralPageJsonStartupData" Src="~/UC/LiteralPageJsonStartupData.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenusettingsalarms" TagName="SubtabMenuSettingsAlarms" Src="~/UC/SubtabMenuSettingsAlarms.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <literalpagejsonstartupdata:LiteralPageJsonStartupData ID="LiteralJsStartupData" runat="server" />
  <h5 ID="listTitle" runat="server" />
  <asp:Literal ID="Literal1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenusettingsalarms:SubtabMenuSettingsAlarms ID="SubtabMenuSettingsAlarms1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
