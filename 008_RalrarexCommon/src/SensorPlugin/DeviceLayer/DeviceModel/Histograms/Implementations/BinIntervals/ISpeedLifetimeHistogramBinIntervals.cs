namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

/// <summary>
/// Device model key of the speed lifetime histogram's bin intervals.
/// </summary>
public interface ISpeedLifetimeHistogramBinIntervals : IHistogramBinIntervals
{
}
