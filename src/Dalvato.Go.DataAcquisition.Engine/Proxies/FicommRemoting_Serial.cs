using System;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    /// <summary>
	/// This class extends <see cref="Dalvato.Go.DataAcquisition.Engine.Proxies.SerialInterfaceProxy"/> in order to add
	/// some level 2 related settings
	/// </summary>
	[Serializable]
	[ArchiveType(40018U)]
	public abstract class SerialWithPortsSettingsInterfaceProxy : SerialInterfaceProxy
	{
		/// <summary>
		/// Derived classes set this flag; nothing in the base class reads it.
		/// </summary>
		protected bool _isInitialized;

		public SerialWithPortsSettingsInterfaceProxy(SerialInterface serialInterface)
			: base(serialInterface)
		{
		}

		/// <summary>
		/// Gets or sets FullSerialPortSettingsProxy proxy
		/// </summary>
		public abstract FullSerialPortSettingsProxy PortSettingProxy { get; set; }
	}

    /// <summary>
	/// Proxy for <see cref="Dalvato.Go.BusinessObjects.Ids.TypeCodeIndex"/>
	/// </summary>
	[Serializable]
	[ArchiveType(40013U)]
	public sealed class TypeCodeIndexProxy
	{
		private TypeCodeIndex _index;

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public TypeCodeIndexProxy()
		{
			// The cast picks the string constructor overload, so the proxy starts with a null
			// value and can then be filled by the archiver setters.
			_index = new TypeCodeIndex((string)null);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="index"></param>
		public TypeCodeIndexProxy(TypeCodeIndex index)
		{
			// Wraps the given index without copying it, so setters on this proxy change the
			// caller's object.
			_index = index;
		}

		#endregion

		#region Exposed object model

		/// <summary>
		/// Gets TypeCodeIndex
		/// </summary>
		[XmlIgnore]
		public TypeCodeIndex Index
		{
			get
			{
				return _index;
			}
		}

        #endregion

        #region Archiver properties

        /// <summary>
        /// These ids are part of the archived form, and changing them breaks data that is already
        /// stored.
        /// </summary>
        private const uint VALUE_PID = 1U;
        private const uint TYPE_PID = 2U;
        /// <summary>
		/// Gets or sets the index value
		/// </summary>
		[ArchiveProperty(VALUE_PID)]
		public string Value
		{
			get
			{
				return _index.Value;
			}
			set
			{
				// Throws when the proxy was built with a null index.
				_index.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the index type
		/// </summary>
		[ArchiveProperty(TYPE_PID)]
		public TypeCodeIndexType Type
		{
			get
			{
				return _index.Type;
			}
			set
			{
				_index.Type = value;
			}
		}

		#endregion
	}

	/// <summary>
	/// Proxy class for DeviceId
	/// </summary>
	[Serializable]
	[ArchiveType(40011U)]
	public class DeviceIdProxy
	{
		/// <summary>
		/// Dummy device id
		/// </summary>
		private const int DUMMY_DEVICE_ID = 0;

		#region Constructors

		/// <summary>
		/// Default constructor, created a dummy id
		/// </summary>
		public DeviceIdProxy()
		{
			// Gives deserialization a DeviceId to write Address into before the real value
			// arrives.
			_deviceId = new DeviceId(DUMMY_DEVICE_ID);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="deviceId"></param>
		public DeviceIdProxy(DeviceId deviceId)
		{
			_deviceId = deviceId;
		}

		#endregion

		#region Exposed object model

		/// <summary>
		/// Gets device id
		/// </summary>
		[XmlIgnore]
		public DeviceId DeviceId
		{
			get
			{
				return _deviceId;
			}
		}

		#endregion

		#region Archiver Properties

		/// <summary>
		/// DeviceId ARchiver property id
		/// </summary>
		private const uint DEVICE_ID_PID = 1U;

		/// <summary>
		/// Gets or sets address
		/// </summary>
		[ArchiveProperty(DEVICE_ID_PID)]
		public int Address
		{
			get
			{
				return _deviceId.Address;
			}
			set
			{
				// Writes straight into the wrapped DeviceId, which the constructor taking an
				// argument shares with the caller.
				_deviceId.Address = value;
			}
		}
		#endregion

		#region Private data

		DeviceId _deviceId;

		#endregion
	}

	/// <summary>
	/// This class is used to provide serial port settings proxy.
	/// It provides the minimum settings
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(FullSerialPortSettingsProxy))]
	[ArchiveType(40000U)]
	public class BasicSerialPortSettingsProxy : SerialPortSettingsProxy
	{
		#region Archiver properties

		private const uint BAUD_RATE_PID = 1U;

		/// <summary>
		/// Gets or sets baund rate
		/// </summary>
		[ArchiveProperty(BAUD_RATE_PID)]
		public int BaudRate
		{
			get
			{
				// BasicSerialPortSettings is an 'as' cast, so this throws NullReferenceException
				// if the base holds a settings object of another type.
				return BasicSerialPortSettings.BaudRate;
			}
			set
			{
				BasicSerialPortSettings.BaudRate = value;
			}
		}
        #endregion

        /// <summary>
		/// Constructor with parameters
		/// </summary>
		public BasicSerialPortSettingsProxy(BasicSerialPortSettings serialSettings) : base(serialSettings) { }

		/// <summary>
		/// The default settings object lets the archiver set BaudRate after construction.
		/// </summary>
		public BasicSerialPortSettingsProxy() : base(new BasicSerialPortSettings()) { }

		/// <summary>
		/// Converts SerialPortSettings into a BasicSerialPortSettings
		/// </summary>
		[XmlIgnore()]
		public BasicSerialPortSettings BasicSerialPortSettings
		{
			get
			{
				return SerialPortSettings as BasicSerialPortSettings;
			}
		}
	}

	/// <summary>
	/// This class is used to provide serial port settings proxy.
	/// It provides full settings
	/// </summary>
	[Serializable]
	[ArchiveType(40001U)]
	public class FullSerialPortSettingsProxy : BasicSerialPortSettingsProxy
	{
		#region Archiver properties

		/// <summary>
		/// Ids start at 101 so they stay clear of the base class ids, such as BAUD_RATE_PID = 1, in
		/// the same archived object.
		/// </summary>
		private const uint PARITY_PID = 101U;
		private const uint STOP_BITS_PID = 102U;
		private const uint DATA_BITS_PID = 103U;

		/// <summary>
		/// Gets or sets Parity
		/// </summary>
		[ArchiveProperty(PARITY_PID)]
		public System.IO.Ports.Parity Parity
		{
			get
			{
				return FullSerialPortSettings.Parity;
			}
			set
			{
				FullSerialPortSettings.Parity = value;
			}
		}

		/// <summary>
		/// Gets or sets the stop bits.
		/// </summary>
		[ArchiveProperty(STOP_BITS_PID)]
		public System.IO.Ports.StopBits StopBits
		{
			get
			{
				return FullSerialPortSettings.StopBits;
			}
			set
			{
				FullSerialPortSettings.StopBits = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of data bits
		/// </summary>
		[ArchiveProperty(DATA_BITS_PID)]
		public int DataBits
		{
			get
			{
				return FullSerialPortSettings.DataBits;
			}
			set
			{
				FullSerialPortSettings.DataBits = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public FullSerialPortSettingsProxy() : base(new FullSerialPortSettings()) { }

		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="serialSettings"></param>
		public FullSerialPortSettingsProxy(FullSerialPortSettings serialSettings)
			: base(serialSettings)
		{
		}

		#endregion

		/// <summary>
		/// Converts SerialPortSettings into a FullSerialPortSettings
		/// </summary>
		[XmlIgnore()]
		public FullSerialPortSettings FullSerialPortSettings
		{
			get
			{
				// This is null when the wrapped settings are not FullSerialPortSettings, and the
				// three setters above would then throw.
				return SerialPortSettings as FullSerialPortSettings;
			}
		}
	}
}
