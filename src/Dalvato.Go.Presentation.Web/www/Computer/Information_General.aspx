<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.Information_General" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="gcsc" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuComputerInfo" Src="~/UC/SubtabMenuComputerInfo.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <script type="text/javascript">
        document.addEventListener('click', function (e) {
            if (!e.target || e.target.id != 'buttonClientDate') return;
            var d = new Date();
            document.getElementById('year').value = d.getFullYear();
            document.getElementById('month').value = d.getMonth() + 1;
            document.getElementById('day').value = d.getDate();
            document.getElementById('hour').value = d.getHours();
            document.getElementById('minute').value = d.getMinutes();
        });
    </script>
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordDetail">
                    <gcsc:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
                    <blockquote id="boxAccountUserDetail" class="detail">
                        <h5>
                            <asp:Literal ID="ComputerInfoTitle" runat="server" /></h5>
                        <table>
                            <tr>
                                <th>
                                    <asp:Literal ID="litPlantName" runat="server" /></th>
                                <td>
                                    <asp:TextBox ID="plantName" runat="server" /></td>
                            </tr>
                            <tr class="timeElement">
                                <th>
                                    <asp:Literal ID="litDate" runat="server" /></th>
                                <td>
                                    <asp:TextBox ID="year" CssClass="year" MaxLength="4" runat="server" />
                                    -
                                    <asp:TextBox ID="month" CssClass="monthorday" MaxLength="2" runat="server" />
                                    -
                                    <asp:TextBox ID="day" CssClass="monthorday" MaxLength="2" runat="server" /></td>
                            </tr>
                               <tr class="timeElement">
                                <th>
                                    <asp:Literal ID="litTime" runat="server" /></th>
                                <td>
                                    <asp:TextBox ID="hour" CssClass="hourorminute" MaxLength="2" runat="server" />
                                    -
                                    <asp:TextBox ID="minute" CssClass="hourorminute" MaxLength="2" runat="server" /></td>
                            </tr>
                            <tr class="timeElement">
                                <th>
                                    <asp:Literal ID="litButtonClientDate" runat="server" />
                                </th>
                            </tr>
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuComputerInfo ID="SubtabComputerInfo1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
