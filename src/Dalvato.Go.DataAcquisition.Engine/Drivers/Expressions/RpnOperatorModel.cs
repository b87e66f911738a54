namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Pushes the model code of the device, as its siblings push the firmware codes.
    /// </summary>
    [Serializable]
    [ArchiveType(15207U)]
    public class RpnOperatorModel : RpnOperatorDeviceWorkspaceImage
    {
        protected override uint? GetUInt32Value(EWorkspace workspace)
        {
            return workspace.Device.ModelNumber;
        }
    }
}
