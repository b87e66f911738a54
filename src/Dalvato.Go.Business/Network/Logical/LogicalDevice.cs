/*
 * Models a device of logical origin that exposes no commands, parameters, RVD handler or Modbus
 * access, is not physical and always reports an Ok status. Its only active work is refreshing the
 * current value of each of its resources. DeepClone builds a fresh instance through the private
 * constructor and copies this device's state into it.
 */
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Common;
using System.Collections.Generic;
using System;

namespace Dalvato.Go.Business.Network.Logical
{
  public sealed class LogicalDevice : CompactDevice
  {
    public override Common.DataTypes.Set<DeviceCommandDescriptor> CommandDescriptors
    {
      get { return Common.DataTypes.Set<DeviceCommandDescriptor>.Empty; }
    }

    public override bool HasCommands
    {
      get { return false; }
    }

    public override bool HasParameters
    {
      get { return false; }
    }

    public override bool HasRvd
    {
      get { return false; }
    }

    public override bool IsModbus
    {
      get { return false; }
    }

    public override bool IsPhysical
    {
      get { return false; }
    }

    public sealed override OriginType Origin
    {
      get { return OriginType.Logical; }
    }

    public override DeviceStatus Status
    {
      get { return DeviceStatus.Ok; }
      // The setter discards the assigned value, so Status reads Ok whatever the base class tries
      // to store.
      protected set { }
    }

    /// <summary>
    /// Deep-clones this instance.
    /// </summary>
    /// <returns>A copy of this device.</returns>
    public override CompactDevice DeepClone()
    {
      var result = new LogicalDevice();
      // CopyTo runs between BeginEdit and EndEdit, so the clone's state is filled in as a single
      // edit and EndEdit is called once, after everything is copied.
      result.BeginEdit();
      this.CopyTo(result);
      result.EndEdit();
      return result;
    }

    /// <summary>
    /// Null instructions do not instantiate any command whatsoever.
    /// </summary>
    /// <param name="keyDescriptor">Unused.</param>
    /// <returns>Null.</returns>
    public override DeviceCommandInstance GetCommandInstance(DeviceCommandDescriptor keyDescriptor)
    {
      // Matches the empty CommandDescriptors set, so no descriptor can resolve to a command
      // instance.
      return null;
    }

    /// <summary>
    /// Same.
    /// </summary>
    /// <param name="keyDescriptorId">Unused.</param>
    /// <returns>Null.</returns>
    public override DeviceCommandInstance GetCommandInstance(ResourceId keyDescriptorId)
    {
      return null;
    }

    /// <summary>
    /// Same.
    /// </summary>
    /// <returns>Null.</returns>
    public override DeviceParameterSession GetParameterSession()
    {
      return null;
    }

    /// <summary>
    /// Just updates the resource values.
    /// </summary>
    public override void UpdateResources()
    {
      foreach(var resource in this.Resources)
      {
        // Each resource's value is refreshed in place, and nothing is returned or collected.
        resource.CurrentValue.Update();
      }
    }

    /// <summary>
    /// Private, so DeepClone is the only caller; it fills the new instance through CopyTo.
    /// </summary>
    private LogicalDevice() : base()
    {
    }

    public LogicalDevice(DeviceCoordinates coordinates) : base(coordinates)
    {
    }

    protected override void AddVirtualResources()
    {
      // do nothing
    }

    /// <summary>
    /// Returns no handler, consistent with HasRvd being false.
    /// </summary>
    protected override IRVDHandler GenerateRvdHandler()
    {
      // nothing
      return null;
    }
  }
}
