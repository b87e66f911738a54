<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Index" %>
<html>
<head>
    <title><asp:Literal ID="litPlantNameTitle2" runat="server" /></title>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<asp:Literal ID="frmset" runat="server"><frameset rows="40,*" border="0"><frame name="frmStatusbar" id="frmStatusbar" src="/Systatusbar.aspx" scrolling="no" noresize="noresize" /><frame name="frmWka" id="frmWka" src="{0}" /></frameset></asp:Literal>
</html>
