namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Three items stored together, as Pair stores two.
    /// </summary>
    public class Tern<F, S, T>
    {
        public F FirstItem;

        public S SecondItem;

        public T ThirdItem;

        public Tern(F first, S second, T third)
        {
            FirstItem = first;
            SecondItem = second;
            ThirdItem = third;
        }
    }
}
