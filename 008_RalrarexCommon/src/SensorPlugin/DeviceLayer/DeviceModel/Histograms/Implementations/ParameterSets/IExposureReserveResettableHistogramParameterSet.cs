/*
 * Adds no members; gives this histogram its own type for IsBuilderOf.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

public interface IExposureReserveResettableHistogramParameterSet : IHistogramParameterSet
{
}
