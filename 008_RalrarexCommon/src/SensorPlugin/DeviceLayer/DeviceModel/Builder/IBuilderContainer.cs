/*
 * Combines lookup of parameter, signal and command builders by target type with three build steps,
 * each of which receives the device model to work on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
public interface IBuilderContainer : IParameterBuilderContainer, IDeviceSignalBuilderContainer, ICommandBuilderContainer
{
    void BuildParameters(IDeviceModel deviceModel);

    void BuildCommands(IDeviceModel deviceModel);

    void BuildSignals(IDeviceModel deviceModel);
}
}
