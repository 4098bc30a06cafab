using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;

/// <summary>
/// The factor that turns the PF20x's flow speed into its flow volume, which the PF20x models
/// attach for their flow volume signal. The tree names no variable of the pipe parameters it would
/// be calculated from, so it has no sources and its factor stays 1: the flow volume keeps the
/// factor of its description.
/// </summary>
public class CalculatedFlowVolumeFactorParameter : CalculatedFloatParameterDecoratorBase, IFactorProvidingParameter
{
    public CalculatedFlowVolumeFactorParameter(CalculatedFloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedFlowVolumeFactorParameter>();
    }
}
