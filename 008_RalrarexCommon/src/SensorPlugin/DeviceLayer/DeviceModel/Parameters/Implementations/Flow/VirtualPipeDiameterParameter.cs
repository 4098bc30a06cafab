using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;

/// <summary>
/// The pipe diameter the flow volume is calculated with (PF20x's volume calculation group). A device-model key: no model in the tree attaches
/// it, and the tree names no variable or value of it.
/// </summary>
public class VirtualPipeDiameterParameter : LongParameterDecoratorBase
{
    public VirtualPipeDiameterParameter(LongParameter parameter)
        : base(parameter)
    {
    }
}
