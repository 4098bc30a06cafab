namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

/// <summary>
/// Device model key of the working distance histogram's bin intervals.
/// </summary>
public interface IWorkingDistanceHistogramBinIntervals : IHistogramBinIntervals
{
}
