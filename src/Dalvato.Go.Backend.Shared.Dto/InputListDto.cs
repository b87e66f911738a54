namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// A list of values a page sends, in the query string of a GET ("list=a&amp;list=b").
    /// </summary>
    public class InputListDto<T>
    {
        public T[] list { get; set; }
    }
}
