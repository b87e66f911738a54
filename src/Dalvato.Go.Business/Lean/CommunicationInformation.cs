using System;
using System.IO.Ports;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// How a device is talked to: its protocol and serial settings (8 data bits, even parity, one
    /// stop bit unless set). Compared by value.
    /// </summary>
    [DataContract]
    public sealed class CommunicationInformation : INewDaCommunicationInformation, IDeepCloneable<CommunicationInformation>, IEquatable<CommunicationInformation>
    {
        [DataMember(Name = "protocol")]
        public DeviceProtocol Protocol { get; set; }

        [DataMember(Name = "baudRate")]
        public int BaudRate { get; set; }

        [DataMember(Name = "parity")]
        public Parity Parity { get; set; } = Parity.Even;

        [DataMember(Name = "stopBits")]
        public StopBits StopBits { get; set; } = StopBits.One;

        [DataMember(Name = "dataBits")]
        public int DataBits { get; set; } = 8;

        public CommunicationInformation DeepClone() => (CommunicationInformation)MemberwiseClone();

        public bool Equals(CommunicationInformation other)
            => !ReferenceEquals(other, null)
               && Protocol == other.Protocol && BaudRate == other.BaudRate && Parity == other.Parity
               && StopBits == other.StopBits && DataBits == other.DataBits;

        public override bool Equals(object obj) => Equals(obj as CommunicationInformation);

        public override int GetHashCode() => ((int)Protocol * 397) ^ BaudRate ^ ((int)Parity << 8) ^ ((int)StopBits << 12) ^ (DataBits << 16);

        public static bool operator ==(CommunicationInformation x, CommunicationInformation y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        public static bool operator !=(CommunicationInformation x, CommunicationInformation y) => !(x == y);

        public override string ToString() => $"{Protocol} {BaudRate} {DataBits}{Parity.ToString()[0]}{(int)StopBits}";
    }
}
