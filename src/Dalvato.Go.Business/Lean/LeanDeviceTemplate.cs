/*
 * Holds one device template: descriptive fields, lazily created command, toolkit and chart-axis
 * lists, custom tags, and a resource set keyed by ResourceId. Resources live in a
 * ConcurrentDictionary guarded by _sync, with two derived caches: a list sorted by OrderIndex and
 * its Acquired subset. Every add, remove or bulk set clears both caches, and the next read
 * rebuilds them. Sorting also renumbers each descriptor's OrderIndex to its position.
 * Serialization reaches resources and tags through ResourceSetter and CustomTagsAsArray, and
 * DeepClone rebuilds every nested object so a clone shares no list or dictionary with its source.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Trace;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Lean
{
  /// <summary>
  /// The Lean Device Template.
  /// </summary>
  [DataContract]
  public sealed class LeanDeviceTemplate : IDeepCloneable<LeanDeviceTemplate>, ICloneable, IEquatable<LeanDeviceTemplate>, ISurrogateId
  {
    #region Constructor

    /// <summary>
    /// Nothing to set up: every collection and the chart interval are created on first read.
    /// </summary>
    public LeanDeviceTemplate()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// The Template alias to be used instead of the computed name.
    /// </summary>
    [DataMember(Name = "alias")]
    public string Alias { get; set; }

    /// <summary>
    /// The device model from the master device.
    /// </summary>
    [DataMember(Name = "applianceModel")]
    public string ApplianceModel { get; set; }

    /// <summary>
    /// The device serial from the master device.
    /// </summary>
    [DataMember(Name = "applianceSerialNumber")]
    public string ApplianceSerialNumber { get; set; }

    /// <summary>
    /// The template authorial notes.
    /// </summary>
    [DataMember(Name = "authoring")]
    public AuthoringNotes AuthoringNotes { get; set; }

    /// <summary>
    /// The chart axes supplied by the template.
    /// </summary>
    [DataMember(Name = "chartAxes")]
    public List<ChartAxis> Axes
    {
      // The getter never returns null; assigning null only resets the list, and the next read
      // creates a new empty one.
      get => _axes ?? (_axes = new List<ChartAxis>());

      set => _axes = value;
    }

    /// <summary>
    /// The configured time interval in the source chart.
    /// </summary>
    [DataMember(Name = "chartTimeInterval")]
    public TimeSpan ChartTimeInterval
    {
      // An unset interval is filled with the 24-hour default on first read and stored, so later
      // reads return the same value.
      get => (_chartTimeInterval ?? (_chartTimeInterval = DefaultChartTimeInterval)).Value;

      set => _chartTimeInterval = value;
    }

    /// <summary>
    /// The command toolkits, created empty on first read like the other lists.
    /// </summary>
    [DataMember(Name = "commandKits")]
    public List<LeanCommandToolkit> CommandKits
    {
      get => _commandKits ?? (_commandKits = new List<LeanCommandToolkit>());

      set => _commandKits = value;
    }

    /// <summary>
    /// The list of the available commands for this device template.
    /// </summary>
    [DataMember(Name = "commands")]
    public List<LeanCommand> Commands
    {
      // Lazy and null-resetting in the same way as Axes.
      get => _commands ?? (_commands = new List<LeanCommand>());

      set => _commands = value;
    }

    /// <summary>
    /// The communication parameters.
    /// </summary>
    [DataMember(Name = "communication")]
    public CommunicationInformation Communication { get; set; }

    /// <summary>
    /// The Template alias to be used instead of the computed name.
    /// </summary>
    public string ComputedName
    {
      // Precedence is a non-empty Alias, then the authoring name, then the model name, then the
      // mask-and-poly text. For the supervisor template this yields "TelevisGo". An empty
      // authoring name is returned as is, because ?? only skips null. If Model is null too, the
      // result is null.
      get => !string.IsNullOrEmpty(Alias) ? Alias : AuthoringNotes?.Name ?? Model?.ModelName ?? Model?.MaskAndPoly.ToString();
    }

    /// <summary>
    /// The custom tags.
    /// </summary>
    public IReadOnlyCollection<string> CustomTags
    {
      // Null, not an empty collection, when no tag was ever added or set.
      get => _customTags?.ToReadOnlyCollection();
    }

    /// <summary>
    /// The label to display at the device panel's bottom.
    /// </summary>
    [DataMember(Name = "fileLabel")]
    public string FileLabel { get; set; }

    /// <summary>
    /// The Lean device identifier.
    /// </summary>
    [DataMember(Name = "id")]
    public Guid Id { get; set; }

    /// <summary>
    /// String form of Id. A null value sets Guid.Empty, and text that is not a GUID makes
    /// Guid.Parse throw.
    /// </summary>
    public object IdSurrogate
    {
      get => Id.ToString();
      set => Id = (value != null) ? Guid.Parse(value.ToString()) : Guid.Empty;
    }

    /// <summary>
    /// Whether this device template is the default template for its model.
    /// </summary>
    [DataMember(Name = "default")]
    public bool IsDefault { get; set; }

    /// <summary>
    /// Whether this device template is official, i.e. released by Dalvato Controls.
    /// </summary>
    public bool IsDalvatoTemplate
    {
      // Exact, case-sensitive match of the author text.
      get => AuthoringNotes != null && AuthoringNotes.Author == AuthoringNotes.DalvatoAuthor;
    }

    /// <summary>
    /// The label to display on the external link button.
    /// </summary>
    [DataMember(Name = "linkLabel")]
    public string LinkLabel { get; set; }

    /// <summary>
    /// The external link to display on the external link button.
    /// </summary>
    [DataMember(Name = "linkUrl")]
    public string LinkUrl { get; set; }

    /// <summary>
    /// The address for the supervisor device bridge mode.
    /// </summary>
    [DataMember(Name = "modbusTcpAddress")]
    public int? ModbusTcpAddress { get; set; }

    /// <summary>
    /// The name for the supervisor device bridge mode.
    /// </summary>
    [DataMember(Name = "modbusTcpName")]
    public string ModbusTcpName { get; set; }

    /// <summary>
    /// The device model identification.
    /// </summary>
    [DataMember(Name = "model")]
    public ModelIdentification Model { get; set; }

    /// <summary>
    /// The device QR Code as a string.
    /// </summary>
    [DataMember(Name = "qrCode")]
    public string QrCode { get; set; }

    #endregion

    #region Methods

    public static LeanDeviceTemplate FromJson(string json) => GenericSerializerJson.FromText<LeanDeviceTemplate>(json);

    public static LeanDeviceTemplate FromJsonFile(string filePath)
    {
      // Null when the serializer reports that loading failed.
      return GenericSerializerJson.LoadFromFile(filePath, out LeanDeviceTemplate template) ? template : null;
    }

    public static LeanDeviceTemplate FromXmlFile(string filePath)
    {
      return GenericSerializerXml.LoadFromFile(filePath, out LeanDeviceTemplate template) ? template : null;
    }

    /// <summary>
    /// Builds a new instance on each call. All such templates share the fixed Id, but each gets the
    /// current UTC time as its release date, so two of them compare unequal through AuthoringNotes.
    /// </summary>
    public static LeanDeviceTemplate GetMicronetDetectionTemplate()
    {
      return new LeanDeviceTemplate()
      {
        Id = MicronetDetectionGuid,
        AuthoringNotes = new AuthoringNotes()
        {
          Author = AuthoringNotes.DalvatoAuthor,
          ReleaseDate = DateTime.UtcNow
        },
        Model = new ModelIdentification()
        {
          MaskId = ModelID.VirtualDeviceMaskId,
          PolyId = ModelID.AutoDiscoveryMicronetPolyId,
          ModelName = "Auto-Detection Dalvato"
        },
        Communication = new CommunicationInformation()
        {
          Protocol = DeviceProtocol.Micronet
        }
      };
    }

    public static LeanDeviceTemplate GetModbusDetectionTemplate()
    {
      // Same shape as the Micronet template, with the Modbus protocol and a 19200 baud rate.
      return new LeanDeviceTemplate()
      {
        Id = ModbusDetectionGuid,
        AuthoringNotes = new AuthoringNotes()
        {
          Author = AuthoringNotes.DalvatoAuthor,
          ReleaseDate = DateTime.UtcNow
        },
        Model = new ModelIdentification()
        {
          MaskId = ModelID.VirtualDeviceMaskId,
          PolyId = ModelID.AutoDiscoveryModbusPolyId,
          ModelName = "Auto-Detection Modbus"
        },
        Communication = new CommunicationInformation()
        {
          Protocol = DeviceProtocol.Modbus,
          BaudRate = 19200
        }
      };
    }

    public static LeanDeviceTemplate GetSupervisorDeviceTemplate()
    {
      // Communication is left null here.
      return new LeanDeviceTemplate()
      {
        Id = SupervisorDeviceGuid,
        AuthoringNotes = new AuthoringNotes()
        {
          Author = AuthoringNotes.DalvatoAuthor,
          ReleaseDate = DateTime.UtcNow
        },
        Model = new ModelIdentification()
        {
          MaskId = ModelID.VirtualDeviceMaskId,
          PolyId = ModelID.SupervisorDevicePolyId,
          ModelName = "TelevisGo"
        }
      };
    }

    public static bool operator !=(LeanDeviceTemplate x, LeanDeviceTemplate y) => !(x == y);

    /// <summary>
    /// Value equality through Equals: two nulls are equal, and null never equals an instance.
    /// </summary>
    public static bool operator ==(LeanDeviceTemplate x, LeanDeviceTemplate y) => x?.Equals(y) ?? y is null;

    /// <summary>
    /// Creates the tag set on first use and returns this for chaining. The tags are not guarded by
    /// _sync.
    /// </summary>
    public LeanDeviceTemplate AddCustomTag(string tag)
    {
      if (_customTags == null) _customTags = new Set<string>();

      _customTags.Add(tag);

      return this;
    }

    public void AddResource(LeanResourceDescriptor resource)
    {
      lock (_sync)
      {
        // A duplicate Id leaves the stored descriptor and both caches untouched.
        if (!ResourceDictionary.TryAdd(resource.Id, resource)) return;

        // Clearing both caches makes the next GetResources sort again and include the new item.
        _sortedResources = _acquiredResources = null;
      }
    }

    public object Clone() => DeepClone();

    public bool ContainsResource(ResourceId id)
    {
      lock (_sync) return ResourceDictionary.ContainsKey(id);
    }

    public LeanDeviceTemplate DeepClone()
    {
      // MemberwiseClone shares every reference field with the source; the lines below replace the
      // ones that must not be shared.
      if (!(MemberwiseClone() is LeanDeviceTemplate result)) return null;

      result.AuthoringNotes = AuthoringNotes?.DeepClone();
      result.Communication = Communication?.DeepClone();
      result.Model = Model?.DeepClone();
      // Round-trips through an array, so the clone gets its own tag set.
      result.CustomTagsAsArray = CustomTagsAsArray;
      if (_axes != null)
      {
        // A new list is assigned before filling it, otherwise AddRange would append to the list
        // the clone still shares with the source.
        result.Axes = new List<ChartAxis>();
        result.Axes.AddRange(from r in Axes select r.DeepClone());
      }

      if (_commands != null)
      {
        result.Commands = new List<LeanCommand>();
        result.Commands.AddRange(from r in Commands select r.DeepClone());
      }

      if (_commandKits != null)
      {
        result.CommandKits = new List<LeanCommandToolkit>();
        result.CommandKits.AddRange(from r in CommandKits select r.DeepClone());
      }

      if (_resources != null)
      {
        // Goes through SetResources, which gives the clone its own dictionary and clears the
        // copied caches.
        result.ResourceSetter = (from r in ResourceSetter select r.DeepClone()).ToList();
      }

      return result;
    }

    public override bool Equals(object obj) => Equals(obj as LeanDeviceTemplate);

    public bool Equals(LeanDeviceTemplate other)
    {
      if (other is null) return false;

      if (ReferenceEquals(this, other)) return true;

      if (Alias != other.Alias) return false;

      // Uses the AuthoringNotes equality operator, so notes are compared by value.
      if (AuthoringNotes != other.AuthoringNotes) return false;

      if (Communication != other.Communication) return false;

      if (ApplianceModel != other.ApplianceModel) return false;

      if (ApplianceSerialNumber != other.ApplianceSerialNumber) return false;

      if (FileLabel != other.FileLabel) return false;

      if (IsDefault != other.IsDefault) return false;

      if (LinkLabel != other.LinkLabel) return false;

      if (LinkUrl != other.LinkUrl) return false;

      if (ModbusTcpAddress != other.ModbusTcpAddress) return false;

      if (ModbusTcpName != other.ModbusTcpName) return false;

      if (Model != other.Model) return false;

      if (QrCode != other.QrCode) return false;

      // Reading these getters creates empty lists on either side, so a never-used list is compared
      // as an empty one.
      if (!Axes.HasTheSameElementsOf(other.Axes)) return false;

      if (!Commands.HasTheSameElementsOf(other.Commands)) return false;

      if (!CommandKits.HasTheSameElementsOf(other.CommandKits)) return false;

      // Compares the stored resources themselves, not the cached sorted lists.
      if (!ResourceDictionary.HasTheSameElementsOf(other.ResourceDictionary)) return false;

      return true;
    }

    /// <summary>
    /// The cached subset keeps the sorted order. It is not rebuilt when a descriptor's Acquired
    /// flag changes, only after InvalidateAcquiredResourceList or a resource change. Because the
    /// cached list is replaced rather than changed, a view returned earlier keeps its old contents.
    /// </summary>
    public IReadOnlyList<LeanResourceDescriptor> GetAcquiredResources()
    {
      lock (_sync)
      {
        if (_acquiredResources == null)
          _acquiredResources = GetResources().Where(r => r.Acquired).ToList();

        return _acquiredResources.AsReadOnly();
      }
    }

    public override int GetHashCode() => Id.GetHashCode();

    public IReadOnlyList<LeanResourceDescriptor> GetResources()
    {
      lock (_sync)
      {
        // The nested lock in SortResources is fine, since Monitor locks are re-entrant.
        if (_sortedResources == null) SortResources();

        return _sortedResources.AsReadOnly();
      }
    }

    /// <returns>Item1 determines whether acquired resources are clearly different: templates are about different models. Item2 determines whether the acquisition profile is clearly different.</returns>
    public (bool DifferentTemplates, bool DifferentAcquisitionProfile) HasADifferentAcquisitionProfileFrom(
      LeanDeviceTemplate other)
    {
      // No other template, or a different model, reports both kinds of difference.
      if (other == null)
      {
        return (true, true);
      }

      if (Model != other.Model)
      {
        return (true, true);
      }

      // Only online, non-virtual resource ids are compared. If this template has A online and B
      // offline while the other has both online, {A} differs from {A,B}, giving (false, true).
      var acquiredResourcesIds = GetResources().Where(r => r.Online && !r.IsVirtual).Select(r => r.Id);
      var sharedCommandResourcesIds = other.GetResources().Where(r => r.Online && !r.IsVirtual).Select(r => r.Id);
      bool hasDifferentAcquisitionProfile = !(acquiredResourcesIds.HasTheSameElementsOf(sharedCommandResourcesIds));

      return (false, hasDifferentAcquisitionProfile);
    }

    /// <summary>
    /// For callers that change Acquired on stored descriptors.
    /// </summary>
    public void InvalidateAcquiredResourceList()
    {
      lock (_sync)
        _acquiredResources = null;
    }

    /// <summary>
    /// Returns true only when a cached sorted list of matching size exists and some OrderIndex
    /// differs from its position. If the list is missing or stale, HasNormalOrder rebuilds it and
    /// this returns false. Example: cached [A0,B1,C2], then C.OrderIndex is set to -1, so the sort
    /// gives C,A,B renumbered 0,1,2 and the result is true.
    /// </summary>
    public bool NormalizeOrder()
    {
      lock (_sync)
      {
        if (HasNormalOrder()) return false;

        SortResources();

        return true;
      }
    }

    public LeanDeviceTemplate RemoveCustomTag(string tag)
    {
      // No-op when no tags exist yet.
      if (_customTags == null) return this;

      _customTags.Remove(tag);

      return this;
    }

    public void RemoveResource(ResourceId id)
    {
      lock (_sync)
      {
        // An unknown id changes nothing and keeps the caches.
        if (!ResourceDictionary.TryRemove(id, out _)) return;

        _sortedResources = _acquiredResources = null;
      }
    }

    public bool SaveAsJson(string jsonFilePath) =>
      GenericSerializerJson.SaveToFile(this, jsonFilePath);

    public bool SaveAsXml(string xmlFilePath) => GenericSerializerXml.SaveToFile(this, xmlFilePath);

    /// <summary>
    /// A null sequence clears all tags. Otherwise the tags are copied into a new set.
    /// </summary>
    public void SetCustomTags(IEnumerable<string> tags) =>
      CustomTagsAsArray = tags?.ToArray();

    public string ToJson() => GenericSerializerJson.ToText(this, true, null);

    /// <summary>
    /// Reading the counts creates the empty dictionary and list if needed. The supervisor template
    /// prints "TelevisGo (R:0, C:0)".
    /// </summary>
    public override string ToString()
    {
      return $"{ComputedName} (R:{ResourceDictionary.Count}, C:{Commands.Count})";
    }

    #endregion

    #region Indexers

    public LeanResourceDescriptor this[ResourceId id]
    {
      get
      {
        // Null when the id is absent.
        lock (_sync) return ResourceDictionary.TryGetValue(id, out var resource) ? resource : null;
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Guards the resource dictionary and both caches. Tags and the other lists are not covered.
    /// </summary>
    private readonly object _sync = new object();
    /// <summary>
    /// Fixed identifiers given by the built-in template factories.
    /// </summary>
    public static readonly Guid MicronetDetectionGuid = new Guid("C3FFDBB2-43B4-4103-912D-4B8FA2C2BC6B");
    public static readonly Guid ModbusDetectionGuid = new Guid("4507E319-2949-49A3-89DD-0AFA34759A0D");
    public static readonly Guid SupervisorDeviceGuid = new Guid("96DAA84E-C438-4895-BCC7-209E7786FE15");
    /// <summary>
    /// Acquired subset of _sortedResources; null means rebuild on the next read.
    /// </summary>
    private List<LeanResourceDescriptor> _acquiredResources;
    private List<ChartAxis> _axes;
    private TimeSpan? _chartTimeInterval;
    private List<LeanCommandToolkit> _commandKits;
    private List<LeanCommand> _commands;
    private Set<string> _customTags;

    /// <summary>
    /// The internal storage of resources; thread-safe
    /// </summary>
    private ConcurrentDictionary<ResourceId, LeanResourceDescriptor> _resources;

    /// <summary>
    /// Resources ordered by OrderIndex; null means sort on the next read.
    /// </summary>
    private List<LeanResourceDescriptor> _sortedResources;
    private static readonly TimeSpan DefaultChartTimeInterval = TimeSpan.FromHours(24);

    #endregion

    #region Serialization properties

    /// <summary>
    /// The collection of template resources.
    /// </summary>
    [DataMember(Name = "resources")]
    [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
    internal List<LeanResourceDescriptor> ResourceSetter
    {
      // A fresh copy in dictionary order, not OrderIndex order. ObjectCreationHandling.Replace
      // makes Json.NET build a new list and call the setter. Otherwise it would fill the copy
      // returned by this getter, and the loaded resources would be lost.
      get => ResourceDictionary.Values.ToList();

      set => SetResources(value);
    }

    /// <summary>
    /// The set of custom tags, as an array for JSON serialization.
    /// </summary>
    [DataMember(Name = "customTags")]
    [DefaultValue(null)]
    private string[] CustomTagsAsArray
    {
      get => _customTags?.ToArray();

      // Null stays null, which matches the DefaultValue(null) attribute.
      set => _customTags = value == null ? null : new Set<string>(value);
    }

    #endregion

    #region Helpers

    private ConcurrentDictionary<ResourceId, LeanResourceDescriptor> ResourceDictionary
    {
      get
      {
        // Created under the lock, so concurrent first reads get the same dictionary.
        lock (_sync) return _resources ?? (_resources = new ConcurrentDictionary<ResourceId, LeanResourceDescriptor>());
      }
    }

    private bool HasNormalOrder()
    {
      lock (_sync)
      {
        if (_sortedResources != null && _sortedResources.Count == ResourceDictionary.Count)
        {
          // Normal means each descriptor's OrderIndex equals its position in the sorted list.
          return !_sortedResources.Where((r, i) => r.OrderIndex != i).Any();
        }

        // A missing or stale cache is rebuilt, and this reports the order as normal.
        SortResources();
        return true;
      }
    }

    private void SetResources(IEnumerable<LeanResourceDescriptor> resources)
    {
      lock (_sync)
      {
        // Replaces the whole set and clears both caches. A null input leaves an empty dictionary.
        _resources = new ConcurrentDictionary<ResourceId, LeanResourceDescriptor>();
        _sortedResources = _acquiredResources = null;

        if (resources == null) return;

        // Null items and items with a null Id are skipped. For duplicate Ids the first one wins.
        foreach (var resource in resources)
          if (resource?.Id != null)
            _resources.TryAdd(resource.Id, resource);
      }
    }

    private void SortResources()
    {
      lock (_sync)
      {
        // LINQ OrderBy is stable, so equal indices keep their dictionary order. Indices 10, 3, 3
        // sort as 3, 3, 10 and are then renumbered 0, 1, 2.
        _sortedResources = ResourceDictionary.Values.OrderBy(r => r.OrderIndex).ToList();

        for (var i = 0; i < _sortedResources.Count; i++)
          if (ResourceDictionary.TryGetValue(_sortedResources[i].Id, out var resource))
            resource.OrderIndex = i;
      }
    }

    #endregion
  }
}
