namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

/// <summary>
/// One fieldbus network behind an interface key. It owns the detected and registered device lists
/// and drives scanning and automatic acquisition.
/// </summary>
public interface IDaNetworkInterface
{
    /// <summary>
    /// This is the id given to CreateInterface, the key in GetNetworkInterfaces, and the argument
    /// of DestroyInterface on IDataAcquisitionModule.
    /// </summary>
    uint Id { get; }

    string Description { get; set; }

    /// <summary>
    /// The loop-time estimates below are sums of fieldbus policy values, so setting the policy
    /// changes what they report.
    /// </summary>
    FieldbusPolicy GlobalTimingPolicy { get; set; }

    /// <summary> Key through which the device is attached to the module.
    /// It is a serial link master key.
    /// </summary>
    IInterfaceKey InterfaceKey { get; }

    /// <summary> Get the Interface Key status (Acquiring or not)
    /// </summary>
    bool IsAcquiring { get; }

    /// <summary>
    /// Interface Detected Devices list containing all the founded instruments
    /// </summary>
    IList<IDaDevice> DetectedDevices { get; }

    /// <summary>
    /// Interface Registered Devices list
    /// </summary>
    IList<IDaDevice> RegisteredDevices { get; }

    /// <summary>
    /// Interface auto acquisition Loop Counter
    /// </summary>
    int LoopCounter { get; }

    /// <summary>
    /// Worst case auto acquisition loop time: sum of all fieldbus policy values taking into account the worst timing case(all the devices are unplugged)
    /// </summary>
    uint WorstCaseAutoAcquisitionLoopTime { get; }

    /// <summary>
    /// Best case auto acquisition loop time: sum of all fieldbus policy values taking into account the best timing case(all the devices are plugged)
    /// </summary>
    uint BestCaseAutoAcquisitionLoopTime { get; }

    /// <summary>
    /// Measured auto acquisition loop time, it is the latest auto acquisition loop time measured
    /// </summary>
    uint MeasuredAutoAcquisitionTime { get; }

    /// <summary>
    /// Interface Interface Key worst detection time: sum of isIKfree method timeout and ReadExtendedStatus worst-retrying timeout
    /// </summary>
    uint InterfaceKeyWorstDetectionTime { get; }

    /// <summary>
    /// The same status type is delivered by InitializationComplete and, per interface id, by the
    /// module's ConfigurationLoaded event.
    /// </summary>
    NetworkInterfaceStatus NetworkInterfaceStatus { get; }

    /// <summary>
    /// This property is read-only here. New settings arrive only through StopAndMutate, which stops
    /// the interface before reinitializing it.
    /// </summary>
    InterfaceSettings InterfaceSettings { get; }

    /// <summary>
    /// Flag to be set to prevent a start of the Driver Entity while the GUI are configuring its interface.
    /// This Flag is added to track a condition encountered while building and testing UserInterface and had to work around it.
    /// Condition:
    /// A - A User enters a configuration mode she/he is supposed then to save new configuration if in place. Performing such actions
    /// may require the InterfaceKey used to be disconnected, reconnected or swaped with another identical (supported) key even.
    /// B - Since at a time DAM might not be running automatic acquisition some acquisition are not guaranteed to be performed
    /// at a regular base, DAM|Interface should declare itself in a legit state to start automatic acquisition w/o danger.
    /// C - The Flag is set by the Window showing up ONLY if this flag is not set ; then the Window explicitly set again the flag
    /// on overlay, reset it upon the ok|cancel events of related buttons.
    /// It should be written/managed by clients only.
    /// </summary>
    bool AcquisitionStartGuard { get; set; }

    /// <summary>
    /// Used to start the Interface that means to start polling.
    /// </summary>
    void Start();

    /// <summary>
    /// Used to start the Interface that means to start polling, it is starting usually during the Open of the Module.
    /// This is the blocking implementation, the method will not return until it is running for the interface or the specified
    /// timeout has been reached.
    /// </summary>
    /// <param name="timeout">Timeout after which this method is quitting returning false</param>
    /// <returns>True if the engine was running within the timeout, false otherwise</returns>
    bool StartSync(System.TimeSpan timeout);

    /// <summary>
    /// This method is stopping an Interface and reinitializing it with new description and new interface settings.
    /// </summary>
    /// <param name="networkDescription">Is the new network description.</param>
    /// <param name="interfaceSettings">Are the new interface settings.</param>
    /// <param name="timingPolicy">Is the new interface timing policy.</param>
    /// <returns>True if the the stop was successful, false otherwise</returns>
    bool StopAndMutate(string networkDescription, InterfaceSettings interfaceSettings, FieldbusPolicy timingPolicy);

    /// <summary>
    /// Start the scan process for a device. Both the device discovery and the resources coding procedures will be run for each device address asked; a ScanProgressUpdate event is going to be emitted if anything goes right, GuiScanFailure otherwise
    /// </summary>
    void StartScanForDevices(IList<uint> deviceAddresses);

    /// <summary>
    /// Start the scan process for resources. Already detected devices still enabled will retry reading their resources m_coding; GuiScanFailure is going to be emitted ;
    /// </summary>
    void StartScanForResources(IList<uint> deviceAddresses);

    /// <summary>
    /// Clears DetectedDevices list, if scanned as not yet registered; if active, the Gui is to be asked for confirmation
    /// </summary>
    void ClearDetectedDevicesList();

    /// <summary>
    /// Register a detected devices list at the given addresses
    /// </summary>
    void RegisterDevices(IList<uint> deviceAddresses);
    /// <summary>
    /// Counterpart of RegisterDevices; it takes the same kind of device address list.
    /// </summary>
    void UnregisterDevices(IList<uint> deviceAddresses);
    /// <summary>
    /// Clear the registered devices list
    /// </summary>
    void ClearRegisteredDeviceList();

    /// <summary>
    /// Stops whatever scan procedure being performed right now.
    /// </summary>
    void StopScan();

    /// <summary>
    /// Start the DAM automatic acquisition of registered instruments.
    /// </summary>
    void StartAutoAcquisition();

    /// <summary>
    /// Stops an in progress DAM automatic acquisition that could be in progress for detected instrument.
    /// </summary>
    void StopAutoAcquisition();

    /// <summary>
    /// Results from PollKey come through the handler's InterfaceKeyPinged event, not through a
    /// return value.
    /// </summary>
    IKeyPollingOperationHandler GetKeyPollingOperationHandler();

    event EventHandler<EventArgs<NetworkInterfaceStatus>> InitializationComplete;
    event EventHandler<EventArgs<IScanProgress>> ScanProgressUpdate;

    /// <summary>
    /// DeviceCoordinatesPolled and ResourceFound share DeviceEventArgs, which carries the network
    /// coordinates alongside the device.
    /// </summary>
    event EventHandler<DeviceEventArgs> DeviceCoordinatesPolled;
    event EventHandler<DeviceIdentityPollingEventArgs> DeviceIdentificationPolled;
    event EventHandler<DeviceEventArgs> ResourceFound;
    /// <summary>
    /// Each StartScanFor call has its own terminated event.
    /// </summary>
    event EventHandler ScanForDevicesTerminated;
    event EventHandler ScanForResourcesTerminated;

    /// <summary>
    /// The only per-loop payload raised here is an Int32. LoopCounter and
    /// MeasuredAutoAcquisitionTime are read through their properties.
    /// </summary>
    event EventHandler<EventArgs<Int32>> AcquisitionLoopCompleted;
    
}

}
