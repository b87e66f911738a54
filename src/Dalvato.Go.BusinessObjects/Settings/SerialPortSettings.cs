using System;
using System.Collections.Generic;
using System.IO.Ports;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects.Settings
{
    [Serializable]
    public abstract class SerialPortSettings
    {
    }

    /// <summary>
    /// Serial settings that give only the baud rate.
    /// </summary>
    [Serializable]
    public class BasicSerialPortSettings : SerialPortSettings
    {
        public BasicSerialPortSettings()
        {
        }

        public BasicSerialPortSettings(int baudRate)
        {
            BaudRate = baudRate;
        }

        public int BaudRate { get; set; }
    }

    /// <summary>
    /// Serial settings with baud rate, parity, data bits and stop bits.
    /// </summary>
    [Serializable]
    public class FullSerialPortSettings : BasicSerialPortSettings
    {
        public FullSerialPortSettings()
        {
        }

        public FullSerialPortSettings(int baudRate, Parity parity, int dataBits, StopBits stopBits) : base(baudRate)
        {
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
        }

        public Parity Parity { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }
    }

    /// <summary>
    /// The serial settings for each fieldbus protocol of an interface.
    /// </summary>
    [Serializable]
    public class ListOfPortSettings : Dictionary<NetworkProtocol, SerialPortSettings>
    {
        /// <summary>
        /// A new, empty list.
        /// </summary>
        public static ListOfPortSettings Default
        {
            get { return new ListOfPortSettings(); }
        }

        public ListOfPortSettings()
        {
        }

        protected ListOfPortSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
