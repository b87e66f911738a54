<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupFilterSubsidiary" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<div id="popUpFiltersSub" class="modalPopup" style="display: none;">
    <h5 ID="headerFiltersSub" runat="server"></h5>
    <gm:GeneralMessage ID="warningParametersMessage" runat="server" />
    <asp:DropDownList ID="dropDownListCultures" runat="server" />
    <ul class="resourceSelector">
        <li><asp:Literal ID="resource_selector_type_analogSub" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_digitalSub" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_statusSub" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_alarmSub" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_parameterSub" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_commandSub" runat="server" /></li>
    </ul>
    <asp:Literal ID="javascriptArrays" runat="server" />
    <p>
        <a ID="btnPopUpFiltersCopyFromDefaultSub" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersCopyFromDeviceSub" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersSaveSub" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersExitSub" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersCloseSub" runat="server" href="#"></a>
    </p>
</div>
