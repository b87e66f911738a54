namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Describe the type of data that can be shown in a column
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Values follow declaration order. Inserting or removing a member shifts the number of
        /// every later member, and any stored or compared numeric value would then mean something
        /// else.
        /// </summary>
        None,  // default

        /// <summary>
        /// Empty cell
        /// </summary>
        Empty,

        /// <summary>
        /// icon showing interface type (PC, tel, GPRS, etc.), device type, resource type
        /// </summary>
        Icon,

        /// <summary>
        /// Checkbox to select for the command
        /// </summary>
        CommandSelect,

        /// <summary>
        /// Like CommandSelect, but only one item for each group can be selected
        /// </summary>
        CommandSelectExclusive,

        /// <summary>
        /// interface name (maybe shown as hyperlink) which goes to the next level
        /// </summary>
        Level1Interface,

        /// <summary>
        /// license icon, to be checked/bought for the interface
        /// </summary>
        Level1License,

        /// <summary>
        /// pencil/wrench button, to edit the current interface
        /// </summary>
        Level1EditButton,

        /// <summary>
        /// the port (if the interface requires a port, e.g. TCP or RS485)
        /// </summary>
        Level1Port,

        /// <summary>
        /// the protocol name (e.g. TCP/IP or RS485), not visible if you are filtering by protocol
        /// </summary>
        Level1Protocol,

        /// <summary>
        /// the derived protocol name (e.g. INES_TCP, RS485, etc.), not visible if you are filtering by protocol
        /// </summary>
        Level1Profile,

        /// <summary>
        /// the combobox with all networks using the same protocol
        /// </summary>
        Level1ProfileSelect,

        /// <summary>
        /// number of devices scanned in this interface
        /// </summary>
        Level1DevicesCount,

        /// <summary>
        /// visible only with the TCP/IP protocol, shows the addresses to scan, taken from the "interface"
        /// </summary>
        Level1ScanRange,

        /// <summary>
        /// textbox with the limits for address scan, to be used only with the RS485 interface
        /// </summary>
        Level1ScanAddressMatrix,

        /// <summary>
        /// the highest alarm status
        /// </summary>
        Level1AlarmStatus,

        /// <summary>
        /// networking address of the current device
        /// </summary>
        Level2Address,

        /// <summary>
        /// tools button, to edit the device
        /// </summary>
        Level2EditButton,

        /// <summary>
        /// copy button, to copy in clipboard the address
        /// </summary>
        Level2CopyButton,

        /// <summary>
        /// eventual device name, from device itself or from GOOPERATOR
        /// </summary>
        Level2PhysicalName_never_used,

        /// <summary>
        /// eventual device name set by the GO user
        /// </summary>
        Level2LogicalName_never_used,

        /// <summary>
        /// TextBox containing the device name
        /// </summary>
        Level2LogicalNameEdit,

        /// <summary>
        /// effective device name to be displayed
        /// </summary>
        Level2CalculatedName,

        /// <summary>
        /// eventual device short name from device itself or from GOOPERATOR
        /// </summary>
        Level2PhysicalShortName_aka_model,

        /// <summary>
        /// eventual device short name set by the GO user
        /// </summary>
        Level2LogicalShortName_never_used,

        /// <summary>
        /// TextBox containing the device model/short name
        /// </summary>
        Level2LogicalShortNameEdit,

        /// <summary>
        /// effective device short name to be displayed
        /// </summary>
        Level2CalculatedShortName,

        /// <summary>
        /// textual name of the profile associated
        /// </summary>
        Level2Profile,

        /// <summary>
        /// dropdown of available profiles
        /// </summary>
        Level2ProfileSelect,

        /// <summary>
        /// Device state after scan of network.
        /// </summary>
        Level2DeviceStateAfterScan,

        /// <summary>
        /// Counterpart of Level2DeviceStateAfterScan for scans made in offline network mode.
        /// </summary>
        Level2DeviceStateAfterOfflineScan,

        /// <summary>
        /// number of available resources on this device
        /// </summary>
        Level2ResourcesCount,

        /// <summary>
        /// version of the current device
        /// </summary>
        Level2DeviceVersion,

        /// <summary>
        /// fixed to zero if single-instance device (not a TWIN network)
        /// </summary>
        Level2InstancePoli,

        /// <summary>
        /// fixed to zero if single-instance device (not a TWIN network)
        /// </summary>
        Level2InstancePort,

        /// <summary>
        /// Spreadsheet cell, editable cycle period
        /// </summary>
        Level2InstanceCyclePeriodEdit,

        /// <summary>
        /// alarm status of current device, the highest
        /// </summary>
        Level2AlarmStatus,

        /// <summary>
        /// H(0) = command not executed (yet), H(1) = last command successful, H(2) = last command not successful
        /// </summary>
        Level2CommandResult,

        /// <summary>
        /// resource address
        /// </summary>
        Level3Code_never_used,

        /// <summary>
        /// Resource name taken from the device, as opposed to Level3LogicalName, which the end user
        /// sets.
        /// </summary>
        Level3PhysicalName,

        /// <summary>
        /// resource name set by the end user
        /// </summary>
        Level3LogicalName,

        /// <summary>
        /// TextBox containing the resource name
        /// </summary>
        Level3LogicalNameEdit,

        /// <summary>
        /// effective resource name to be displayed
        /// </summary>
        Level3CalculatedName,

        /// <summary>
        /// code label taken from device itself, usually non-localized, fixed length
        /// or physical resource name and address
        /// </summary>
        Level3PhysicalShortName_showsResourceCode,

        /// <summary>
        /// resource model/short name set by the end user
        /// </summary>
        Level3LogicalShortName,

        /// <summary>
        /// TextBox containing the resource model/name
        /// </summary>
        Level3LogicalShortNameEdit,

        /// <summary>
        /// effective resource short name to be displayed
        /// </summary>
        Level3CalculatedShortName,

        /// <summary>
        /// Alarm delay of the resource; the Edit member that follows is its editable form.
        /// </summary>
        Level3AlarmDelay,

        /// <summary>
        /// Editable form of Level3AlarmDelay.
        /// </summary>
        Level3AlarmDelayEdit,

        /// <summary>
        /// active alarms / buzzer with codes
        /// </summary>
        Level3AlarmStatus,

        /// <summary>
        /// time elapsed from the time the alarm got active
        /// </summary>
        Level3AlarmElapsedTime,

        /// <summary>
        /// colore del valore
        /// </summary>
        Level3Color,

        /// <summary>
        /// TextBox containing the color
        /// </summary>
        Level3ColorEdit,

        /// <summary>
        /// Resource-level counterpart of Level2DeviceStateAfterOfflineScan.
        /// </summary>
        Level3DeviceStateAfterOfflineScan,

        /// <summary>
        /// User-defined low and high alarm thresholds. Each has an Edit member below that shows it
        /// as an editable cell.
        /// </summary>
        Level3UserDefinedAlarmThresholdLow,

        Level3UserDefinedAlarmThresholdHigh,

        /// <summary>
        /// Editable forms of the two threshold columns above.
        /// </summary>
        Level3UserDefinedAlarmThresholdLowEdit,

        Level3UserDefinedAlarmThresholdHighEdit,

        /// <summary>
        /// Custom column.
        /// NOTE: instantiate only within a class implementing the INetworkDataGrid interface
        /// </summary>
        Custom
    }
}
