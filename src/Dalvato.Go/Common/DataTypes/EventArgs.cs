namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// This class works in conjunction with the <see cref="EventArgs"/> class.
    /// It allows you to specify a type in the declaration and that type becomes
    /// the type of the System.EventArgs.Value property.
    /// </summary>
    /// <typeparam name="T">Any type.</typeparam>
    public sealed class EventArgs<T>: global::System.EventArgs
    {
        public EventArgs(T argument)
        {
            this.Value = argument;
        }
        
        /// <summary>
        /// Only the constructor assigns this, so every handler receiving one instance sees the same
        /// value.
        /// </summary>
        public T Value { get; private set; }
    }
}
