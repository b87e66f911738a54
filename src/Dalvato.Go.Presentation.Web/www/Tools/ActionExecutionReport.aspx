<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.ActionExecutionReport" %>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <link rel="stylesheet" type="text/css" href="/media/css/style.css" />
</head>
<body>
    <form id="form1">
        <h1><asp:Literal ID="litPageTitle" runat="server" /></h1>
        <div class="reportToolbar"><asp:Literal ID="litPrintButton" runat="server" /></div>
        <div class="reportTable"><asp:Literal ID="litTable" runat="server" /></div>
    </form>
</body>
</html>
