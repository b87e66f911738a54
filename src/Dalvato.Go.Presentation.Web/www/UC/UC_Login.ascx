<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.UC_Login" %>
<%@ Register TagPrefix="sse" TagName="SySmartElement" Src="~/UC/SySmartElement.ascx" %>
<div id="loginBox">
    <div class="loginLogo">
        <asp:Image ID="televisLogo" runat="server" />
        <asp:Label ID="productVersion" runat="server" />
    </div>
    <div class="loginStatus">
        <sse:SySmartElement ID="loginSiteName" runat="server" />
        <sse:SySmartElement ID="loginDataAcquisitionStatus" runat="server" />
        <sse:SySmartElement ID="loginAlarmStatus" runat="server" />
        <sse:SySmartElement ID="loginWarningMessage" runat="server" />
        <sse:SySmartElement ID="loginConnectedUsers" runat="server" />
    </div>
    <table class="loginForm">
        <tr>
            <td><asp:Label ID="username" runat="server" /></td>
            <td><asp:TextBox ID="tbUserName" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="password" runat="server" /></td>
            <td><asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="language" runat="server" /></td>
            <td><asp:DropDownList ID="lstLanguages" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstLanguages_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:CheckBox ID="rememberMe" runat="server" /></td>
        </tr>
    </table>
    <p class="loginError"><asp:Label ID="loginError" runat="server" /></p>
    <p><asp:Button ID="btnLogin" runat="server" OnClick="lblLogin_Click" /></p>
</div>
