/*
 * Describes a builder for one device parameter, keyed by id and sub-index, with an update interval
 * in milliseconds. Build receives both a builder container and a parameter container, and IsBuilt
 * and GetBuiltParameter let callers query the outcome afterwards.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
public interface IDeviceParameterBuilder : IHaveTitle
{
    string Id { get; set; }

    int SubIndex { get; set; }

    ulong UpdateIntervalMs { get; set; }

    IParameterBuilderContainer ParameterBuilderContainer { get; set; }

    IDeviceParameter Build(IParameterBuilderContainer parameterBuilderContainer, IParameterContainer parameterContainer);

    bool IsBuilderOf<T>();

    IDeviceParameter GetBuiltParameter();

    bool IsBuilt();

    void AddDependentParameter<TDependentType>() where TDependentType : IDeviceParameter;
}
}
