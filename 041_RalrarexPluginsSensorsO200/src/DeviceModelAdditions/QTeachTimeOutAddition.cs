/*
 * Attaches the Q-teach time-out parameter unchanged, adding no states, limits or commands to its
 * builder's definition.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the Q-teach time-out.
/// </summary>
public class QTeachTimeOutAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<QTeachTimeOutParameter>();
    }
}
