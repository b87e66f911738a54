namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// How a UI data item is shown: a value in a text box, or a block that groups its children.
    /// </summary>
    public enum UIType
    {
        TextBox,
        Block
    }
}
