using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The bounds a value of the item or signal stays within.
    /// </summary>
    public class RangeMetaData : IMetaData<IRange>
    {
        public RangeMetaData(IRange range)
        {
            Range = range;
        }

        public IRange Range { get; }

        public IRange Value => Range;
    }
}
