/*
 * Range editor data that also stores the fill mode text and the number of ranges.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class RangeEditorData : RangeEditorBaseData
    {
        public string FillMode;
        public int NumRanges { get; set; }
    }
}
