<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.UpdateFileUpload" %>
<asp:Image ID="uploadLogoImage" runat="server" />
<h6><asp:Literal ID="litTitle" runat="server" /></h6>
<asp:FileUpload ID="fileUploadContent" runat="server" />
<asp:Label ID="labelSupportedExtensions" runat="server" />
<asp:Button ID="btnUpdate" OnClick="Update_Click" runat="server" />
<asp:Literal ID="literalNoPostbackTwinButtonUpdate" runat="server" />
