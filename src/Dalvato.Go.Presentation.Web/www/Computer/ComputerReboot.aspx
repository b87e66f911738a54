<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.ComputerReboot" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="litRebootImmediately" runat="server" />
    <asp:Literal ID="litRebootImmediatelyScript" runat="server" />
    <div id="rebootWait" class="generalmessage updateprogress" style="display: none;">
        <p><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
    </div>
    <div id="boxToolsStartStop">
        <table class="wrapper" align="center">
            <tr>
                <td id="boxToolsComputerReboot">
                    <blockquote ID="bqStartStopAcquisitions" runat="server">
                        <h5><asp:Label ID="rebootTitle" runat="server" /></h5>
                        <input type="button" id="reboot" value="" onclick="var r = new XMLHttpRequest(); r.open('POST', '/ComputerReboot.rix', true); r.send(); document.getElementById('rebootWait').style.display = '';" />
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
