using Dalvato.Go.Backend.Shared.Dto.Business.Lean;

namespace Dalvato.Go.Backend.Api
{
    /// <summary>
    /// The failure codes the Lean controllers answer with, by the names they use: the LeanErrors
    /// codes the clients know.
    /// </summary>
    public static class Failures
    {
        public const int ERROR_PARENT_NOT_FOUND = (int)LeanErrors.RequestedInterfaceDoesNotExist;
        public const int ERROR_TEMPLATE_NOT_FOUND = (int)LeanErrors.RequestedTemplateDoesNotExist;
        public const int ERROR_DRIVER_NOT_FOUND = (int)LeanErrors.DeviceDriverNotFound;
        public const int ERROR_ERROR_WHILE_UPLOADING_THE_FILE = (int)LeanErrors.ErrorWhileUploadingFile;
        public const int ERROR_ERROR_WHILE_SAVING_THE_FILE = (int)LeanErrors.ErrorWhileUploadingFile;
        public const int ERROR_RESOURCE_LOCKED = (int)LeanErrors.ResourceIsUsedByAnotherUser;
        public const int ERROR_DEVICE_COORDINATES_ARE_INVALID = (int)LeanErrors.SomeCoordinatesAreNotValid;
        public const int ERROR_RESOURCE_NOT_FOUND = (int)LeanErrors.RequestedItemDoesNotExist;
        public const int ERROR_DEVICE_NOT_FOUND = (int)LeanErrors.RequestedDeviceDoesNotExist;
        public const int ERROR_ERROR_WHILE_DELETING_THE_FILE = (int)LeanErrors.ErrorWhileDeletingFile;
        public const int ERROR_TOO_MANY_RESOURCE_IDENTIFIERS = (int)LeanErrors.TooManyObjects;
        public const int ERROR_DEVICE_MODEL_CANNOT_BE_CHANGED = (int)LeanErrors.DeviceModelCannotBeChanged;
    }

    /// <summary>The failure codes the EWS controller answers with, by the LeanErrors codes.</summary>
    public static class ResFailure
    {
        public const int InvalidParameter = (int)LeanErrors.InvalidParameter;
        public const int DeviceLeanNotFound = (int)LeanErrors.RequestedDeviceDoesNotExist;
    }
}
