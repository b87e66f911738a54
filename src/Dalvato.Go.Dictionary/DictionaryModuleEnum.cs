namespace Dalvato.Go.Dictionary
{
    /// <summary>
    /// Dictionary modules, by the module number their labels carry: module 1 holds the web pages' labels.
    /// </summary>
    public enum DictionaryModuleEnum
    {
        Web = 1
    }
}
