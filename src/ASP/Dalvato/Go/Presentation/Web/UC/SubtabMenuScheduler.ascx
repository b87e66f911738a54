<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SubtabMenuScheduler.ascx.cs" Inherits="Dalvato.Go.Presentation.Web.UC.SubtabMenuScheduler" %><%@ Register Src="~/UC/SubtabItem.ascx" TagName="SubtabItem" TagPrefix="uc" %><asp:Panel ID="WkaSubtabsArea" runat="server" CssClass="wkaSubtabsArea">

    <uc:SubtabItem ID="sbtTab0" runat="server" ObjId="sbtTab0" />
    <uc:SubtabItem ID="sbtTab1" runat="server" ObjId="sbtTab1" />
    <uc:SubtabItem ID="sbtTab2" runat="server" ObjId="sbtTab2" />
    <asp:Literal ID="sbtLock" runat="server" />
</asp:Panel>
<!-- END [wkaSubtabsArea] -->
