<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Alarms.AlarmHistory01" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="toolBar" runat="server" NextVisible="true" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="FilterArea" runat="server">
    <asp:Literal ID="jsDateTimePickerDictionaries" runat="server" />
    <asp:Literal ID="jsDateTimePickerFromDate" runat="server" />
    <asp:Literal ID="jsDateTimePickerToDate" runat="server" />
    <h6><asp:Label ID="labelTimeIntervals" runat="server" /></h6>
    <table class="timespans">
        <tr>
            <td>
                <asp:RadioButton ID="radioButtonQuick" runat="server" GroupName="TimeSelectionRadio" />
                <asp:Label ID="labelRadioButtonQuick" runat="server" />
                <table id="tableQuickSelection"><tr><td><asp:DropDownList ID="dropDownListIntervalTypes" runat="server" /></td></tr></table>
            </td>
        </tr>
        <tr>
            <td>
                <asp:RadioButton ID="radioButtonCustom" runat="server" GroupName="TimeSelectionRadio" />
                <asp:Label ID="labelRadioButtonCustom" runat="server" />
                <table id="tableCustomSelection" class="datetimefromto">
                    <tr><td><h6><asp:Label ID="labelDateTimeFrom" runat="server" /></h6><asp:TextBox ID="textBoxFromDate" runat="server" /></td></tr>
                    <tr><td><h6><asp:Label ID="labelDateTimeTo" runat="server" /></h6><asp:TextBox ID="textBoxToDate" runat="server" /></td></tr>
                </table>
            </td>
        </tr>
    </table>
    <asp:CheckBox ID="checkBoxViewSuppressedToo" runat="server" />
</asp:Content>
