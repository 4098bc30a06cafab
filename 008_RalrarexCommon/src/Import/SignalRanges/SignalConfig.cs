using System.Collections.Generic;

namespace Ralrarex.Common.Import.SignalRanges
{
    /// <summary>
    /// The ranges of a signal: those of given products, and those of any other product.
    /// </summary>
    public class SignalConfig
    {
        public List<Product> Products { get; set; } = new List<Product>();

        public List<CustomRange> Ranges { get; set; } = new List<CustomRange>();
    }
}
