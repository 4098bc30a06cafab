using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;

/// <summary>
/// The depth the sensor is inserted into the pipe, for the flow volume calculation (PF20x's volume calculation group). A device-model key: no model in the tree attaches
/// it, and the tree names no variable or value of it.
/// </summary>
public class VirtualInsertionDepthParameter : LongParameterDecoratorBase
{
    public VirtualInsertionDepthParameter(LongParameter parameter)
        : base(parameter)
    {
    }
}
