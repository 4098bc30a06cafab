using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.SignalRanges
{
    /// <summary>
    /// The display ranges of a signal that depend on the product and on the value of a selector
    /// variable (its id and sub-index); a dashboard gauge takes its scale from them.
    /// </summary>
    public class RangeConfigMetaData : IMetaData
    {
        public string SelectorId { get; set; }

        public int SelectorSubIndex { get; set; }

        public SignalConfig SignalConfig { get; set; }
    }
}
