/*
 * Builds the network discovery settings page on top of a base page class and the WorkingArea
 * master. Four content templates fill the master's ToolbarArea, ContentArea, SubtabsArea and
 * PageTitleArea regions with user controls, a style block and a client script. The constructor
 * records the page's file dependencies once per type, and FrameworkInitialize attaches them after
 * building the tree. The script turns each address-selection table body into a grid of checkboxes,
 * colors cells by device presence and scan need, and writes the selected addresses and their count
 * into inputs named per network.
 */
namespace ASP {
    
    // ~\Settings\Networks_Discover_01.aspx
    public class settings_networks_discover_01_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Discover_01, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Shared by every instance of the page type. It stays false until the first constructor
        /// run has stored the dependency list; later constructors see true and skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list returned by GetWrappedFileDependencies. The
        /// constructor sets it once, and every FrameworkInitialize passes the same object to
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_networks_discover_01_aspx() {
            string[] dependencies;
            // The app-relative path is set on every instance, outside the one-time dependency
            // setup below.
            this.AppRelativeVirtualPath = "~/Settings/Networks_Discover_01.aspx";
            // Only the first constructed instance builds the list. Every later one finds the flag
            // set and goes straight past.
            if ((ASP.settings_networks_discover_01_aspx.@__initialized == false)) {
                // The array length must equal the ten indexes filled below. Adding an eleventh
                // assignment without growing the array throws IndexOutOfRangeException.
                dependencies = new string[10];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/MngLevSub.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[4] = "~/UC/NetworkGridControl.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/PageTitle.ascx";
                dependencies[7] = "~/UC/WebApiStats.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                // The page's own markup file is in the same list as the controls and the master,
                // so it is part of the one dependency set.
                dependencies[9] = "~/Settings/Networks_Discover_01.aspx";
                // The flag is raised only after this store, so the flag never reports done while
                // the field is still unset.
                ASP.settings_networks_discover_01_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_networks_discover_01_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile. The direct cast throws
        /// InvalidCastException if the context holds a profile of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives the page the current application object typed as global_asax, through a direct
        /// cast of Context.ApplicationInstance.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the toolbar for ToolbarArea and stores it in ToolBar1 before initialization, so
        /// page code can reach it. It then turns on the Next button and four grid command flags.
        /// Those flags' names match the select and unselect actions handled by the script in
        /// ContentArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            ASP.uc_toolbar_ascx @__ctrl;
            @__ctrl = new ASP.uc_toolbar_ascx();
            this.ToolBar1 = @__ctrl;
            // Binding to this.Page comes after the field assignment and before the ID and flags
            // are set, so the control is attached to the page while it is configured.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            @__ctrl.NextVisible = true;
            @__ctrl.GridManageInterfacesVisible = true;
            // The script's current-site and scan-needed handlers first clear every checkbox. They
            // then check only the cells whose cell-device-present or cell-device-scan-required
            // class was set by the last refresh, so they select by the coloring already shown.
            // Select-all instead checks every row and cell checkbox in all grids without clearing.
            @__ctrl.GridSelectForScanAllDevicesFromCurrentSiteVisible = true;
            @__ctrl.GridSelectForScanAllDevicesThatRequireScanVisible = true;
            @__ctrl.GridUnselectForScanAllAddressesVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ToolbarArea with the toolbar control between whitespace literals, followed by a
        /// style block for the address grids built by the ContentArea script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            // The toolbar is added before the style block, so its markup renders first in
            // ToolbarArea.
            @__parser.AddParsedSubObject(this.@__BuildControlToolBar1());
            // The three single-state cell rules in the marked block share the same specificity, so
            // their order decides ties. A cell with both cell-device-present and
            // cell-device-scan-required shows #df0d22 because that rule comes later. cell-selected
            // comes after both, so it wins over either. A cell that is both selected and present
            // matches the two-class rule, which is more specific, and shows #ffd700 whatever else
            // applies. Moving the first three rules would change which state is visible.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

    <style type=""text/css"">

        .wrpSuperGridNetworkTable table tbody td input[type='checkbox'] {
            width: auto; /* reset of wrpSuperGridNetworkTable  */
        }

        
        .tableAddressSelection, .wrpSuperGridNetworkTable table.tableAddressSelection {
            
            margin-top: 10px;
            border-top: 1px solid #AAAAAA;
            border-left: 1px solid #AAAAAA;

            /* float:right; */
            margin: auto;
            width: auto;
        }

        .tableBodyAddressSelection {
            
        }
         
        .tableBodyAddressSelection td {
            padding: 2px;
            text-align: center;
            height: 15px;
            font-size: 10px;
            vertical-align: middle;
            white-space: nowrap;
            background-color: #E4E4E4;
            border-bottom: 1px solid #AAAAAA;
            border-right: 1px solid #AAAAAA;
        }
         
           
            /* ORDER IS IMPORTANT BEGIN */
            .tableBodyAddressSelection td.cell-device-present {
                background-color:#666666;
            }

            .tableBodyAddressSelection td.cell-device-scan-required {
                background-color:#df0d22;
            }

             .tableBodyAddressSelection td.cell-selected {
                background-color:#FFFF99;
            }

            .tableBodyAddressSelection td.cell-selected.cell-device-present {
                background-color:#ffd700;
            }
            /* ORDER IS IMPORTANT END */

        /* .wrpSuperGridNetworkTable tbody.tableBodyAddressSelection th */
        .tableBodyAddressSelection th {
            padding: 2px;
            text-align: center;
            height: 15px;
            font-size: 9px;
            color: #333333;
            background-color: #99CCFF;
            border-bottom: 1px solid #AAAAAA;
            border-right: 1px solid #AAAAAA;
        }

        /* .wrpSuperGridNetworkTable tbody.tableBodyAddressSelection.tableBodyAddressSelection tr.address-selection-row th div.row-header-label */
        .tableBodyAddressSelection tr.address-selection-row th div.row-header-label
         {
                    float: right;
                    margin-top: 5px;
                    margin-left: 10px;
                    margin-right: 10px;
         }


        .select-all-grid-command {
            background-image : url('/media/img/Common/Grid/ListChecked.png');
            border: 1px solid black;
            background-color: red;
            height: 10px;
            width: 30px;
            float:right;
            margin-left: 5px;
            margin-right: 5px;
            cursor:pointer;
        }

    </style>

"));
        }
        
        /// <summary>
        /// Creates the Literal named LiteralJsStartupData, stores it in the page field and makes
        /// this page its template control. Nothing is assigned to its Text here, so whatever it
        /// renders comes from page code that runs later.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlLiteralJsStartupData() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.LiteralJsStartupData = @__ctrl;
            // TemplateControl is set directly because a plain Literal is not set up through
            // InitializeAsUserControl as the user controls are.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the message control for ContentArea with its Type preset to Good. Page code
        /// reaches it through GeneralMessage1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx @__ctrl;
            @__ctrl = new ASP.uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            @__ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Good;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the network grid control, stores it in NetworksGrid1 and binds it to the page.
        /// No properties are preset, so all of its configuration is left to page code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            ASP.uc_networkgridcontrol_ascx @__ctrl;
            @__ctrl = new ASP.uc_networkgridcontrol_ascx();
            this.NetworksGrid1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "NetworksGrid1";
            return @__ctrl;
        }
        
        /// <summary>
        /// The script's refresh routine rebuilds one grid's state from scratch. It keeps the
        /// devices whose tooltip starts with the network id plus a dot. For each cell it clears the
        /// three state classes, marks it present or scan-required if any kept tooltip contains its
        /// data-id, and marks it selected if checked. With id '1' and tooltip '1.00:01 modelxyz',
        /// cell '00:01' is present and titled '00:01 modelxyz'. Checked '00:01' and '00:02' give
        /// '00:01, 00:02' and count 2 in #selectedaddressforscan1 and #selecteddevicecountforscan1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            // Children are appended through IParserAccessor, so they keep the order of the calls
            // below: Literal, script, message control, grid.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

      "));
            // The Literal comes before the script, so any text it holds renders ahead of it. A
            // global startUpData with interfaceInfoList and localizedStrings must exist by the
            // time domready fires, since both grid building and refreshing read it.
            @__parser.AddParsedSubObject(this.@__BuildControlLiteralJsStartupData());
            // On domready the script finds the toolbar links by class inside td.dosome and wires
            // only those it finds. Returning false from onclick stops their navigation. For each
            // .tableBodyAddressSelection it reads data-networkid and finds that entry in
            // interfaceInfoList. It appends a label row, a header row from lowAddressList, and one
            // row per familyAddressList value, each holding a row checkbox and one checkbox per
            // column. Each cell checkbox has data-id 'row:column', for example '00:01'. A row
            // checkbox copies its state to the whole row, and after each click that table body is
            // refreshed. After each refresh, a row checkbox ends up checked only if every cell in
            // that row is checked.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

    <script language=""JavaScript"" type=""text/JavaScript"">
       //<![CDATA[

            window.addEvent('domready', function () {
                networkExt.gridExtEditScanRange.initialize();
            });

            var networkExt = networkExt || {};

            networkExt.gridExtEditScanRange = (function () {  // networkExt.gridExtEditScanRange BEGIN

                // Private Fields  
                var _linkButtonSelectAll = null;
                var _linkButtonUnselectAll = null;
                var _linkButtonSelectForScanAllDevicesFromCurrentSite = null;
                var _linkSelectForScanAllDevicesThatRequireScan = null;
                    
                 
                // initial state: whe are in first page and section to proceed to second page are incomplete
                var STATE_INITIAL = ""initial"";
                 
                var _state = STATE_INITIAL; // initial state

                return {
                    initialize: initialize,
                }

                function initialize() { 
                    _linkButtonSelectAll = document.getElement('td.dosome a.watSelectForScanAllAddresses');
                    _linkButtonUnselectAll = document.getElement('td.dosome a.watUnselectForScanAllAddresses');

                    _linkButtonSelectForScanAllDevicesFromCurrentSite = document.getElement('td.dosome a.watSelectForScanAllDevicesFromCurrentSite');
                    _linkSelectForScanAllDevicesThatRequireScan = document.getElement('td.dosome a.watSelectForScanAllDevicesThatRequireScan');

                    wireToolbarEvent();
                      
                    fillAddressTableAndWireEventsMultiple();
                }

                // EVENT WIRING 

                function wireToolbarEvent()
                { 
                    if (_linkButtonSelectAll) {
                        _linkButtonSelectAll.addEvent('click', selectAllDevices );
                        _linkButtonSelectAll.onclick = function () { return false; };
                    }

                    if (_linkButtonUnselectAll) {
                        _linkButtonUnselectAll.addEvent('click', unselectAllDevices );
                        _linkButtonUnselectAll.onclick = function () { return false; };
                    }

                    if (_linkButtonSelectForScanAllDevicesFromCurrentSite) {
                        _linkButtonSelectForScanAllDevicesFromCurrentSite.addEvent('click', selectDeviceOfCurrentNetworkAll );
                        _linkButtonSelectForScanAllDevicesFromCurrentSite.onclick = function () { return false; };
                    }

                    if (_linkSelectForScanAllDevicesThatRequireScan) {
                        _linkSelectForScanAllDevicesThatRequireScan.addEvent('click', selectDevicesOfCurrentNetworkThatNeedScan);
                        _linkSelectForScanAllDevicesThatRequireScan.onclick = function () { return false; };
                    }
                     
                     
                }

                function fillAddressTableAndWireEventsMultiple() {
                    var tableBodyAddressSelectionAllRows = $$('.tableBodyAddressSelection');

                    tableBodyAddressSelectionAllRows.forEach(
                        function (tableBody) {
                            fillAddressTableAndWireEvents(tableBody);
                            refreshGridCellsBackgound(tableBody);
                    });
                }

                function fillAddressTableAndWireEvents(tableBodyAddressSelection) {
                    // top row with lables

                    var interfaceId = tableBodyAddressSelection.get('data-networkid');

                    var topRowEl = new Element('tr', {
                        'class': 'address-selection-header',
                    });

                    // a sigle item on the upper left corner
                    var firstColumnTopEl = new Element('th', {
                        html: startUpData.localizedStrings['family'],
                    });
                    firstColumnTopEl.inject(topRowEl);

                     var otherColumnsTopEl = new Element('th', {
                        html: startUpData.localizedStrings['address'],
                        colspan: 20, // better bigger
                    });
                    otherColumnsTopEl.inject(topRowEl);

                    topRowEl.inject(tableBodyAddressSelection);

                    // header row with adress number

                    var headerRowEl = new Element('tr', {
                        'class': 'address-selection-header',
                    });

                    // a sigle item on the upper left corner
                    var firstColumnHeaderEl = new Element('th', {
                        html: '',
                    });
                    firstColumnHeaderEl.inject(headerRowEl);

                    var interfaceInfo = getInterfaceInfo(interfaceId);
                    var lowAddressList = interfaceInfo.lowAddressList;

                    lowAddressList.each(function (address) {

                        var columnHeaderEl = new Element('th', {
                            html: '' + address,
                        });
                        columnHeaderEl.inject(headerRowEl);

                    });

                    headerRowEl.inject(tableBodyAddressSelection);

                    // other rows

                    var interfaceInfo = getInterfaceInfo(interfaceId);
                    var familyAddressList = interfaceInfo.familyAddressList;

                    familyAddressList.each(function (rowIndex) {
                        var rowEl = new Element('tr', {
                            'class': 'address-selection-row',
                        });

                        // row header special cell

                        var rowHeader = new Element('th', {});
                        var rowHeaderContainer = new Element('div', {});
                        rowHeaderContainer.inject(rowHeader);

                        var labelForRowHeader = new Element('div', {
                            html: ' ' + rowIndex + ' ',
                            'class': 'row-header-label'
                        });

                        labelForRowHeader.inject(rowHeaderContainer);

                        var chkForRowEl = new Element('input', {
                            type: 'checkbox',
                            events: {
                                click: function () {
                                    var rowToToggle = $(this).getParents('tr')[0];
                                    taggleAllCellsOfTheRow(rowToToggle);
                                    var tableBodyParent = $(this).getParents('.tableBodyAddressSelection')[0];
                                    refreshGridCellsBackgound(tableBodyParent);
                                    // setStateByUserInput();
                                    // setVisibilityByState();
                                }
                            },
                        });

                        chkForRowEl.inject(rowHeaderContainer);

                        rowHeader.inject(rowEl);

                        // other cells

                        lowAddressList.each(function (columnIndex) {
                            var tdEl = new Element('td', {
                                // title: rowIndex + ':' + columnIndex  // do not need toolpit is set on refreshGridCellsBackgound
                            });

                            var chkEl = new Element('input', {
                                type: 'checkbox',
                                'data-id': rowIndex + ':' + columnIndex,
                                events: {
                                    click: function () {
                                        var tableBodyParent = $(this).getParents('.tableBodyAddressSelection')[0];
                                        refreshGridCellsBackgound(tableBodyParent);
                                        // setStateByUserInput();
                                        // setVisibilityByState();
                                    }
                                },
                            });

                            chkEl.inject(tdEl);
                            tdEl.inject(rowEl);
                        }); // lowAddressList.each(


                        rowEl.inject(tableBodyAddressSelection);

                    }); // familyAddressList.each(
                }

                function selectAllDevices() {
                    $$('.address-selection-row input[type=""checkbox""]').each(function (item) {
                        item.checked = true;
                    });

                    refreshGridCellsBackgoundForAllGrids();
                }

                function unselectAllDevices() {
                    cleanItemSelectedInGrid();

                    refreshGridCellsBackgoundForAllGrids();
                }

                function selectDeviceOfCurrentNetworkAll() {
                    cleanItemSelectedInGrid();

                    $$('.cell-device-present input[type=""checkbox""]').each(function(item) {
                        item.checked = true;
                    });

                    refreshGridCellsBackgoundForAllGrids();
                }

                function selectDevicesOfCurrentNetworkThatNeedScan() {
                    cleanItemSelectedInGrid();

                    $$('.cell-device-scan-required input[type=""checkbox""]').each(function(item) {
                        item.checked = true;
                    });

                    refreshGridCellsBackgoundForAllGrids();
                }

                function taggleAllCellsOfTheRow(rowToToggle) {
                    var thOfTheRow = rowToToggle.getElement('th');
                    var checkboxInsideThOfTheRow = thOfTheRow.getElement('input');

                    var isChecked = checkboxInsideThOfTheRow.checked;

                    rowToToggle.getElements('td').each(
                        function (tdItem) {
                            var tdItemElement = $(tdItem);
                            var inputElement = tdItemElement.getElement('input');
                            inputElement.checked = isChecked;
                        }
                    );
                }

                function refreshGridCellsBackgoundForAllGrids() {
                    var tableBodyAddressSelectionAllRows = $$('.tableBodyAddressSelection');

                    tableBodyAddressSelectionAllRows.forEach(
                        function (tableBody) {
                            refreshGridCellsBackgound(tableBody);
                    });
                }

                function refreshGridCellsBackgound(tableBody) {

                    var interfaceId = tableBody.get('data-networkid');
                    var interfaceSelectedStringLength = interfaceId.length;

                    var interfaceInfo = getInterfaceInfo(interfaceId);
                    var existingDevices = interfaceInfo.existingDevices;
                     
                    var tooltipOfInterfaceList = [];
                    var scanRequiredDeviceAddressList = [];
                    existingDevices.each(function (existingDevice) {
                        if (interfaceId + '.' == existingDevice.tooltip.substring(0, interfaceSelectedStringLength + 1)) {
                            tooltipOfInterfaceList.push(existingDevice.tooltip);
                            if (existingDevice.scanRequired)
                                scanRequiredDeviceAddressList.push(existingDevice.tooltip);
                        }
                    });

                    var addressSelectedText = '';
                    var addressSelectedTextForView = '';
                    var selectedDeviceCount = 0;

                    $(tableBody).getElements('tr.address-selection-row').each( // each row begin

                        function (trItem) {

                            var headerCellOfTheRow = $(trItem).getElement('th');
                            var checkboxInHeaderCellOfTheRow = headerCellOfTheRow.getElement('input');
                            var someNotSelectedInRow = false;

                            var cellsOfTheRow = $(trItem).getElements('td');

                            cellsOfTheRow.each( // each cell begin

                                function (tdItem) {
                                    var tdItemElement = $(tdItem);
                                    var inputElement = tdItemElement.getElement('input');
                                    var address = inputElement.get('data-id');

                                    tdItemElement.removeClass('cell-selected');
                                    tdItemElement.removeClass('cell-device-present');
                                    tdItemElement.removeClass('cell-device-scan-required');
                                    tdItemElement.title = address;

                                    var tooltipOfExistingDeviceFound = null;
                                    tooltipOfInterfaceList.forEach(function (a) {
                                        if (a.indexOf(address) > -1) {
                                            tooltipOfExistingDeviceFound = a.substring(interfaceSelectedStringLength + 1); // in ""1.00:01 modelxyz"" removes ""1.""
                                        }
                                    });

                                    var scanRequiredDeviceProperty= false;
                                    scanRequiredDeviceAddressList.forEach(function (a) {
                                        if (a.indexOf(address) > -1) {
                                            scanRequiredDeviceProperty = true;
                                        }
                                    });

                                    if (tooltipOfExistingDeviceFound) {
                                        tdItemElement.addClass('cell-device-present');
                                        tdItemElement.title = tooltipOfExistingDeviceFound;
                                    }

                                    if (scanRequiredDeviceProperty) {
                                        tdItemElement.addClass('cell-device-scan-required');
                                    }

                                    if (inputElement.checked) {
                                        if (addressSelectedText) {
                                            addressSelectedText = addressSelectedText + ', ' + address;
                                            addressSelectedTextForView = addressSelectedTextForView + '  ' + address;
                                        }
                                        else {
                                            addressSelectedText = address; // first item of the list
                                            addressSelectedTextForView = address;
                                        }

                                        tdItemElement.title = tdItemElement.title;
                                        tdItemElement.addClass('cell-selected');

                                        selectedDeviceCount++; 
                                    }
                                    else {
                                        someNotSelectedInRow = true;
                                          
                                    }
                                }

                            ); // each cell end

                            checkboxInHeaderCellOfTheRow.checked = !someNotSelectedInRow;

                        } // function (trItem)

                    ); // each row end

                    // _textboxAllAddressesSelected.set('value', addressSelectedTextForView);
                    // var hiddenSelected = $('HiddenTextBoxAllAddressesSelected');
                    // hiddenSelected.set('value', addressSelectedText);
                    var textBoxSelectedAddress = document.getElement('#selectedaddressforscan' + interfaceId);
                    var textBoxSelectedDeviceCount = document.getElement('#selecteddevicecountforscan' + interfaceId);
                    textBoxSelectedAddress.set('value', addressSelectedText);
                    textBoxSelectedDeviceCount.set('value', selectedDeviceCount);

                }

                /*
                function getItemSelectedInGrid() {
                    var itemToReturn = null;

                    $$('.device-to-select-row').each(function (item) {
                        var itemElement = $(item);
                        if (itemElement.hasClass('device-to-select-selected')) {
                            itemToReturn = itemElement;
                        }
                    });

                    return itemToReturn;
                }
                */

                function cleanItemSelectedInGrid() {
                    $$('.address-selection-row input[type=""checkbox""]').each(function (item) {
                        item.checked = false;
                    });

                    // _hiddenTextboxSelectedDriverId.set('value', '');
                }

                function getInterfaceInfo(interfaceId)
                {  
                    for (var i = 0; i < startUpData.interfaceInfoList.length; i++) {
                        if (startUpData.interfaceInfoList[i].interfaceId == interfaceId) {
                            return startUpData.interfaceInfoList[i];
                        }
                    }

                    return null;
                }
                   
            })(); // networkExt.gridExtEditScanRange END

        //]]>

     </script>

    "));
            @__parser.AddParsedSubObject(this.@__BuildControlGeneralMessage1());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            // The grid comes last in ContentArea. Because the script waits for domready, the
            // grid's markup is already parsed when the script searches for address tables.
            @__parser.AddParsedSubObject(this.@__BuildControlNetworksGrid1());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Creates the networks sub-tab menu for SubtabsArea and keeps it in SubtabMenuNetworks1.
        /// Only its ID is set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_subtabmenunetworks_ascx @__BuildControlSubtabMenuNetworks1() {
            ASP.uc_subtabmenunetworks_ascx @__ctrl;
            @__ctrl = new ASP.uc_subtabmenunetworks_ascx();
            this.SubtabMenuNetworks1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuNetworks1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills SubtabsArea with the sub-tab menu between whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            @__parser.AddParsedSubObject(this.@__BuildControlSubtabMenuNetworks1());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Creates the title control for PageTitleArea and keeps it in PageTitle1. No properties
        /// are preset here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx @__ctrl;
            @__ctrl = new ASP.uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills PageTitleArea with the title control between whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            @__parser.AddParsedSubObject(this.@__BuildControlPageTitle1());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Sets the master page, initializes culture, then registers one template per master region
        /// by name. The templates are only registered here. Their build methods run when the master
        /// instantiates them, so fields such as ToolBar1 and NetworksGrid1 stay unset until then.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.settings_networks_discover_01_aspx @__ctrl) {
            // Set before the templates are added. Each region name passed to AddContentTemplate
            // must match a ContentPlaceHolder ID in WorkingArea.master.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // InitializeCulture runs here, ahead of template registration and before any control
            // of this page is created.
            this.InitializeCulture();
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // These three literals hold only the line breaks found between the page's top-level
            // blocks.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Runs base setup, builds the tree, attaches the shared dependency list and enables
        /// request validation, in that order. The dependency list comes from the static field, so
        /// every request attaches the same object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_networks_discover_01_aspx.@__fileDependencies);
            // Marks the request for validation. Later reads of form, query string or cookie values
            // are checked, and input that fails the check throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same constant on every call, so every instance of this page reports one type
        /// hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 673216800;
        }
        
        /// <summary>
        /// Passes the request straight to the base handler, where the page life cycle runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
