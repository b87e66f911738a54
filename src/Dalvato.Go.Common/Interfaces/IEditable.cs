namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// Something changed inside an edit: changes are taken while <see cref="IsEditing"/>, and
    /// <see cref="EndEdit"/> closes the edit.
    /// </summary>
    public interface IEditable
    {
        /// <summary>
        /// Opens an edit; gives whether one was already open.
        /// </summary>
        bool BeginEdit();

        void EndEdit();

        bool IsEditing { get; }
    }
}
