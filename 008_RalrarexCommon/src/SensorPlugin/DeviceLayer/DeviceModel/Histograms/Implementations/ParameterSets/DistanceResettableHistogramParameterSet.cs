using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets
{
    /// <summary>
    /// The measured distance since the histogram was last reset: the histogram record V_ProcessValue1ResetableHistogram, whose bins follow its range start (sub-index 3) and end
    /// (sub-index 4), which the histogram range parameters read. No refresh interval is named: it is
    /// read when asked (ForceUpdate).
    /// </summary>
    public interface IDistanceResettableHistogramParameterSet : IHistogramParameterSet
    {
    }

    public class DistanceResettableHistogramParameterSet : HistogramParameterSet, IDistanceResettableHistogramParameterSet
    {
        public static IHistogramParameterSetBuilder GetBuilder()
        {
            return new HistogramParameterSetBuilder<DistanceResettableHistogramParameterSet>
            {
                Id = "V_ProcessValue1ResetableHistogram",
                SubIndexOfFirstBin = 5,
                Title = "Distance",
                Unit = Unit.None
            };
        }
    }
}
