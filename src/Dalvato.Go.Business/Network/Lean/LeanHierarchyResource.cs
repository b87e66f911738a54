/*
 * Presents a resource descriptor as a general resource inside a device hierarchy, forwarding most
 * properties to the descriptor. When a data-acquisition resource is supplied, its resource type,
 * value type, label and binary layout take precedence over the descriptor. Coordinates and
 * historical metadata are computed on first read and cached, and the value type is fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Common.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Supervisor.LogicalParts;

namespace Dalvato.Go.Business.Network.Lean
{
	/// <inheritdoc />
	/// <summary>
	/// Lean replacement for DeviceResource
	/// </summary>
	public sealed class LeanHierarchyResource : IGeneralResource
	{
		/// <inheritdoc />
		public LeanHierarchyResource(LeanResourceDescriptor linked, LeanHierarchyDevice parent, IDaResource damResource)
		{
			Descriptor = linked;
			ParentDevice = parent;
			DamResource = damResource;
			// Assigned last because it reads DamResource and, through ResourceType, the
			// descriptor, both set above.
			ValueType = ComputeValueType();
		}

		/// <inheritdoc />
		public LeanHierarchyResource(LeanResourceDescriptor linked, LeanHierarchyDevice parent)
		{
			Descriptor = linked;
			ParentDevice = parent;
			// Without an acquisition resource, types come from the descriptor and
			// HistoricalMetadata stays null.
			DamResource = null;
			ValueType = ComputeValueType();
		}

		/// <inheritdoc />
		public ResourceCategory Category => Descriptor.ResourceCategory;

		/// <inheritdoc />
		public string Color
		{
			get => Descriptor.Chart ? Descriptor.ChartColor.ToHtml() : null;
			// Null turns charting off but keeps the stored colour; a non-null value only sets the
			// colour and does not enable Chart, so the getter keeps returning null while charting
			// is off.
			set
			{
				if (value == null)
				{
					Descriptor.Chart = false;
				}
				else
				{
					Descriptor.ChartColor = value.FromHtml();
				}
			}
		}

		/// <inheritdoc />
		public TimeSpan? ComputedAlarmDelay { get => Descriptor.AlarmDelay; set => Descriptor.AlarmDelay = value; }

		/// <summary>
		/// Null when the two-argument constructor is used.
		/// </summary>
		private IDaResource DamResource { get; }

		/// <summary>
		/// Filled on first read from the parent coordinates plus the descriptor id; later changes
		/// to either are not picked up.
		/// </summary>
		private ResourceCoordinates _resourceCoordinates;

		/// <inheritdoc />
		public ResourceCoordinates Coordinates
			=> _resourceCoordinates ?? (_resourceCoordinates = ParentDevice.Coordinates + Descriptor.Id);

		/// <inheritdoc />
		public IGeneralValue CurrentValue { get; set; }

		/// <inheritdoc />
		public TranslatableDescription Description
		{
			get
			{
				// Read once because each Id read goes through Coordinates; a missing index gives a
				// null value and type None.
				var id = Id;
				return new TranslatableDescription(id.TypeCode, id.Index?.Value, id.Index?.Type ?? TypeCodeIndexType.None);
			}
		}

		/// <inheritdoc />
		public LeanResourceDescriptor Descriptor { get; }

		/// <inheritdoc />
		public IGeneralDevice Device => ParentDevice;

		/// <summary>
		/// Stays null without an acquisition resource, so each read re-checks the condition and
		/// returns null.
		/// </summary>
		private DataValueStructure _historicalMetadata;

		/// <inheritdoc />
		public DataValueStructure HistoricalMetadata
			=> _historicalMetadata ??
				(_historicalMetadata = DamResource == null
					? null
					: new DataValueStructure(
						DamResource.BinaryRepresentationLength,
						DamResource.DecimalPosition,
						DamResource.IsSigned));


		/// <inheritdoc />
		public ResourceId Id => Coordinates.ResourceId;

		/// <inheritdoc />
		public decimal Index => Descriptor.OrderIndex;

		/// <inheritdoc />
		public bool IsAlarm => ResourceType == ResourceType.Alarm;

		/// <inheritdoc />
		public bool IsHaccp => Descriptor.Haccp;

		/// <inheritdoc />
		public bool IsNoLink => !IsVirtual && ParentDevice.IsNoLink;

		/// <inheritdoc />
		public bool IsOnline { get => Descriptor.Acquired; set => Descriptor.Acquired = value; }

		/// <inheritdoc />
		public bool IsVirtual => Descriptor.IsVirtual || CompactResource.VirtualResourceIds.Contains(Id);

		/// <inheritdoc />
		public IEnumerable<ResourceLabel> Labels
		{
			// Yields one label per enabled flag in the order energy, quick, historical, where
			// historical logging maps to ResourceLabel.None; no flags gives an empty sequence.
			get
			{
				if (Descriptor.Energy)
				{
					yield return ResourceLabel.Energy;
				}

				if (Descriptor.LoggedQuick)
				{
					yield return ResourceLabel.Quick;
				}

				if (Descriptor.LoggedHistorical)
				{
					yield return ResourceLabel.None;
				}
			}
		}

		/// <inheritdoc />
		public string LongAlias { get => Descriptor.Alias; set => Descriptor.Alias = value; }

		/// <inheritdoc />
		public string MeasurementUnit => Descriptor.Unit;

		/// <inheritdoc />
		public string MeasurementUnitCode => Descriptor.UnitCodeSelected;

		/// <inheritdoc />
		public IEnumerable<string> MeasurementUnitCodeList => Descriptor.UnitCodes;

		/// <inheritdoc />
		public string P0435Label => DamResource?.Label ?? string.Empty;

		/// <inheritdoc />
		public LeanHierarchyDevice ParentDevice { get; }

		/// <inheritdoc />
		public ResourceType ResourceType => DamResource?.ResourceType ?? Descriptor.TheoreticalResourceType;

		/// <inheritdoc />
		public string ShortAlias { get => LongAlias; set => LongAlias = value; }
		
		/// <inheritdoc />
		public string ShortName => Descriptor.Id.ToString();

		/// <inheritdoc />
		public decimal? ThresholdHigh
		{
			// Returns null when the descriptor, virtual alarm or high limit is missing.
			get => Descriptor?.VirtualAlarm?.High?.Threshold;
			set
			{
				if (Descriptor == null)
				{
					return;
				}

				// Missing containers are created on demand, so even setting null leaves an empty
				// virtual alarm and high limit behind.
				if (Descriptor.VirtualAlarm == null)
				{
					Descriptor.VirtualAlarm = new LeanVirtualAlarm();
				}

				if (Descriptor.VirtualAlarm.High == null)
				{
					Descriptor.VirtualAlarm.High = new LeanAlarmLimit();
				}

				Descriptor.VirtualAlarm.High.Threshold = value;
			}
		}

		/// <inheritdoc />
		public decimal? ThresholdLow
		{
			get => Descriptor?.VirtualAlarm?.Low?.Threshold;
			set
			{
				if (Descriptor == null)
				{
					return;
				}

				// Same on-demand creation as ThresholdHigh, here for the low limit.
				if (Descriptor.VirtualAlarm == null)
				{
					Descriptor.VirtualAlarm = new LeanVirtualAlarm();
				}

				if (Descriptor.VirtualAlarm.Low == null)
				{
					Descriptor.VirtualAlarm.Low = new LeanAlarmLimit();
				}

				Descriptor.VirtualAlarm.Low.Threshold = value;
			}
		}

		/// <inheritdoc />
		public TranslationEntry Translation => SupervisorVirtualDevice.Descriptors.TryGetValue(Coordinates, out var logical) ? logical.Translation : TranslationEntry.Void;

		/// <inheritdoc />
		public bool UsesShortAlias => false;

		/// <inheritdoc />
		public DataValueType ValueType { get; }

		/// <summary>
		/// The acquisition value type wins when present; otherwise digital inputs and alarms are
		/// digital and every other type, including unknown, uses auto-detection.
		/// </summary>
		private DataValueType ComputeValueType()
		{
			return DamResource?.ValueType ?? ResourceType switch
			{
				ResourceType.ReadOnly         => DataValueType.PerformAutoDetection,
				ResourceType.ReadWrite        => DataValueType.PerformAutoDetection,
				ResourceType.OnOffDigitalInput   => DataValueType.Digital,
				ResourceType.OnOffDigitalOutput  => DataValueType.PerformAutoDetection,
				ResourceType.Alarm            => DataValueType.Digital,
				ResourceType.Unknown          => DataValueType.PerformAutoDetection,
				_                             => DataValueType.PerformAutoDetection
			};
		}

		/// <inheritdoc />
		public int CompareTo(IGeneralResource other) => other != null ? Coordinates.CompareTo(other.Coordinates) : -1;

		/// <inheritdoc />
		public LeanHierarchyResource GetDetachedCopy(LeanHierarchyDevice newParent)
			=> new LeanHierarchyResource(Descriptor?.DeepClone(), newParent);

		/// <inheritdoc />
		public override string ToString() => $"{Coordinates.DeviceCoordinates} {Descriptor}";
	}
}
