/*
 * Configures the build of IHistogramBinIntervals. It names a source variable by id and marks a
 * block of its sub-variables by first sub-index and count.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

public interface IHistogramBinIntervalsBuilder : IDeviceModelPropertyBuilder<IHistogramBinIntervals>, IHaveTitle
{
    string VariableId { get; set; }
    int FirstSubIndex { get; set; }
    int NumberOfSubVariables { get; set; }
}
