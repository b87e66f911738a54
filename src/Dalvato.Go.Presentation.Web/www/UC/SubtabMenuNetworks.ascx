<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks" %>
<%@ Register TagPrefix="sti" TagName="SubtabItem" Src="~/UC/SubtabItem.ascx" %>
<asp:Panel ID="WkaSubtabsArea" runat="server" CssClass="wkaSubtabsArea">
    <sti:SubtabItem ID="sbtTab0" runat="server" ObjId="sbtTab0" />
    <sti:SubtabItem ID="sbtTab1" runat="server" ObjId="sbtTab1" />
    <sti:SubtabItem ID="sbtTab2" runat="server" ObjId="sbtTab2" />
    <sti:SubtabItem ID="sbtTab3" runat="server" ObjId="sbtTab3" />
    <sti:SubtabItem ID="sbtTab4" runat="server" ObjId="sbtTab4" />
    <sti:SubtabItem ID="sbtTab5" runat="server" ObjId="sbtTab5" />
    <sti:SubtabItem ID="sbtTab6" runat="server" ObjId="sbtTab6" />
    <sti:SubtabItem ID="sbtTab7" runat="server" ObjId="sbtTab7" />
    <asp:Literal ID="sbtLock" runat="server" />
</asp:Panel>
<!-- END [wkaSubtabsArea] -->
