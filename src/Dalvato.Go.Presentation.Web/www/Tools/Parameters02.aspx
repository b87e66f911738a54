<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Parameters02" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pfa" TagName="PopupFilterAdaptive" Src="~/UC/PopupFilterAdaptive.ascx" %>
<%@ Register TagPrefix="pfs" TagName="PopupFilterSubsidiary" Src="~/UC/PopupFilterSubsidiary.ascx" %>
<%@ Register TagPrefix="pgf" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pfa:PopupFilterAdaptive ID="adaptiveFilter" runat="server" />
    <pfs:PopupFilterSubsidiary ID="subsidiaryFilter" runat="server" />
    <pgf:PopupGenericFrame ID="popupGenericFrame1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" BackVisible="true" PrintVisible="true" ParametersCommandsVisible="false" ParametersCommandsMultiVisible="true" SelectionCommandsVisible="false" GridFilterVisible="false" ExecuteCommandsVisible="false" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="FilterArea" runat="server">
    <asp:Literal ID="litFilterPreDevice" runat="server" />
    <table class="selectors">
        <tr>
            <td><asp:DropDownList ID="ddlSelectedDevice" AutoPostBack="true" OnSelectedIndexChanged="deviceList_SelectedIndexChanged" runat="server" /></td>
        </tr>
    </table>
    <asp:Literal ID="litFilterCommands" runat="server" />
    <table class="selectors">
        <tr>
            <td><asp:Button ID="btnExecuteCommand" OnClick="btnExecuteCommand_Click" runat="server" /></td>
        </tr>
    </table>
    <asp:Panel ID="uplPanel" runat="server">
        <h5><asp:Literal ID="litUploadTitle" runat="server" /></h5>
        <table class="selectors map-section">
            <tr>
                <td><asp:Button ID="btnSaveData" OnClick="btnSaveData_ButtonClick" runat="server" /></td>
            </tr>
            <tr>
                <td>
                    <asp:Label ID="labelLoadMapFile" runat="server" />
                    <asp:FileUpload ID="fuParameters" runat="server" />
                    <asp:Button ID="btnLoadData" OnClick="btnLoadData_ButtonClick" runat="server" />
                </td>
            </tr>
        </table>
        <table class="selectors map-file-section">
            <tr>
                <td><asp:Button ID="btnWriteMap" OnClick="btnWriteMap_ButtonClick" runat="server" /></td>
                <td><asp:Button ID="btnCloseFile" OnClick="btnCloseFile_ButtonClick" runat="server" /></td>
            </tr>
        </table>
    </asp:Panel>
    <asp:Literal ID="litFilterPostDevice" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionstop" runat="server" />
    <asp:HiddenField ID="hiddenFieldDeviceCoordinatesString" runat="server" />
    <div id="pnlWrapperParameters02Table" class="wrpSuperParameterTable">
        <asp:Label ID="labelEdit" style="display: none" runat="server" />
        <asp:Label ID="labelSet" style="display: none" runat="server" />
        <asp:Literal ID="litTable" runat="server" />
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
