/*
 * Configures the build of IHistogramParameterSet: the id, the first bin's sub-index, the bin count
 * and the refresh period in milliseconds. The reset command is recorded only as a type constrained
 * to IDeviceCommand and read back through GetResetDataCommandType. Because ResetDataCommand is
 * settable on the built set, the command instance can be supplied after build.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

public interface IHistogramParameterSetBuilder : IDeviceModelPropertyBuilder<IHistogramParameterSet>, IHaveTitle, IHaveUnit, ICanSetResetDataCommandAfterBuild
{
    string Id { get; set; }
    int SubIndexOfFirstBin { get; set; }
    int NumberOfBins { get; set; }
    int CyclicUpdateTimeMs { get; set; }
    void SetResetDataCommandType<TResetDataCommandType>() where TResetDataCommandType : IDeviceCommand;
    Type GetResetDataCommandType();
}
