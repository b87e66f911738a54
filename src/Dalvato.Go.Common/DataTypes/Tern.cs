namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Three items together: a <see cref="Pair{F,S}"/> with a third item.
    /// </summary>
    public class Tern<F, S, T> : Pair<F, S>
    {
        /// <summary>
        /// The third item
        /// </summary>
        public T ThirdItem;

        public Tern(F first, S second, T third)
            : base(first, second)
        {
            this.ThirdItem = third;
        }
    }
}
