<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Plant" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ufu" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="pmfs" TagName="ParameterMapFileSlot" Src="~/UC/ParameterMapFileSlot.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuComputerUpgrade" Src="~/UC/SubtabMenuComputerUpgrade.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pss:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
    <gm:GeneralMessage ID="GeneralMessageRestartNeeded" ExtraCssClass="actionfeedback" runat="server" />
    <div id="fileLoader" class="generalmessage updateprogress" style="display: none;">
        <p><asp:Literal ID="litLoadingInProgress" runat="server" /></p>
        <p><a href="ComputerUpgrade_Plant.aspx?Cancel=1"><asp:Literal ID="litCancelUpgrade" runat="server" /></a></p>
    </div>
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordDetail">
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitleUploadParameterPartialMap" runat="server" /></h5>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadParameterPartialMap" runat="server" />
                        </table>
                        <gm:GeneralMessage ID="GeneralMessageForParametersMaps" ExtraCssClass="actionfeedback" runat="server" />
                        <table class="computerUpgradeSlotTable">
                            <asp:Literal ID="litParameterMapFileSlotTableHeader" runat="server" />
                            <pmfs:ParameterMapFileSlot ID="parameterMapFileSlot_0" runat="server" />
                            <pmfs:ParameterMapFileSlot ID="parameterMapFileSlot_1" runat="server" />
                            <pmfs:ParameterMapFileSlot ID="parameterMapFileSlot_2" runat="server" />
                            <pmfs:ParameterMapFileSlot ID="parameterMapFileSlot_3" runat="server" />
                            <pmfs:ParameterMapFileSlot ID="parameterMapFileSlot_4" runat="server" />
                        </table>
                    </blockquote>
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitleUploadLayout" runat="server" /></h5>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadLayout" runat="server" />
                        </table>
                        <table class="computerUpgradeSlotTable">
                            <asp:Literal ID="litLayout" runat="server" />
                        </table>
                    </blockquote>
                    <blockquote class="detail">
                        <h5><asp:Literal ID="literalBoxTitle" runat="server" /></h5>
                        <table>
                            <ufu:UpdateFileUpload ID="uploadGenericSettings" runat="server" />
                            <ufu:UpdateFileUpload ID="uploadScheduledActionsFile" runat="server" />
                            <ufu:UpdateFileUpload ID="uploadAlarmCategories" runat="server" />
                        </table>
                        <table class="computerUpgradeSlotTable">
                            <asp:Literal ID="litScheduledActionsFile" runat="server" />
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuComputerUpgrade ID="SubtabComputerUpgrade1" runat="server" />
</asp:Content>
