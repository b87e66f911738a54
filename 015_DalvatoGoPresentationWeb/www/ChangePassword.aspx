<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.ChangePassword" MasterPageFile="~/WorkingArea.master" %>
<asp:Content ID="ContentArea1" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="changePassword"></div>
</asp:Content>
