<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Parameters02Report" %>
<html>
<head ID="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <link rel="stylesheet" type="text/css" href="/media/css/style.css" />
</head>
<body>
    <form ID="form1" runat="server">
        <div class="reportToolbar"><asp:Literal ID="litPrintButton" runat="server" /></div>
        <div class="reportHeader"><asp:Literal ID="litDeviceInformation" runat="server" /></div>
        <div class="reportTable"><asp:Literal ID="litTable" runat="server" /></div>
    </form>
</body>
</html>
