using System.Collections.Generic;

namespace Ralrarex.Common.Import.SignalRanges
{
    /// <summary>
    /// The ranges of a signal for one product.
    /// </summary>
    public class Product
    {
        public string ProductId { get; set; }

        public List<CustomRange> Ranges { get; set; }
    }
}
