using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets
{
    /// <summary>
    /// The level (the second process value) since the histogram was last reset: the histogram record V_ProcessValue2ResetableHistogram, whose bins follow its range start (sub-index 3) and end
    /// (sub-index 4), which the histogram range parameters read. No refresh interval is named: it is
    /// read when asked (ForceUpdate).
    /// </summary>
    public interface ILevelResettableHistogramParameterSet : IHistogramParameterSet
    {
    }

    public class LevelResettableHistogramParameterSet : HistogramParameterSet, ILevelResettableHistogramParameterSet
    {
        public static IHistogramParameterSetBuilder GetBuilder()
        {
            return new HistogramParameterSetBuilder<LevelResettableHistogramParameterSet>
            {
                Id = "V_ProcessValue2ResetableHistogram",
                SubIndexOfFirstBin = 5,
                Title = "Level",
                Unit = Unit.None
            };
        }
    }
}
