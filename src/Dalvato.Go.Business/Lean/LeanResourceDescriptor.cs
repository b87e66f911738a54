/*
 * Describes one resource as serializable data: its Id, display and unit settings, a set of system
 * tags and a separate set of custom tags. Boolean flags such as Online, Pinned or LoggedHistorical
 * have no fields of their own. They read through HasTag and write through ChangeSystemTag, which
 * creates the tag set on the first addition. The resource type and category are derived from the
 * same tags. JSON passes only through DataMember members, with both tag sets exposed as private
 * string arrays that DeepClone also uses to copy them. Equality compares the data fields and tag
 * collections, while hashing and ordering use the Id alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Serialization;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Newtonsoft.Json;
using ResourceId = Dalvato.Go.BusinessObjects.Ids.ResourceId;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// Only members marked DataMember take part in serialization, so the boolean flags travel
    /// inside the "tags" array rather than as separate fields.
    /// </summary>
    [DataContract]
    public sealed class LeanResourceDescriptor : IDeepCloneable<LeanResourceDescriptor>, ICloneable, IEquatable<LeanResourceDescriptor>, IComparable<LeanResourceDescriptor>, ISurrogateId
    {
        /// <summary>
        /// Null until a custom tag is added or CustomTagsAsArray is set; it is kept apart from
        /// _tags, so custom tags never drive the flag properties, the type or the category.
        /// </summary>
        private Set<string> _customTags;

        /// <summary>
        /// Created on first read of Mutation; DeepClone does not replace it, so a clone made after
        /// that read shares the same instance with its source.
        /// </summary>
        private LeanResourceDescriptorMutation _mutation;
        /// <summary>
        /// Null until a system tag is added. Flag getters such as Online use HasTag, so on a
        /// fresh descriptor they return false.
        /// </summary>
        private Set<string> _tags;
        /// <summary>
        /// Backing list for UnitCodes; the getter swaps null for a new empty list, so readers of
        /// UnitCodes never see null, even after null is assigned.
        /// </summary>
        private List<string> _unitCodes;

        /// <summary>
        /// The point's coordinates come from the + operator between the given device coordinates
        /// and this Id; the point holds a reference to this descriptor, so later tag changes show
        /// through it.
        /// </summary>
        public LeanResourcePoint GetPoint(DeviceCoordinates deviceCoordinates)
        {
            return new LeanResourcePoint {Coordinates = deviceCoordinates + this.Id, Descriptor = this};
        }

        /// <summary>
        /// Has no storage of its own: it reads and writes the same "online" system tag as Online.
        /// </summary>
        public bool Acquired
        {
            get { return Online; }
            set { Online = value; }
        }

        [DataMember(Name = "alarmDelay")]
        public TimeSpan? AlarmDelay { get; set; }

        [DataMember(Name = "alias")]
        public string Alias { get; set; }

        public bool Chart
        {
            // Charting counts as on when any ARGB component is non-zero; a colour with all four at
            // zero, such as Color.Empty, means off.
            get { return !(ChartColor.A == 0 && ChartColor.R == 0 && ChartColor.G == 0 && ChartColor.B == 0); }
            set
            {
                if (value)
                {
                    // Turning charting on keeps a colour already chosen and falls back to the
                    // presentation default only when none is set.
                    if (ChartColor == Color.Empty)
                    {
                        ChartColor = PresentationConstants.DalvatoColor;
                    }
                }
                else
                {
                    // Turning off stores Color.Empty, which the getter reads back as false.
                    ChartColor = Color.Empty;
                }
            }
        }

        [DataMember(Name = "chartColor")]
        [JsonConverter(typeof(JsonHtmlColorConverter))]
        public Color ChartColor { get; set; }

        [DataMember(Name = "computed")]
        public VirtualResourceComputation Computed { get; set; }

        /// <see cref="Tags"/>
        public IReadOnlyCollection<string> CustomTags => _customTags?.ToReadOnlyCollection();

        public bool Energy
        {
            get { return HasTag("energy"); }
            set { ChangeSystemTag(value, "energy"); }
        }

        public bool Haccp
        {
            get { return HasTag("haccp"); }
            set { ChangeSystemTag(value, "haccp"); }
        }

        [DataMember(Name = "id")]
        [JsonConverter(typeof(ResourceId.JsonConverter))]
        public ResourceId Id { get; set; }

        /// <summary>
        /// Surrogate id, converted into a serializable type.
        /// </summary>
        public object IdSurrogate
        {
            get { return Id.ToString(); }
            // A value that is not a string reaches ResourceId.Parse as null.
            set { Id = ResourceId.Parse(value as string); }
        }

        /// <summary>
        /// Indicate whether a resource is a real one or a virtual one.
        /// </summary>
        public bool IsVirtual => Computed != null;

        public bool LoggedHistorical
        {
            get { return HasTag("log"); }
            set { ChangeSystemTag(value, "log"); }
        }

        public bool LoggedQuick
        {
            get { return HasTag("logQuick"); }
            set { ChangeSystemTag(value, "logQuick"); }
        }

        /// <summary>
        /// Acquired reads the same tag as Online, so this is true exactly when Online is true; the
        /// logging flags do not change the result.
        /// </summary>
        public bool MustBeAcquired => Online && (Acquired || LoggedHistorical || LoggedQuick);
        public LeanResourceDescriptorMutation Mutation => _mutation ?? (_mutation = new LeanResourceDescriptorMutation());

        [DataMember(Name = "notify")]
        public bool Notify { get; set; }

        public bool Online
        {
            get { return HasTag("online"); }
            set { ChangeSystemTag(value, "online"); }
        }

        [DataMember(Name = "orderIndex")]
        public decimal OrderIndex { get; set; }

        public bool Pinned
        {
            get { return HasTag("pin"); }
            set { ChangeSystemTag(value, "pin"); }
        }

        public ResourceCategory ResourceCategory
        {
            get
            {
                // Builds a flags value by OR-ing one flag per recognised tag; tags {fan, door}
                // give Door | Fan, and no matching tag leaves the default value. GetCategoryTags
                // in LeanTranspositions maps the other way.
                var output = default(ResourceCategory);
                if (Tags == null)
                {
                    return output;
                }

                if (Tags.Contains("compressor"))
                {
                    output |= ResourceCategory.Compressor;
                }

                if (Tags.Contains("defrost"))
                {
                    output |= ResourceCategory.Defrost;
                }

                if (Tags.Contains("door"))
                {
                    output |= ResourceCategory.Door;
                }

                if (Tags.Contains("fan"))
                {
                    output |= ResourceCategory.Fan;
                }

                return output;
            }
        }

        public bool Starred
        {
            get { return HasTag("star"); }
            set { ChangeSystemTag(value, "star"); }
        }

        /// <see cref="CustomTags"/>
        public IReadOnlyCollection<string> Tags => _tags?.ToReadOnlyCollection();

        public ResourceType TheoreticalResourceType
        {
            get
            {
                // A descriptor with no tag set gets the default type, while one whose tags were
                // all removed has an empty set and falls through to Id.GuessedResourceType.
                if (Tags == null)
                {
                    return default(ResourceType);
                }

                // Checks run in a fixed order and the first match wins. Analog with output gives
                // AnalogOutput, and analog with input gives AnalogInput because the input tag is
                // never read. Digital plus alarm gives DigitalInput because digital is tested
                // before alarm.
                bool isOut = Tags.Contains("output");
                if (isOut && Tags.Contains("analog"))
                {
                    return ResourceType.AnalogOutput;
                }

                if (isOut && Tags.Contains("digital"))
                {
                    return ResourceType.DigitalOutput;
                }

                if (Tags.Contains("analog"))
                {
                    return ResourceType.AnalogInput;
                }

                if (Tags.Contains("digital"))
                {
                    return ResourceType.DigitalInput;
                }

                if (Tags.Contains("status"))
                {
                    return ResourceType.Parameter;
                }

                if (Tags.Contains("alarm"))
                {
                    return ResourceType.Alarm;
                }

                // Reached only when none of the recognised type tags is present, for example after
                // adding the empty tag list GetResourceTypesTags yields for AnyValue.
                return Id.GuessedResourceType;
            }
        }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        [DataMember(Name = "unitCodes")]
        public List<string> UnitCodes
        {
            get { return _unitCodes ?? (_unitCodes = new List<string>()); }
            set { _unitCodes = value; }
        }

        [DataMember(Name = "unitCodeSelected")]
        public string UnitCodeSelected { get; set; }

        [DataMember(Name = "virtualAlarm")]
        public LeanVirtualAlarm VirtualAlarm { get; set; }

        public string GetComputedMeasurementUnit(CultureInfo culture)
        {
            // An explicit Unit, including one set by SetMultipleUnitCodes, wins over the selected
            // unit code; null comes back only when both are null.
            if (Unit != null)
            {
                return Unit;
            }

            if (UnitCodeSelected == null)
            {
                return null;
            }

            // Reached only with Unit null, so the facade resolves the text from the selected code
            // and the given culture.
            return Presentation.Presentation.Facade.MeasurementUnit(culture, Unit, UnitCodeSelected);
        }

        #region STATICS

        private static int CompareThese(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            // Null-safe ordering behind the relational operators: two nulls are equal, a null
            // sorts before any descriptor, and two non-null descriptors are ordered by Id through
            // CompareTo.
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return x.CompareTo(y);
        }

        /// <summary>
        /// Becomes a LeanResourceDescriptor from a Partial Json String
        /// </summary>
        public static LeanResourceDescriptor FromJson(string json)
        {
            // Newtonsoft honours the DataContract attributes, so only DataMember members,
            // including the private tag arrays, are read; absent tag arrays leave the tag sets
            // null.
            return JsonConvert.DeserializeObject<LeanResourceDescriptor>(json);
        }

        #region Operators

        public static bool operator !=(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            return !(x == y);
        }

        public static bool operator <(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            return CompareThese(x, y) < 0;
        }

        public static bool operator <=(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            return CompareThese(x, y) <= 0;
        }

        public static bool operator ==(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            // The ?? binds looser than ==, so when x is null the result is whether y is also null;
            // the cast to object keeps that test from calling this operator again.
            return x?.Equals(y) ?? (object) y == null;
        }

        public static bool operator >(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            return CompareThese(x, y) > 0;
        }

        public static bool operator >=(LeanResourceDescriptor x, LeanResourceDescriptor y)
        {
            return CompareThese(x, y) >= 0;
        }

        #endregion Operators

        #endregion STATICS

        public LeanResourceDescriptor AddCustomTag(string tag)
        {
            if (_customTags == null)
            {
                _customTags = new Set<string>();
            }

            _customTags.Add(tag);

            return this;
        }

        public LeanResourceDescriptor AddSystemTag(string tag)
        {
            if (_tags == null)
            {
                _tags = new Set<string>();
            }

            _tags.Add(tag);

            return this;
        }

        public LeanResourceDescriptor AddSystemTags(IEnumerable<string> tags)
        {
            // The sequence must not be null, since foreach over null throws; each tag goes through
            // AddSystemTag, which creates the set on the first one.
            foreach (string tag in tags)
            {
                AddSystemTag(tag);
            }

            return this;
        }

        /// <summary>
        /// Determina se una risorsa può avere soglie virtuali.
        /// </summary>
        /// <returns>
        /// <c>true</c> se la risorsa è virtualizzabile; altrimenti, <c>false</c>.
        /// </returns>
        public bool CanHaveVirtualThresholds()
        {
            var resourceType = TheoreticalResourceType;

            // The type comes from the tag rules in TheoreticalResourceType, so changing the
            // analog, digital, status or output tags changes this answer.
            bool isVirtualizable = resourceType.IsAnalog() || resourceType.IsDigital() || resourceType == ResourceType.Parameter;

            return isVirtualizable;
        }

        /// <summary>
        /// Adds or removes the specified tag.
        /// </summary>
        public LeanResourceDescriptor ChangeCustomTag(bool value, string tag)
        {
            if (value)
            {
                return AddCustomTag(tag);
            }

            return RemoveCustomTag(tag);
        }

        /// <summary>
        /// Adds or removes the specified tag.
        /// </summary>
        public LeanResourceDescriptor ChangeSystemTag(bool value, string tag)
        {
            if (value)
            {
                return AddSystemTag(tag);
            }

            return RemoveSystemTag(tag);
        }

        public object Clone()
        {
            return DeepClone();
        }

        public int CompareTo(LeanResourceDescriptor other)
        {
            // Orders by Id alone with the default ResourceId comparer; a null other gives -1.
            return other == null ? -1 : Comparer<ResourceId>.Default.Compare(Id, other.Id);
        }

        /// <summary>
        /// Clona oggetto in modo profondo.
        /// </summary>
        public LeanResourceDescriptor DeepClone()
        {
            // MemberwiseClone copies every field, so reference-typed ones still point at the
            // source's objects. The next lines replace the tag sets and the unit code list with
            // new copies, so tag or code edits on the clone leave the source alone. Computed,
            // VirtualAlarm and the mutation object stay shared.
            var clone = MemberwiseClone() as LeanResourceDescriptor;
            if (clone == null)
            {
                return null;
            }

            clone.TagsAsArray = TagsAsArray?.ToArray();
            clone.CustomTagsAsArray = CustomTagsAsArray?.ToArray();
            // Reading UnitCodes on the source creates its list if it was null, so cloning leaves
            // the source holding an empty list instead of null.
            clone.UnitCodes = UnitCodes.ToList();

            return clone;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LeanResourceDescriptor);
        }

        public bool Equals(LeanResourceDescriptor other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Se i tipi sono distinti
            if (GetType() != other.GetType())
                return false;

            // Every data field is compared, ChartColor by its ARGB value, so a named colour and an
            // unnamed one with the same components match. Tags and unit codes are compared as
            // collections through HaveTheSameElements.
            if (Id != other.Id)
                return false;

            if (AlarmDelay != other.AlarmDelay)
                return false;

            if (Alias != other.Alias)
                return false;

            if (ChartColor.ToArgb() != other.ChartColor.ToArgb())
                return false;

            if (Computed != other.Computed)
                return false;

            if (IsVirtual != other.IsVirtual)
                return false;

            if (Notify != other.Notify)
                return false;

            if (OrderIndex != other.OrderIndex)
                return false;

            if (Unit != other.Unit)
                return false;

            if (UnitCodeSelected != other.UnitCodeSelected)
                return false;

            if (VirtualAlarm != other.VirtualAlarm)
                return false;

            if (!Tags.HaveTheSameElements(other.Tags))
                return false;

            if (!CustomTags.HaveTheSameElements(other.CustomTags))
                return false;

            if (!UnitCodes.HaveTheSameElements(other.UnitCodes))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Uses the Id alone, which stays consistent with Equals because equal descriptors must
            // share an Id; a null Id hashes to 0.
            return Id?.GetHashCode() ?? 0;
        }

        public bool HasCustomTag(string tag)
        {
            return CustomTags?.Contains(tag) == true;
        }

        public bool HasTag(string tag)
        {
            // Looks only in the system tags; the same text in the custom tags is found by
            // HasCustomTag instead.
            return Tags?.Contains(tag) == true;
        }

        public LeanResourceDescriptor RemoveCustomTag(string tag)
        {
            // With no set there is nothing to remove; removing the last tag leaves an empty set
            // rather than null, so CustomTags then returns an empty collection.
            if (_customTags == null)
            {
                return this;
            }

            _customTags.Remove(tag);
            return this;
        }

        public LeanResourceDescriptor RemoveSystemTag(string tag)
        {
            // An emptied set stays non-null, so TheoreticalResourceType then falls back to
            // Id.GuessedResourceType instead of the default type.
            if (_tags == null)
            {
                return this;
            }

            _tags.Remove(tag);
            return this;
        }

        public void SetCustomTags(IEnumerable<string> tags)
        {
            // Replaces the whole custom tag set with the given tags; null removes the set, so
            // CustomTags returns null afterwards.
            CustomTagsAsArray = tags?.ToArray();
        }

        public void SetMultipleUnitCodes()
        {
            // Does nothing when Unit already has text or there are no codes. Otherwise it stores
            // one unit text aggregated from all codes in the system language culture, which
            // GetComputedMeasurementUnit then returns ahead of the selected code.
            if (!string.IsNullOrEmpty(Unit))
            {
                return;
            }

            if (UnitCodes.Count == 0)
            {
                return;
            }

            var system = BusinessObjects.Settings.GenericSettings.GenericSettings.SystemLanguage;

            Unit = Presentation.Presentation.Facade.AggregatedMeasurementUnit(system.Culture, UnitCodes);
        }

        public override string ToString()
        {
            return $"{Id} {Alias}";
        }

        #region Only As/From JsonConversion

        /// <summary>
        /// Just for the json
        /// </summary>
        [DataMember(Name = "customTags")]
        [DefaultValue(null)]
        string[] CustomTagsAsArray
        {
            // Used by serialization and DeepClone: the getter yields null when no custom set
            // exists, and the setter builds a new set from the array or clears the set on null.
            get { return _customTags?.ToArray(); }
            set { _customTags = value == null ? null : new Set<string>(value); }
        }

        /// <summary>
        /// Just for the json
        /// </summary>
        [DataMember(Name = "tags")]
        [DefaultValue(null)]
        string[] TagsAsArray
        {
            // Same shape for the system tags, so deserializing a "tags" array is what turns on
            // flags such as Online and Pinned.
            get { return _tags?.ToArray(); }
            set { _tags = value == null ? null : new Set<string>(value); }
        }

        #endregion Only As/From JsonConversion
    }
}
