using System.Collections.Generic;
using System.IO.Ports;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.DataAcquisition.Engine.ParadigmChange
{
    /// <summary>
    /// What a lean device template takes from a driver for one model: the model, its protocol
    /// and serial settings, and the resources and commands a lean device of the model may have.
    /// </summary>
    public class LeanTemplateInfo : INewDaDriverToLeanDeviceTemplateInfo
    {
        public ushort MaskId { get; set; }

        public ushort PolyId { get; set; }

        public string ModelName { get; set; }

        public DeviceProtocol Protocol { get; set; }

        public bool IsInvalid { get; set; }

        public LeanCommunicationTemplateInfo CommunicationInfoProperty { get; set; } = new LeanCommunicationTemplateInfo();

        public INewDaDriverToLeanCommunicationTemplateInfo CommunicationInfo => CommunicationInfoProperty;

        public List<LeanResourceTemplateInfo> ResourcesSourceProperty { get; set; } = new List<LeanResourceTemplateInfo>();

        public IEnumerable<INewDaDriverToLeanResourceTemplateInfo> Resources => ResourcesSourceProperty;

        public List<LeanCommandTemplateInfo> CommandSourceProperty { get; set; } = new List<LeanCommandTemplateInfo>();

        public IEnumerable<INewDaDriverToLeanCommandTemplateInfo> Commands => CommandSourceProperty;
    }

    /// <summary>
    /// The serial settings of a lean template, and whether the driver fixes them.
    /// </summary>
    public class LeanCommunicationTemplateInfo : INewDaDriverToLeanCommunicationTemplateInfo
    {
        public int BaudRate { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public int DataBits { get; set; }

        public bool IsDefinedInDriver { get; set; }
    }

    /// <summary>
    /// A resource of a lean template.
    /// </summary>
    public class LeanResourceTemplateInfo : INewDaDriverToLeanResourceTemplateInfo
    {
        public ResourceId Id { get; set; }

        public IEnumerable<string> UnitCodes { get; set; }

        public ResourceType ResourceType { get; set; }

        public ResourceCategory ResourceCategory { get; set; }

        public uint Index { get; set; }

        public LeanPrecomputedExistence Existence { get; set; }
    }

    /// <summary>
    /// A network command of a lean template.
    /// </summary>
    public class LeanCommandTemplateInfo : INewDaDriverToLeanCommandTemplateInfo
    {
        public ResourceId Id { get; set; }

        public LeanPrecomputedExistence Visibility { get; set; }
    }
}
