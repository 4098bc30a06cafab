using Ralrarex.Common.Import.IoLink.DataItem;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Shows the range of a data item as the bounds of a signal.
    /// </summary>
    public class RangeAdapter : IRange
    {
        public RangeAdapter(Range range)
        {
            Range = range;
        }

        /// <summary>
        /// The data item range with its single values and value ranges.
        /// </summary>
        public Range Range { get; }

        public object Min => Range.Min;
        public object Max => Range.Max;
    }
}
