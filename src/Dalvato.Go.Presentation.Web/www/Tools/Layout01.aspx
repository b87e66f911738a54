<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Layout01" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="ContentScript" ContentPlaceHolderID="ScriptArea" runat="server">
    <script type="text/javascript">
        function deviceSelected(layout, coordinates) {
            window.location.href = '/Tools/Layout02.aspx?layoutId=' + layout + '&amp;device=' + coordinates;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="toolBar" LayoutListVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage" ExtraCssClass="actionstop" runat="server" />
    <div id="boxLayoutListFrame">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordList">
                    <blockquote id="boxLayoutList" class="list">
                        <h5 ID="LayoutListTitle" runat="server"></h5>
                        <asp:Literal ID="layoutList" runat="server" />
                    </blockquote>
                </td>
            </tr>
        </table>
        <asp:HiddenField ID="layoutCurrentlySelected" runat="server" />
        <asp:HiddenField ID="deviceCurrentlySelected" runat="server" />
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
