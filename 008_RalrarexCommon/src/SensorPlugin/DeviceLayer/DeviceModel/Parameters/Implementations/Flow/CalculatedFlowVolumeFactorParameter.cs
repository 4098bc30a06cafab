using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;

/// <summary>
/// The factor that turns the PF20x's flow speed into its flow volume. A device-model key: no
/// model in the tree attaches it (nor the pipe parameters it would be calculated from), so the
/// flow volume keeps the factor of its description.
/// </summary>
public class CalculatedFlowVolumeFactorParameter : CalculatedFloatParameterDecoratorBase, IFactorProvidingParameter
{
    public CalculatedFlowVolumeFactorParameter(CalculatedFloatParameter parameter)
        : base(parameter)
    {
    }
}
