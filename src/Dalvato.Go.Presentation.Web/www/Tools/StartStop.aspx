<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.StartStop" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="boxToolsStartStop">
        <table class="wrapper" align="center">
            <tr>
                <td id="boxToolsStartStopAcquisitions">
                    <blockquote ID="startStopAcquisitionsBlock" runat="server">
                        <h5><asp:Label ID="dataAcquisitionTitleLabel" runat="server" /></h5>
                        <asp:Button ID="dataAcquisitionButton" OnClick="dataAcquisitionStartStop_Click" runat="server" />
                        <p>
                            <asp:Label ID="dataAcquisitionStatusLabel" runat="server" />: <span><asp:Literal ID="dataAcquisitionStatusText" runat="server" /></span>
                        </p>
                        <p class="ancillary">
                            <asp:Label ID="whenStoppedRestartAtLabel" Visible="false" runat="server" />
                            <asp:Label ID="whenStartedRestartAfterLabel" Visible="false" runat="server" />
                            <asp:TextBox ID="whenStartedMinutesTextBox" Visible="false" runat="server" />
                            <asp:Label ID="whenStartedMinutesLabel" Visible="false" runat="server" />
                        </p>
                    </blockquote>
                </td>
                <td id="boxToolsStartStopScheduler">
                    <blockquote ID="startStopSchedulerBlock" runat="server">
                        <h5><asp:Label ID="schedulerTitleLabel" runat="server" /></h5>
                        <asp:Button ID="schedulerButton" OnClick="schedulerStartStop_Click" runat="server" />
                        <p>
                            <asp:Label ID="schedulerStatusLabel" runat="server" />: <span><asp:Literal ID="schedulerStatusText" runat="server" /></span>
                        </p>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
