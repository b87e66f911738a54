<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SubtabMenuComputerUpgrade" %>
<%@ Register TagPrefix="sti" TagName="SubtabItem" Src="~/UC/SubtabItem.ascx" %>
<asp:Panel ID="WkaSubtabsArea" runat="server" CssClass="wkaSubtabsArea">
    <sti:SubtabItem ID="sbtTab0" runat="server" ObjId="sbtTab0" />
    <sti:SubtabItem ID="sbtTab1" runat="server" ObjId="sbtTab1" />
    <sti:SubtabItem ID="sbtTab2" runat="server" ObjId="sbtTab2" />
    <sti:SubtabItem ID="sbtTab3" runat="server" ObjId="sbtTab3" />
    <asp:Literal ID="sbtLock" runat="server" />
</asp:Panel>
<!-- END [wkaSubtabsArea] -->
