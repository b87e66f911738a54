using System.Collections.Generic;

using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
	/// <summary>
	/// Abstract class for making a request based on the MemoryMap to be valorized
	/// </summary>
	public abstract class MemoryMapActionRequest<T> : DeviceRequest<T> where T : Device
	{
		private MemoryAddressCollection _memoryAddresses;
		private MemoryMap _memoryMap;
		private PriorityQueueLevel _priorityLevel;

		/// <summary>
		/// List of FieldAccessToMemoryMap converted from DataModelCollection.
		/// </summary>
		private List<FieldAccessToMemoryMap> _fieldAccessToMemoryMapCollection;

		/// <summary>
		/// Initializes a new instance of the MemoryMapActionRequest class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="memoryAddresses">The memory addresses.</param>
		/// <param name="memoryMap">The memory map.</param>
		/// <param name="priorityLevel">The priority level.</param>
		internal MemoryMapActionRequest(T device, MemoryAddressCollection memoryAddresses, MemoryMap memoryMap, PriorityQueueLevel priorityLevel)
			: base(device)
		{
			_memoryAddresses = memoryAddresses;
			_memoryMap = memoryMap;
			_priorityLevel = priorityLevel;
		}

		/// <summary>
		/// Gets local MemoryMap
		/// </summary>
		public MemoryMap MemoryMap
		{
			get { return _memoryMap; }
			// Derived classes may replace the map given to the constructor, for example with one
			// filled by the replies.
			protected set { _memoryMap = value; }
		}

		/// <summary>
		/// Finalize the operation only when all the requests are received and
		/// processed, and then return an appropriate reply.
		/// </summary>
		/// <returns>The final answer to this request (null if the request has not
		/// yet be finalized).</returns>
		protected override DamReply FinalizeAndGetReply()
		{
			// ActionSequence runs on every finalize attempt, and the reply is built only once all
			// replies are in.
			if (ActionSequence() == DamRequestStatus.AllReplyReceived)
			{
				return MemoryMapActionFinalizer();
			}
			else
			{
				// Null tells the caller the request is not finished yet, not that it failed.
				return null;
			}
		}

		/// <summary>
		/// Called only after every reply has been received; a derived class builds the final reply
		/// here from the collected data.
		/// </summary>
		protected abstract DamReply MemoryMapActionFinalizer();

		/// <summary>
		/// Gets a brief description of the specific operation.
		/// </summary>
		/// <value>The operation description.</value>
		protected abstract string OperationDescription
		{
			// Brief text naming the specific operation a derived class carries out.
			get;
		}

		/// <summary>
		/// Gets list memory addresses
		/// </summary>
		protected MemoryAddressCollection MemoryAddresses
		{
			get { return _memoryAddresses; }
		}

		/// <summary>
		/// Gets priority level
		/// </summary>
		protected PriorityQueueLevel PriorityLevel
		{
			get { return _priorityLevel; }
		}

		/// <summary>
		/// Gets or sets list FieldAccessToMemoryMap
		/// </summary>
		protected List<FieldAccessToMemoryMap> FieldAccessToMemoryMapCollection
		{
			// Stays null until a derived class assigns it, because the constructor never sets it.
			get { return _fieldAccessToMemoryMapCollection; }
			set { _fieldAccessToMemoryMapCollection = value; }
		}
	}
}
