<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.UpdateFileUpload" %>
<tr>
    <td><asp:Image ID="uploadLogoImage" runat="server" /></td>
    <td><asp:Literal ID="litTitle" runat="server" /></td>
    <td class="inputfile"><asp:FileUpload ID="fileUploadContent" runat="server" /> <asp:Label ID="labelSupportedExtensions" runat="server" /></td>
    <td><asp:Button ID="btnUpdate" runat="server" OnClick="Update_Click" /><asp:Literal ID="literalNoPostbackTwinButtonUpdate" runat="server" /></td>
</tr>
