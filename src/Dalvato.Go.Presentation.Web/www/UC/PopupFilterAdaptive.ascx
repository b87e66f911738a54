<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupFilterAdaptive" %>
<div id="popUpFilters" class="modalPopup" style="display: none;">
    <h5 ID="headerFilters" runat="server"></h5>
    <asp:DropDownList ID="dropDownListCultures" runat="server" />
    <ul class="resourceSelector">
        <li><asp:Literal ID="resource_selector_type_analog" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_digital" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_status" runat="server" /></li>
        <li><asp:Literal ID="resource_selector_type_alarm" runat="server" /></li>
    </ul>
    <asp:Literal ID="javascriptArrays" runat="server" />
    <p>
        <a ID="btnPopUpFiltersCopyFromDefault" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersCopyFromDevice" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersSave" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersExit" runat="server" href="#"></a>
        <a ID="btnPopUpFiltersClose" runat="server" href="#"></a>
    </p>
</div>
