/*
 * Keeps the current value of each known resource, keyed by its coordinates, in one collection. The
 * engine fills it with AddResource, updates it with UpdateValue and removes entries with
 * RemoveResource. Readers use the IBlackboard methods, which return null or false for unknown
 * coordinates. Save and Load move the contents through the BlackboardBinarization property, which
 * turns the collection into a list of coordinate and value pairs and back.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine
{
	[Serializable]
	[ArchiveType(9004)]
	public class Blackboard : IBlackboard
	{
		#region Constants
		private const uint BLACKBOARD_BINARIZATION_PID = 1;

		/// <summary>
		/// This value is used to create dictionary instances.
		/// </summary>
		private const int BLACKBOARD_STARTING_SIZE = 8191;
		#endregion // Constants

		#region Constructor
		public Blackboard()
		{
			_resourceValues = new ResourceDataValueCollection(BLACKBOARD_STARTING_SIZE);
		}
		#endregion // Constructor

        #region IBlackboard Members
        
        public IResourceDataValue GetResourceValue(ResourceCoordinates coordinates)
		{
			ResourceDataValue result = null;

			// Unknown coordinates give null.
			if (_resourceValues.ContainsKey(coordinates))
				result = _resourceValues[coordinates];

			return result;
		}
		
		public Dictionary<ResourceCoordinates, IResourceDataValue> GetResourceValues()
		{
			// Builds a new dictionary, so callers that add or remove keys leave the blackboard's
			// own collection unchanged.
			var result = new Dictionary<ResourceCoordinates, IResourceDataValue>();
			foreach (var kvp in _resourceValues)
				result.Add(kvp.Key, kvp.Value);
			return result;
		}

		public bool SetResourceValue<T>(ResourceCoordinates coordinates, T value)
		{
			// Returns false when the coordinates were never added, or when the stored value throws
			// on the given value.
			if (!_resourceValues.ContainsKey(coordinates))
				return false;

			ResourceDataValue resourceValue = _resourceValues[coordinates];

			try
			{
				resourceValue.DataValue.SetValue(value);
			}
			catch
			{
				return false;
			}

			return true;
		}
		#endregion // IBlackboard Members
		
        #region Archiving Members

		public byte[] Save()
		{
			Conversion.ObjectSerializer cs = new Conversion.ObjectSerializer();
			// The property getter builds a fresh list under the collection lock, so the saved
			// bytes are a snapshot.
			cs.WriteObject(BlackboardBinarization);
			return cs.Serialize();
		}

		public bool Load(byte[] datas)
		{
			Conversion.ObjectSerializer cf = new Conversion.ObjectSerializer();
			cf.SetPayload(datas);
			// The setter adds the loaded pairs to whatever entries are already present. Load
			// returns true whenever no exception escapes.
			BlackboardBinarization = cf.Deserialize(0) as BlackboardBinarizationList;
			return true;
		}
		#endregion // Archiving Members

		#region Binarization
		
        [ArchiveProperty(BLACKBOARD_BINARIZATION_PID)]
		public BlackboardBinarizationList BlackboardBinarization
		{
			get
			{
				BlackboardBinarizationList result = new BlackboardBinarizationList();

				lock (_resourceValues)
				{
					foreach (var kvp in _resourceValues)
					{
						BlackboardBinarizationItem item = new BlackboardBinarizationItem(
							kvp.Key, kvp.Value);
						result.Add(item);
					}
				}
				return result;
			}
			set
			{
				lock (_resourceValues)
				{
					foreach (BlackboardBinarizationItem item in value)
					{
						_resourceValues.Add(item.ResourceCoordinates, item.ResourceDataValue);
					}
				}
			}
		}

		#endregion // Binarization

		#region Public Methods
		/// <summary>
		/// Update the value of a ResourceCoordinate.
		/// </summary>
		internal void UpdateValue(ResourceCoordinates coordinates, DataValue value)
		{
			// Unknown coordinates are logged as an error and skipped, so in a list update the
			// remaining items are still processed.
			if (!_resourceValues.ContainsKey(coordinates))
			{
				string message = String.Format(Conversion.EmbeddedStringTable.ReadString(1), coordinates);
				EngineLog.AddMessage(EngineLogClass.Error, new string[]{ Conversion.EmbeddedStringTable.ReadString(48),message});
				return;
			}
			// update the resource value
			_resourceValues[coordinates].SetDataValue(value, true);
		}

		/// <summary>
		/// Update a ResourceDataValueList.
		/// </summary>
		internal void UpdateValue(ResourceDataValueList list)
		{
		    foreach (var item in list)
		    {
		        ResourceCoordinates coordinates = item.ResourceCoordinates;
		        DataValue value = item.DataValue;
		        UpdateValue(coordinates, value);
		    }
		}
 
		/// <summary>
		/// Add a ResourceDataModel. 
		/// </summary>
		internal void AddResource(ResourceDataModel model)
		{
			ResourceDataValue value = new ResourceDataValue(model);
			ResourceCoordinates coordinates = value.ResourceCoordinates;

			// Adding a resource whose coordinates are already present logs a warning and then
			// replaces the earlier value.
			if (_resourceValues.ContainsKey(coordinates))
			{
				string message = String.Format(Conversion.EmbeddedStringTable.ReadString(190), coordinates);
				EngineLog.AddMessage(EngineLogClass.Warning, new string[]{ Conversion.EmbeddedStringTable.ReadString(291),message});
				_resourceValues[coordinates] = value;
			}
			else
			{
				_resourceValues.Add(coordinates, value);
			}
		}

		/// <summary>
		/// Remove a ResourceDataModel.
		/// </summary>
		internal void RemoveResource(ResourceDataModel model)
		{
			// Create a ResourceDataValue
			ResourceDataValue value = new ResourceDataValue(model);
			
			// Get its ResourceCoordinates
			ResourceCoordinates coordinates = value.ResourceCoordinates;
			
			// Remove from blackboard
			if (_resourceValues.ContainsKey(coordinates))
			{
				// The new value object is built only to get the model's coordinates. Coordinates
				// that are absent are ignored.
				_resourceValues.Remove(coordinates);
			}
		}
		#endregion // Public Methods

		#region Private Fields
		/// <summary>
		/// Created with BLACKBOARD_STARTING_SIZE. BlackboardBinarization also uses it as its lock
		/// object.
		/// </summary>
		private readonly ResourceDataValueCollection _resourceValues;
		#endregion // Private Fields
	}

	/// <summary>
	/// List form in which Blackboard's contents are archived, one item per coordinate.
	/// </summary>
	[Serializable]
	[ArchiveType(9006)]
	public class BlackboardBinarizationList : List<BlackboardBinarizationItem>
	{
		public BlackboardBinarizationList() : 
			base() {}
	}
}
