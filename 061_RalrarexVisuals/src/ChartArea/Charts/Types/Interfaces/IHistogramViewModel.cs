using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;

/// <summary>
/// Histogram chart whose reset option depends on a reset command.
/// </summary>
public interface IHistogramViewModel : IChartViewModel
{
    /// <summary>
    /// False when the factory was given no reset command.
    /// </summary>
    bool HasResetDataCommand { get; }

    /// <summary>
    /// Sets the axis X ticks to the bin intervals of the specified histogram bin interval, and customizes the 
    /// tick positions to be between the bars.
    /// </summary>
    void BindAxisXTicksToBinIntervals(IHistogramBinIntervals histogramBinIntervals);
}
