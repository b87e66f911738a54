/*
 * Pairs one resource's coordinates with its value so that the blackboard can be archived as a
 * list. The coordinates are excluded from XML and have no setter. They are written and restored
 * through ResourceCooridnatesProxy, which wraps them on read and unwraps them on write.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine
{
	[Serializable]
	[ArchiveType(9005)]
	public class BlackboardBinarizationItem
	{
		#region Constructor

		/// <summary>
		/// Leaves both fields unset until the archived properties are assigned.
		/// </summary>
		public BlackboardBinarizationItem()
		{
		}

		public BlackboardBinarizationItem(
			ResourceCoordinates resourceCoordinates,
			ResourceDataValue resourceDataValue)
		{
			_resourceCoordinates = resourceCoordinates;
			_resourceDataValue = resourceDataValue;
		}

		#endregion // Constructor

		#region Public Properties

		[XmlIgnore]
		public ResourceCoordinates ResourceCoordinates
		{
			get
			{
				return _resourceCoordinates;
			}
		}

		[ArchiveProperty(RESOURCE_COORDINATES_PROXY_PID)]
		public ResourceCoordinatesProxy ResourceCooridnatesProxy
		{
			get
			{
				return new ResourceCoordinatesProxy(_resourceCoordinates);
			}
			set
			{
				// After the parameterless constructor, assigning this proxy is the only way
				// _resourceCoordinates gets set.
				_resourceCoordinates = value.ResourceCoordinates;
			}
		}

		[ArchiveProperty(RESOURCE_DATA_VALUE_PID)]
		public ResourceDataValue ResourceDataValue
		{
			get
			{
				return _resourceDataValue;
			}
			set
			{
				_resourceDataValue = value;
			}
		}
		#endregion // Public Properties

		#region Private Fields

		private ResourceCoordinates _resourceCoordinates;
		private ResourceDataValue _resourceDataValue;
		#endregion // Private Fields

		#region Constants

		private const uint RESOURCE_COORDINATES_PROXY_PID = 1;
		private const uint RESOURCE_DATA_VALUE_PID = 2;
		#endregion
	}
}
