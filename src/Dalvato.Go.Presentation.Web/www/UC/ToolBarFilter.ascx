<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.ToolBarFilter" %>
<table class="toolbarFilter">
    <tr>
        <td><asp:Label ID="labelProfile" runat="server" /></td>
        <td><asp:DropDownList ID="dropDownListProfiles" runat="server" AutoPostBack="true" /></td>
        <td><asp:Label ID="lblColumnsCount" runat="server" /></td>
        <td><asp:DropDownList ID="ddlColumnsCount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlColumnsCount_SelectedIndexChanged" /></td>
    </tr>
</table>
