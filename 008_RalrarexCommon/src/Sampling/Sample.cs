/*
 * A mutable X,Y value pair; as a struct it is copied on assignment.
 */
namespace Ralrarex.Common.Sampling
{
    public struct Sample<Tx, Ty>
    {
        public Tx X;
        public Ty Y;

        public Sample(Tx x, Ty y)
        {
            X = x;
            Y = y;
        }
    }
}
