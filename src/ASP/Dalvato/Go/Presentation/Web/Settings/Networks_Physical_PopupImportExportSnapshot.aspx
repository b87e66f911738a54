<%@ Page Language="C#" MasterPageFile="~/WorkingArea.master" AutoEventWireup="true" CodeBehind="Networks_Physical_PopupImportExportSnapshot.aspx.cs" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupImportExportSnapshot" ClientIDMode="Static" EnableEventValidation="false" %>
<%@ Register Assembly="Dalvato.Go.Frontend.Web" Namespace="Dalvato.Go.Presentation.Web.UC" TagPrefix="go" %>
<%@ Register Src="~/UC/GeneralMessage.ascx" TagPrefix="uc" TagName="GeneralMessage" %>
<%@ Register Src="~/UC/Upload/UploadFileControl.ascx" TagPrefix="uc" TagName="UploadFileControl" %>
<%@ Register Src="~/UC/PageTitle.ascx" TagPrefix="uc" TagName="PageTitle" %>

<asp:Content ID="ScriptArea1" ContentPlaceHolderID="ScriptArea" runat="server">
    <script language="JavaScript" type="text/JavaScript" src="/script/dropzone/dropzone.min.js"></script>
</asp:Content>


<asp:Content ID="SccArea1" ContentPlaceHolderID="CssArea" runat="server">
    <link rel="stylesheet" href="/script/dropzone/basic.min.css" type="text/css" media="screen" />
    <link rel="stylesheet" href="/script/dropzone/dropzone.min.css" type="text/css" media="screen" />
</asp:Content>

<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">

     <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->
    <div id="pnlWrapperGenericPopup" style="padding:0">
        <!--&nbsp;-->
    </div>

     <style type="text/css">

         .generalmessage {
             margin: 5px 30px 0px 10px;
         }

        #workingArea {
            margin : 0;
            overflow: hidden;
        }

         #workingArea .wkaWrapperArea.showToolbar .wkaToolbarArea {
             position: fixed;
             z-index:100;
             width: 100%;
             height: 50px;
             padding: 0px;
             margin: 0px;
         }

         #workingArea .wkaWrapperArea.showToolbar .wkaContentArea {
             padding-top:40px;
         }

          .inputArea {
            padding-left:10px;
            position:fixed;
            z-index:100;
            width:100%;
            background-color:white;
            /* border-bottom: 1px solid #CCCCCC; */
        }

         .scrollableContent {
             padding-top:145px;
             padding-right: 28px;
         }

         .dosome a {
             float:left;
         }

             .dosome a.watPopupClose {
                 float: right;
             }

         #HeaderLabelWaitMessage {
            display: inline;
            padding-left: 30px;
         }

     </style>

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
           <go:LinkButton ID="LinkButtonDownloadSnapshotFile" runat="server" CssClass="watTakeSnapshot" OnClick="LinkButtonDownloadSnapshotFile_Click" /> 
           <go:LinkButton ID="LinkButtonDownloadOfflineNetwork" runat="server" CssClass="watTakeSnapshot" OnClick="LinkButtonDownloadOfflineNetwork_Click" /> 
           <go:LinkButton ID="ilbClose" runat="server" CssClass="watPopupClose" OnClick="ilbClose_Click" />
        </td>
        <td class="gonext"></td>
    </tr>
</table>

</asp:Content>



<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">

     <asp:Literal ID="LiteralJsStartupData" runat="server" />

    <script language="JavaScript" type="text/JavaScript">
       //<![CDATA[

            window.addEvent('domready', function () {
                networkExt.gridExtEditDevice.initialize();
            });

            var networkExt = networkExt || {};

            networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN

                // Private Fields 
                var _panelWaitMessage = null;
                var _linkButtonDownloadSnapshotFile = null;
                var _linkButtonDownloadOfflineNetwork = null;
                var _linkButtonClose = null;

                // initial state
                var STATE_INITIAL = "initial";

                // when operation in progress
                var STATE_OPERATION_IN_PROGRESS = "operation_in_progress";

                var _state = STATE_INITIAL; // initial state

                return {
                    initialize: initialize,
                }

                function initialize() { 
                    _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');  
                    _linkButtonClose = document.getElement('td.dosome a.watPopupClose');
                    _linkButtonDownloadSnapshotFile = document.getElement('td.dosome a#LinkButtonDownloadSnapshotFile');
                    _linkButtonDownloadOfflineNetwork = document.getElement('td.dosome a#LinkButtonDownloadOfflineNetwork');
                
                    wireToolbarEvent(); 

                    setStateByUserInput();
                    setVisibilityByState();
                }

                // EVENT WIRING 

                function wireToolbarEvent()
                { 
                    if (_linkButtonClose) {
                        _linkButtonClose.addEvent('click', onClosePopup);
                        _linkButtonClose.onclick = function () { return false; };
                    }
                } 

                // FUNCTION THAT RESPONDS TO WIRED EVENTS

                function onClosePopup(item) {
                    // the same command (explained) is injected via server side in generic popup control
                    // this approach is the best because we skip one postback but we reload interely the parent page
                    // so the parent page is anyway refreshed!!!
                    window.parent.location = window.parent.location;
                }

                // UI STATE MACHINE CONTROLLER

                function setStateByUserInput() {
                    _state = STATE_INITIAL;
                }

                function setVisibilityByState()
                {
                    switch (_state)
                    {
                        case STATE_INITIAL:

                            _panelWaitMessage.setStyle('display', 'none');
                            _linkButtonClose.setStyle('display', '');
                            _linkButtonDownloadSnapshotFile.setStyle('display', '');
                            _linkButtonDownloadOfflineNetwork.setStyle('display', '');
                            break;
                        case STATE_OPERATION_IN_PROGRESS:

                            _panelWaitMessage.setStyle('display', '');
                            _linkButtonClose.setStyle('display', 'none');
                            _linkButtonDownloadSnapshotFile.setStyle('display', 'none');
                            _linkButtonDownloadOfflineNetwork.setStyle('display', '');
                    }
                }

                // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS

                function disableAllBeforePostback()
                {
                    // readonly all! no care of rollback from his action because of the following post-back
                    // we use readonly instead of disabled because disabled input are not posted back
                    $$('input').set('readonly', 'readonly');

                    _state = STATE_OPERATION_IN_PROGRESS;
                    setVisibilityByState();
                }

            })(); // networkExt.gridExt END

       //]]>
     </script>

    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <asp:Literal ID="jsPlaceHolder" runat="server" />

    <div id="inputAreaTemplateUpload" class="inputArea">

        <uc:GeneralMessage ID="GeneralMessage1" runat="server" ExtraCssClass="actionfeedback" />

    </div>
        <div id="box">
            <table class="wkaDataEntry" style="padding-right: 20px;padding-bottom: 10px;padding-top: 10px;">
                <tr>
                    <td class="wdeRecordDetail">
                        <blockquote class="detail">
                            <h5>
                                <asp:Literal ID="literalBoxSelectTemplate" runat="server" />
                            </h5>
                            <table id="panel">
                                <uc:UploadFileControl ID="uploadNaming" runat="server" />
                                <asp:Literal ID="litNaming" runat="server" />
                                <tr id="tdSelectTemplate" runat="server">
                                    <td></td>
                                    <td>
                                        <asp:Literal ID="litTemplate" runat="server" />
                                    </td>
                                    <td>
                                        <asp:DropDownList ID="DDLTemplates" runat="server" />
                                    </td>
                                    <td></td>
                                </tr>
                            </table>
                        </blockquote>
                    </td>
                </tr>
             </table>
        </div>
    </div>

</asp:Content>


<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <uc:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
