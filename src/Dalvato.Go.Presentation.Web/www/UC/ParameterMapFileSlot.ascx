<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot" %>
<tr class="highlightingRow">
    <td><asp:Label ID="lblSlotNumber" runat="server" /></td>
    <td class="inputfile"><asp:Label ID="mapFileSlot" runat="server" /></td>
    <td style="text-align: right"><asp:Label ID="lblFileSize" runat="server" /></td>
    <td><asp:Label ID="lblFileDate" runat="server" /></td>
    <td><asp:Button ID="btnDeleteFileMap" runat="server" OnClick="Delete_Click" /></td>
</tr>
