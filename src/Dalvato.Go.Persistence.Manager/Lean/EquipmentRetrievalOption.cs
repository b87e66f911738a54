/*
 * Choices for which equipment GetEquipment returns; the file-based manager does not read this
 * value.
 */
namespace Dalvato.Go.Persistence.Manager.Lean
{
    public enum EquipmentRetrievalOption
    {
        All,
        Current,
        DataOnInterval
    }
}
