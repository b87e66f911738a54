<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Login" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="lgn" TagName="UC_Login" Src="~/UC/UC_Login.ascx" %>
<asp:Content ID="ScriptArea1" ContentPlaceHolderID="ScriptArea" runat="server">
    <script type="text/javascript">
        window.addEventListener('DOMContentLoaded', function () {
            if (window.parent.closePopup) window.parent.location = 'Login.aspx';
        });
    </script>
</asp:Content>
<asp:Content ID="ContentArea1" ContentPlaceHolderID="ContentArea" runat="server">
    <lgn:UC_Login ID="LgnSubContent" runat="server" />
    <asp:Literal ID="literalVersion" runat="server" />
</asp:Content>
