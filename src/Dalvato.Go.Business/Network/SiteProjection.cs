/*
 * Presents a filtered view of a hierarchy's networks (called interfaces here), devices, resources
 * and alarms. The hierarchy and the filters can be set only between BeginEdit and EndEdit; their
 * setters drop writes at any other time. InitializeLists builds all cached lists together under
 * one lock, the first time any list property is read after Invalidate. Invalidate runs whenever
 * the hierarchy, a filter or an empty-item flag changes. Resources are filtered first, then
 * devices, then interfaces, and each later step can prune items left with no children. Refinement
 * builds a new projection whose predicates AND new ones with this projection's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Common;

namespace Dalvato.Go.Business.Network;

public class SiteProjection : Common.Interfaces.IEditable, IGeneralLogicalSpace, ILogicalSpace<IGeneralNetwork, IGeneralDevice, IGeneralResource>
{
    #region Constructor(s)

    /// <summary>
    /// Opens editing so the gated private setters accept the values, then EndEdit clears the caches
    /// and closes editing; null filters become accept-all.
    /// </summary>
    public SiteProjection(IGeneralHierarchy hierarchy, Predicate<IGeneralNetwork> networkFilter = null, Predicate<IGeneralDevice> deviceFilter = null, Predicate<IGeneralResource> resourceFilter = null)
    {
        BeginEdit();
        Hierarchy = hierarchy;
        NetworkFilter = networkFilter;
        DeviceFilter = deviceFilter;
        ResourceFilter = resourceFilter;
        EndEdit();
    }

    #endregion

    #region Action(s)

    /// <summary>
    /// Returns the previous state, so a caller can tell whether editing was already open.
    /// </summary>
    public bool BeginEdit()
    {
        bool wasEditing = IsEditing;
        IsEditing = true;
        return wasEditing;
    }

    /// <summary>
    /// Invalidates before clearing the flag, so the next list read rebuilds from the final
    /// settings.
    /// </summary>
    public void EndEdit()
    {
        Invalidate();
        IsEditing = false;
    }

    /// <summary>
    /// Clears every cache under the same lock the getters use, so a reader cannot observe a
    /// half-cleared set.
    /// </summary>
    public void Invalidate()
    {
        lock (_synch)
        {
            _interfaces = null;
            _interfaceCoordinates = null;
            _devices = null;
            _deviceCoordinates = null;
            _resources = null;
            _resourceCoordinates = null;
            _alarms = null;
        }
    }
    #endregion

    #region Function(s)

    public static SiteProjection Compute(IGeneralHierarchy space)
    {
        // Applies no network filter and keeps only online devices and resources.
        return new SiteProjection(space, null, device => device.IsOnline, resource => resource.IsOnline);
    }
    public SiteProjection Refinement(Predicate<IGeneralNetwork> interfaceFilter, Predicate<IGeneralDevice> deviceFilter, Predicate<IGeneralResource> resourceFilter)
    {
        // A null argument means "no extra restriction", so the result keeps exactly this
        // projection's filter for that kind.
        Predicate<IGeneralNetwork> iFilter = interfaceFilter ?? (_ => true);
        Predicate<IGeneralDevice> dFilter = deviceFilter ?? (_ => true);
        Predicate<IGeneralResource> rFilter = resourceFilter ?? (_ => true);

        // The lambdas call this instance's filter properties each time they run, so the new
        // projection follows this one's filters; KeepEmptyInterfaces and RemoveEmptyItems are not
        // carried over and start false.
        return new SiteProjection(Hierarchy, i => NetworkFilter(i) && iFilter(i), d => DeviceFilter(d) && dFilter(d), r => ResourceFilter(r) && rFilter(r));
    }

    public ReadOnlyList<IGeneralDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates)
    {
        // Reading Devices may trigger a full rebuild of the lists.
        return Devices.FindAll(d => d.Coordinates.InterfaceCoordinates.Equals(interfaceCoordinates));
    }

    public ReadOnlyList<IGeneralDevice> DeviceCodomain(IEnumerable<DeviceCoordinates> deviceCoordinates)
    {
        // The set removes duplicates; coordinates with no match give null from the indexer, and
        // that single null is removed after the loop.
        Set<IGeneralDevice> set = new Set<IGeneralDevice>();
        foreach (DeviceCoordinates c in deviceCoordinates)
            set.Add(this[c]);
        set.Remove(null);
        return new ReadOnlyList<IGeneralDevice>(set);
    }

    public ReadOnlyList<IGeneralResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates)
    {
        return Resources.FindAll(r => r.Coordinates.InterfaceCoordinates.Equals(interfaceCoordinates));
    }

    public ReadOnlyList<IGeneralResource> ResourceCodomain(DeviceCoordinates deviceCoordinates)
    {
        return Resources.FindAll(r => r.Coordinates.DeviceCoordinates.Equals(deviceCoordinates));
    }

    public ReadOnlyList<IGeneralResource> ResourceCodomain(IEnumerable<ResourceCoordinates> resourceCoordinates)
    {
        Set<IGeneralResource> set = new Set<IGeneralResource>();
        foreach (ResourceCoordinates c in resourceCoordinates)
            set.Add(this[c]);
        set.Remove(null);
        return new ReadOnlyList<IGeneralResource>(set);
    }

    /// <summary>
    /// Wraps the current resource predicate, including any refinements combined into it.
    /// </summary>
    public ResourceFilter ToResourceFilter()
    {
        return new ResourceFilter(ResourceFilter);
    }

    public override string ToString()
    {
        // Reads the fields directly, so it never triggers a rebuild; before the first list read it
        // prints "I:- D:- R:- A:-".
        return $"I:{_interfaces?.Count ?? (object)"-"} " +
               $"D:{_devices?.Count ?? (object)"-"} " +
               $"R:{_resources?.Count ?? (object)"-"} " +
               $"A:{_alarms?.Count ?? (object)"-"}";
    }
    #endregion

    #region Indexer(s)

    /// <summary>
    /// Each indexer scans the list linearly and returns null when nothing matches.
    /// </summary>
    public IGeneralNetwork this[InterfaceCoordinates interfaceCoordinates] => Interfaces.FirstOrDefault(i => i.Coordinates == interfaceCoordinates);
    public IGeneralDevice this[DeviceCoordinates deviceCoordinates] => Devices.FirstOrDefault(d => d.Coordinates == deviceCoordinates);
    public IGeneralResource this[ResourceCoordinates resourceCoordinates] => Resources.FirstOrDefault(r => r.Coordinates == resourceCoordinates);

    #endregion

    #region properties
    private readonly object _synch = new object();

    /// <summary>
    /// Rebuilt by the ResourceFilter setter, so alarms are kept only if they also pass the resource
    /// filter.
    /// </summary>
    private Predicate<IGeneralResource> _alarmFilter;
    private ReadOnlyList<IGeneralResource> _alarms;
    private ReadOnlyList<DeviceCoordinates> _deviceCoordinates;
    private Predicate<IGeneralDevice> _deviceFilter;
    private ReadOnlyList<IGeneralDevice> _devices;
    private IGeneralHierarchy _hierarchy;
    private ReadOnlyList<InterfaceCoordinates> _interfaceCoordinates;
    private Predicate<IGeneralNetwork> _interfaceFilter;
    private ReadOnlyList<IGeneralNetwork> _interfaces;
    /// <summary>
    /// Both flags are read only by InitializeLists.
    /// </summary>
    private bool _keepEmptyInterfaces;

    private bool _removeEmptyItems;
    private ReadOnlySortedList<ResourceCoordinates> _resourceCoordinates;
    private Predicate<IGeneralResource> _resourceFilter;
    private ReadOnlyList<IGeneralResource> _resources;

    private Predicate<IGeneralNetwork> NetworkFilter
    {
        // Stores an accept-all predicate on first read if none was set.
        get => _interfaceFilter ?? (_interfaceFilter = _ => true);
        set
        {
            // Outside an edit the assignment is silently ignored.
            if (!IsEditing)
            {
                return;
            }
            _interfaceFilter = value ?? (_ => true);
            Invalidate();
        }
    }

    internal Predicate<IGeneralDevice> DeviceFilter
    {
        get => _deviceFilter ?? (_deviceFilter = _ => true);
        private set
        {
            if (!IsEditing)
            {
                return;
            }
            _deviceFilter = value ?? (_ => true);
            Invalidate();
        }
    }
    internal Predicate<IGeneralResource> ResourceFilter
    {
        get => _resourceFilter ?? (_resourceFilter = _ => true);
        private set
        {
            if (!IsEditing)
            {
                return;
            }

            _resourceFilter = value ?? (_ => true);
            // The lambda reads the _resourceFilter field each time it runs, so alarms are exactly
            // the kept resources whose type is Alarm.
            _alarmFilter = where => _resourceFilter(where) && where.ResourceType == ResourceType.Alarm;
            Invalidate();
        }
    }
    /// <summary>
    /// This alarm-type-only fallback applies only while no resource filter has been assigned.
    /// </summary>
    private Predicate<IGeneralResource> AlarmFilter => _alarmFilter ?? (_alarmFilter = @where => @where.ResourceType == ResourceType.Alarm);
    private IGeneralHierarchy Hierarchy
    {
        get => _hierarchy;
        set
        {
            if (!IsEditing)
            {
                return;
            }
            _hierarchy = value;
            Invalidate();
        }
    }

    /// <summary>
    /// The order is fixed: resources and their coordinates come first, because device pruning needs
    /// them, and devices and their coordinates come before interfaces for the same reason. For
    /// example, with RemoveEmptyItems set, a device with no kept resources is dropped. Its
    /// interface is then dropped too if it has no other kept device, unless KeepEmptyInterfaces is
    /// set.
    /// </summary>
    private void InitializeLists()
    {
        // The getters already hold this lock when they call here; this works because C# lock is
        // reentrant on the same thread.
        lock (_synch)
        {
            _alarms = new ReadOnlyList<IGeneralResource>(from r in GeneralHierarchyHelper.Resources(Hierarchy)
                                                         where AlarmFilter(r)
                                                         select r);
            _resources = new ReadOnlyList<IGeneralResource>(from r in GeneralHierarchyHelper.Resources(Hierarchy)
                                                            where ResourceFilter(r)
                                                            select r);
            _resourceCoordinates = new ReadOnlySortedList<ResourceCoordinates>(_resources.ConvertAll(input => input.Coordinates));

            IEnumerable<IGeneralDevice> filteredDevices = from d in GeneralHierarchyHelper.Devices(Hierarchy)
                                                          where DeviceFilter(d)
                                                          select d;

            // Without RemoveEmptyItems every device that passes the filter is kept, even one with
            // no resources.
            _devices = RemoveEmptyItems ? new ReadOnlyList<IGeneralDevice>(from d in filteredDevices
                                                                           where _resourceCoordinates.Any(rc => rc.DeviceCoordinates == d.Coordinates)
                                                                           select d) : new ReadOnlyList<IGeneralDevice>(filteredDevices);

            _deviceCoordinates = _devices.ConvertAll(input => input.Coordinates);

            IEnumerable<IGeneralNetwork> filteredInterfaces = from i in Hierarchy.Networks where NetworkFilter(i) select i;

            // KeepEmptyInterfaces has an effect only when RemoveEmptyItems is true.
            _interfaces = RemoveEmptyItems && !KeepEmptyInterfaces ? new ReadOnlyList<IGeneralNetwork>(from i in filteredInterfaces where _deviceCoordinates.Any(dc => dc.InterfaceCoordinates == i.Coordinates) select i) : new ReadOnlyList<IGeneralNetwork>(filteredInterfaces);
            _interfaceCoordinates = _interfaces.ConvertAll(input => input.Coordinates);
        }
    }

    #endregion

    #region IGeneralLogicalSpace Membri di

    public bool IsEditing { get; private set; }
    /// <summary>
    /// Each list getter checks only its own field, but a null field causes InitializeLists to
    /// rebuild all lists at once.
    /// </summary>
    public ReadOnlyList<IGeneralResource> Alarms
    {
        get
        {
            lock (_synch)
            {
                if (_alarms == null)
                {
                    InitializeLists();
                }
                return _alarms;
            }
        }
    }
    public ReadOnlyList<DeviceCoordinates> DeviceCoordinates
    {
        get
        {
            lock (_synch)
            {
                if (_deviceCoordinates == null)
                {
                    InitializeLists();
                }
                return _deviceCoordinates;
            }
        }
    }
    public ReadOnlyList<IGeneralDevice> Devices
    {
        get
        {
            lock (_synch)
            {
                if (_devices == null)
                {
                    InitializeLists();
                }
                return _devices;
            }
        }
    }

    public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates
    {
        get
        {
            lock (_synch)
            {
                if (_interfaceCoordinates == null)
                {
                    InitializeLists();
                }
                return _interfaceCoordinates;
            }
        }
    }
    public ReadOnlyList<IGeneralNetwork> Interfaces
    {
        get
        {
            lock (_synch)
            {
                if (_interfaces == null)
                {
                    InitializeLists();
                }
                return _interfaces;
            }
        }
    }

    /// <summary>
    /// Unlike the filters, this setter is not gated by IsEditing; it takes effect immediately and
    /// clears the caches.
    /// </summary>
    public bool KeepEmptyInterfaces
    {
        get => _keepEmptyInterfaces;
        set
        {
            _keepEmptyInterfaces = value;
            Invalidate();
        }
    }

    /// <summary>
    /// Takes effect immediately, outside any edit, and forces a rebuild on the next read.
    /// </summary>
    public bool RemoveEmptyItems
    {
        get => _removeEmptyItems;
        set
        {
            _removeEmptyItems = value;
            Invalidate();
        }
    }

    public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates
    {
        get
        {
            lock (_synch)
            {
                if (_resourceCoordinates == null)
                {
                    InitializeLists();
                }
                return _resourceCoordinates;
            }
        }
    }
    public ReadOnlyList<IGeneralResource> Resources
    {
        get
        {
            lock (_synch)
            {
                if (_resources == null)
                {
                    InitializeLists();
                }
                return _resources;
            }
        }
    }

    /// <summary>
    /// Returns this instance unchanged and applies no extra online filter of its own.
    /// </summary>
    public SiteProjection OnLine => this;
    #endregion
}
