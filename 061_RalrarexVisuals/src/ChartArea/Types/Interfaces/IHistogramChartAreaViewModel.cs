using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Visuals.ChartArea.Types.Interfaces;

/// <summary>
/// A chart area of a device's histogram.
/// </summary>
public interface IHistogramChartAreaViewModel : IChartAreaViewModel
{
    bool HasResetDataCommand { get; }

    void BindAxisXTicksToBinIntervals(IHistogramBinIntervals histogramBinIntervals);
}
