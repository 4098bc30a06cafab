
/*
 * Metadata entry holding an item's scaling; Value returns the same object as Scaling.
 */
namespace Ralrarex.Common.MetaData
{
    public class ScalingMetaData : IMetaData<Scaling>
    {
        public ScalingMetaData(Scaling scaling)
        {
            Scaling = scaling;
        }

        public Scaling Scaling { get; }

        public Scaling Value => Scaling;
    }
}
