<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.ChangePassword" MasterPageFile="~/React.master" EnableViewState="false" %>
<asp:Content ID="ReactAppWorkaround" ContentPlaceHolderID="CssArea" runat="server">
    <style type="text/css">
        #reactroot { display: flex; flex: 1 1 auto; position: relative; box-sizing: border-box; }
    </style>
</asp:Content>
