/*
 * Attaches the Q-teach timeout parameter through the base class helper, with no extra builder
 * settings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;

public class QTeachTimeOutAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<QTeachTimeOutParameter>();
    }
}
