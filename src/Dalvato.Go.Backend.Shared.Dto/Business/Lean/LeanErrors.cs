/*
 * Numbers error kinds explicitly from 1 to 17 with no gaps, so their integer values stay fixed if
 * members are reordered; no member has value 0, which is what default(LeanErrors) yields.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    public enum LeanErrors
    {
        UnexpectedError = 1,
        InvalidData = 2,
        InvalidParameter = 3,
        DeviceCouldNotBeMoved = 4,
        RequestedInterfaceDoesNotExist = 5,
        RequestedTemplateDoesNotExist = 6,
        DeviceDriverNotFound = 7,
        ErrorWhileUploadingFile = 8,
        ResourceIsUsedByAnotherUser = 9,
        SomeCoordinatesAreNotValid = 10,
        RequestedItemDoesNotExist = 11,
        RequestedDeviceDoesNotExist = 12,
        ErrorWhileDeletingFile = 13,
        TooManyObjects = 14,
        DeviceModelCannotBeChanged = 15,
        PermissionDenied = 16,  // SINOTTICI-594
        PasswordExpired = 17    // SINOTTICI-589
    }
}
