/*
 * Outcome of a user action: none, or an error on save or validation.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public enum UserActionResultType
    {
        None,
        ErrorOnSave,
        ErrorOnValidate
    }
}
