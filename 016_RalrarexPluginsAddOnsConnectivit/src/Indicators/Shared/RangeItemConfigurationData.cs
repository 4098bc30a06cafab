using System.Windows.Media;
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///   Holds the data for configuring one value range for dependent color indication.
    /// </summary>
    /// <seealso cref="Ralrarex.Common.Persistance.PersistentData" />
    public class RangeItemConfigurationData : PersistentData
    {
        /// <summary>
        ///   A string describing the brush, if to be converted via BrushConverter.
        /// </summary>
        public string ColorBrush = Colors.Transparent.ToString();

        /// <summary>
        ///   The range end value
        /// </summary>
        public double EndValue;

        /// <summary>
        ///   Index for sorting.
        /// </summary>
        public int Index;

        /// <summary>
        ///   The range start value
        /// </summary>
        public double StartValue;
    }
}
