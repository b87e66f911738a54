namespace Dalvato.Go.Business.Services.DataTransfer
{
    /// <summary>
    /// A delegate to supply the methods that allow an autodetection of the data category inside a task.
    /// </summary>
    /// <typeparam name="T">The Entry type of the task.</typeparam>
    /// <param name="item">The entry.</param>
    /// <returns>The computer defined category.</returns>
    internal delegate string CategoryProvider<in T>(T item);
}
