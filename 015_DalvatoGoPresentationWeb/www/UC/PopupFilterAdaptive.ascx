<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupFilterAdaptive" %>
<asp:Literal ID="javascriptArrays" runat="server" />
<h1 ID="headerFilters" runat="server" />
<asp:DropDownList ID="dropDownListCultures" AutoPostBack="false" class="adaptiveFilterPopupCultureDdl" runat="server" />
<asp:Literal ID="resource_selector_type_analog" runat="server" />
<asp:Literal ID="resource_selector_type_digital" runat="server" />
<asp:Literal ID="resource_selector_type_status" runat="server" />
<asp:Literal ID="resource_selector_type_alarm" runat="server" />
<a ID="btnPopUpFiltersSave" class="modalToolbarButton modalButtonSave" runat="server" />
<a ID="btnPopUpFiltersClose" class="modalToolbarButton modalButtonCancel" runat="server" />
<a ID="btnPopUpFiltersExit" class="modalToolbarButton modalButtonExit" runat="server" />
<a ID="btnPopUpFiltersCopyFromDefault" class="modalToolbarButton modalButtonCopyFromDefault" runat="server" />
<a ID="btnPopUpFiltersCopyFromDevice" class="modalToolbarButton modalButtonCopyFromDevice" runat="server" />
