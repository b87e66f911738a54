<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PopupStartStop" %>
<div id="bqStartStopAcquisitions" runat="server" class="popupStartStop">
    <h3><asp:Label ID="dataAcquisitionTitle" runat="server" /></h3>
    <p><asp:Button ID="dataAcquisitionStartStop" runat="server" OnClick="dataAcquisitionStartStop_Click" /></p>
    <p><asp:Label ID="dataAcquisitionStatusLabel" runat="server" />: <span><asp:Literal ID="dataAcquisitionStatusText" runat="server" /></span></p>
    <p>
        <asp:Label ID="restartAfterLabel" runat="server" Visible="false" />
        <asp:TextBox ID="textMinutes" runat="server" Visible="false" />
        <asp:Label ID="minutesLabel" runat="server" Visible="false" />
    </p>
</div>
<asp:CheckBox ID="InvisibleCheckboxToShowStartStopPopup" runat="server" style="display:none" />
<asp:Literal ID="LiteralShowStartStopPopupFromToolbarClick" runat="server" EnableViewState="true" />
