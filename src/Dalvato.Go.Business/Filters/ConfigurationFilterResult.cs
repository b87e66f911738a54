using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Filters;

/// <summary>
/// Logical evaluation space for inclusion / exclusion of interfaces, devices, resources.
/// </summary>
public sealed class ConfigurationFilterResult : LogicalSpace<bool, bool, bool>, ICloneable
{
    /// <summary>
    /// Shorthand indexer returning the boolean state of the space related to the given interface id.
    /// If the association is not found, the value returned is always <em>false</em>.<br />
    /// Set modifies eventually adding the association interface/state to the result object.
    /// </summary>
    /// <param name="interfaceCoordinates">Api identifier</param>
    public override bool this[InterfaceCoordinates interfaceCoordinates]
    {
        // An interface with no entry reads as false, so unknown coordinates count as excluded and
        // never reach the base lookup.
        get => _interfaceDictionary.ContainsKey(interfaceCoordinates) && base[interfaceCoordinates];
        set
        {
            // Writing an unknown interface adds it, so a set never fails on a missing key.
            if (_interfaceDictionary.ContainsKey(interfaceCoordinates))
            {
                _interfaceDictionary[interfaceCoordinates] = value;
            }
            else
            {
                _interfaceDictionary.Add(interfaceCoordinates, value);
            }
        }
    }

    /// <summary>
    /// Shorthand indexer returning the boolean state of the space related to the given device id.
    /// If the association is not found, the value returned is always <em>false</em>.<br />
    /// Set modifies eventually adding the association device/state to the result object.
    /// </summary>
    /// <param name="deviceCoordinates">Device identifier</param>
    public override bool this[DeviceCoordinates deviceCoordinates]
    {
        // This follows the interface indexer's rule: a missing device reads as false.
        get => _deviceDictionary.ContainsKey(deviceCoordinates) && base[deviceCoordinates];
        set
        {
            // A missing device is added, an existing one overwritten.
            if (_deviceDictionary.ContainsKey(deviceCoordinates))
            {
                _deviceDictionary[deviceCoordinates] = value;
            }
            else
            {
                _deviceDictionary.Add(deviceCoordinates, value);
            }
        }
    }

    /// <summary>
    /// Shorthand indexer returning the boolean state of the space related to the given resource id.
    /// If the association is not found, the value returned is always <em>false</em>.<br />
    /// Set modifies eventually adding the association resource/state to the result object.
    /// </summary>
    /// <param name="resourceCoordinates">Resource identifier</param>
    public override bool this[ResourceCoordinates resourceCoordinates]
    {
        // This follows the interface indexer's rule: a missing resource reads as false.
        get => _resourceDictionary.ContainsKey(resourceCoordinates) && base[resourceCoordinates];
        set
        {
            // A missing resource is added, an existing one overwritten.
            if (_resourceDictionary.ContainsKey(resourceCoordinates))
            {
                _resourceDictionary[resourceCoordinates] = value;
            }
            else
            {
                _resourceDictionary.Add(resourceCoordinates, value);
            }
        }
    }

    /// <summary>
    /// Retrieve the list of the <see cref="DeviceCoordinates"/> of the devices of the network without the filter condition
    /// </summary>
    public IEnumerable<DeviceCoordinates> UnfilteredDeviceCoordinates =>
        DeviceCoordinates.Where(d => _deviceDictionary[d]);

    /// <summary>
    /// Retrieve the list of the <see cref="InterfaceCoordinates"/> of the interface of the network without the filter condition
    /// </summary>
    public IEnumerable<InterfaceCoordinates> UnfilteredInterfaceCoordinates =>
        InterfaceCoordinates.Where(i => _interfaceDictionary[i]);

    /// <summary>
    /// Retrieve the list of the <see cref="ResourceCoordinates"/> of the resources of the network without the filter condition
    /// </summary>
    public IEnumerable<ResourceCoordinates> UnfilteredResourceCoordinates =>
        ResourceCoordinates.Where(r => _resourceDictionary[r]);

    /// <summary>
    /// Clone the instance of this instance of the <see cref="ConfigurationFilterResult"/>
    /// </summary>
    /// <returns>The copy of this instance</returns>
    public object Clone()
    {
        // The copy is built with the private constructor, so it holds exactly this instance's
        // entries and is not initialized from a configuration.
        var result = new ConfigurationFilterResult();

        foreach (var pair in _interfaceDictionary)
        {
            result.Add(pair.Key, pair.Value);
        }

        foreach (var pair in _deviceDictionary)
        {
            result.Add(pair.Key, pair.Value);
        }

        foreach (var pair in _resourceDictionary)
        {
            result.Add(pair.Key, pair.Value);
        }

        return result;
    }


    #region Constructors

    /// <summary>
    /// Every network, device and resource of the configuration starts as true. Filters then only
    /// turn entries to false.
    /// </summary>
    internal ConfigurationFilterResult(IGeneralHierarchy configuration) : this()
    {
        InitializeOn(configuration);
    }

    /// <summary>
    /// This leaves every dictionary empty. Clone fills them itself.
    /// </summary>
    private ConfigurationFilterResult()
    {
    }

    #endregion

    #region Private methods

    private void InitializeOn(IGeneralHierarchy configuration)
    {
        var currentEditState = BeginEdit();

        foreach (var network in configuration.Networks)
        {
            Add(network.Coordinates, true);
        }

        foreach (var device in configuration.Devices())
        {
            Add(device.Coordinates, true);
        }

        foreach (var resource in configuration.Resources())
        {
            Add(resource.Coordinates, true);
        }

        // EndEdit runs only when BeginEdit returned false. Otherwise the edit stays open after
        // this method.
        if (!currentEditState)
        {
            EndEdit();
        }
    }

    #endregion
}
