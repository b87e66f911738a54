namespace Dalvato.Tools.LayoutDesigner.Translation
{
    /// <summary>
    /// The dictionary module a designer text is looked up in.
    /// </summary>
    public enum DictionaryKind
    {
        Global = 0,
        Common = 1
    }
}
