<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SubtabMenuArchive.ascx.cs" Inherits="Dalvato.Go.Presentation.Web.UC.SubtabMenuArchive" %>
<%@ Register Src="~/UC/SubtabItem.ascx" TagPrefix="uc1" TagName="SubtabItem" %><asp:Panel ID="WkaSubtabsArea" runat="server" CssClass="wkaSubtabsArea">

    <uc1:SubtabItem ID="sbtTab0" runat="server" ObjId="sbtTab0" />
    <uc1:SubtabItem ID="sbtTab1" runat="server" ObjId="sbtTab1" />
    <uc1:SubtabItem ID="sbtTab2" runat="server" ObjId="sbtTab2" />
    <asp:Literal ID="sbtLock" runat="server" />
</asp:Panel>
<!-- END [wkaSubtabsArea] -->
