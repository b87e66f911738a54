<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Error" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="msg" TagName="UC_MessageControl" Src="~/UC/UC_MessageControl.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentArea" runat="server">
    <msg:UC_MessageControl ID="MessageControl1" runat="server" />
</asp:Content>
