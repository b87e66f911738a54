<%@ Page Language="C#" MasterPageFile="~/WorkingArea.master" ClientIDMode="Static" CodeBehind="Networks_Offline_DiscoverResult.aspx.cs" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_DiscoverResult" %>
<%@ Register Src="~/UC/GeneralMessage.ascx" TagName="GeneralMessage" TagPrefix="uc1" %>
<%@ Register Src="~/UC/NetworkGridControl.ascx" TagName="NetworkGridControl" TagPrefix="uc1" %>
<%@ Register Src="~/UC/PageTitle.ascx" TagName="PageTitle" TagPrefix="uc1" %>

<asp:Content ID="Script1" ContentPlaceHolderID="ScriptArea" runat="server">

</asp:Content> 

<asp:Content ID="Content2" ContentPlaceHolderID="CssArea" runat="server">  


</asp:Content>

<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    
    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->
    <div id="pnlWrapperGenericPopup" style="padding:0">
        <!--&nbsp;-->
    </div>

    <style type="text/css">
        
        #workingArea {
            margin : 0;
            overflow: hidden;
        }

         #workingArea .wkaUpdatedArea {
            display:none;
        } 
        
    </style>

   <!-- TOOLBAR TABLE -->
   <table>
        <tr>
            <td class="goprev"></td>
            <td class="dosome">
               <table id="PanelWaitMessage">
                   <tr>
                        <td><img src="../media/img/Common/Ajax/Progress1.gif" alt="" /></td>
                        <td style="text-align:left"><h4 id="HeaderLabelWaitMessage"><asp:Label ID="LabelWaitMessage" runat="server" /></h4></td>
                   </tr> 
               </table> 
               <asp:LinkButton ID="LinkButtonReturn" runat="server" CssClass="watGenericUndo" OnClick="LinkButtonReturn_Click" /> 
               <asp:LinkButton ID="LinkButtonCancel" runat="server" CssClass="watGenericUndo" /> 
            </td>
            <td class="gonext"></td>
        </tr>
    </table>

</asp:Content>

<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">

    
    <script language="JavaScript" type="text/JavaScript">
       //<![CDATA[

        window.addEvent('domready', function () {
             
            networkExt.gridExtEditDevice.initialize();

        });

        var networkExt = networkExt || {};

        networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN

            var _panelWaitMessage = null;
            var _linkButtonCancel = null;

            // initial state: whe are in first page and section to proceed to second page are incomplete
            var STATE_INITIAL = "initial";

            var STATE_SCAN_IN_PROGRESS = "operation_in_progress";

            // when operation due to user in put is in progress
            var STATE_OPERATION_IN_PROGRESS = "operation_in_progress";

            var _state = STATE_INITIAL; // initial state

            return {
                initialize: initialize,
            }

            function initialize() {

                _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');
                _linkButtonCancel = document.getElement('td.dosome a#LinkButtonCancel');
                _linkButtonReturn = document.getElement('td.dosome a#LinkButtonReturn');

                wireToolbarEvent();

                setStateByUserInput();
                setVisibilityByState(); 
            }

            // EVENT WIRING 

            function wireToolbarEvent() {
                if (_linkButtonCancel) {
                    _linkButtonCancel.addEvent('click', onCancel);
                    _linkButtonCancel.onclick = function () { return false; };
                }

            }

            // FUNCTION THAT RESPONDS TO WIRED EVENTS

            function onClosePopup(item) {
                // the same command (explained) is injected via server side in generic popup control
                // this approach is the best because we skip one postback but we reload interely the parent page
                // so the parent page is anyway refreshed!!!
                window.parent.location = window.parent.location;
            }

            function onCancel() {
                setStateByUserInput();
                setVisibilityByState();
            }

            function onReturn() {
                __doPostBack(_linkButtonReturn.id, '');
            }


            // UI STATE MACHINE CONTROLLER

            function setStateByUserInput() {


            }

            function setVisibilityByState() {
                switch (_state) {
                    case STATE_INITIAL:
                        _panelWaitMessage.setStyle('display', 'none');
                        _linkButtonCancel.setStyle('display', 'none');
                        _linkButtonReturn.setStyle('display', '');
                        break;

                    case STATE_SCAN_IN_PROGRESS:
                        _panelWaitMessage.setStyle('display', 'none');
                        _linkButtonCancel.setStyle('display', 'none');
                        _linkButtonReturn.setStyle('display', 'none');
                        break;

                    case STATE_OPERATION_IN_PROGRESS:
                        _panelWaitMessage.setStyle('display', '');
                        _linkButtonCancel.setStyle('display', '');
                        _linkButtonReturn.setStyle('display', 'none');
                        break;

                }
            }

            // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS

            // nop;

        })(); // networkExt.gridExt END

         //]]>
    </script>
      
     <uc1:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />

     <uc1:NetworkGridControl ID="NetworksGrid1" runat="server" Level2CheckedOnState="true" />

</asp:Content>

<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <uc1:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
