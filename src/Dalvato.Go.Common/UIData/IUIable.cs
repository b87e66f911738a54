namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// An object whose settings are described, for display and editing, by a tree of UI data items.
    /// </summary>
    public interface IUIable
    {
        UIDataItem[] SeedMap { get; }
    }

    /// <summary>
    /// A UI data element that knows how it is shown.
    /// </summary>
    public interface IUITypeable
    {
        UIType Type { get; }
    }

    /// <summary>
    /// Marks settings objects whose UI data can be shown together with others of their kind.
    /// </summary>
    public interface IUIUnifiable
    {
    }
}
