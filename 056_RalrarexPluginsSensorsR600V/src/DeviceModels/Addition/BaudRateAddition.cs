/*
 * A device model addition whose only job is to attach the CAN bus speed parameter when parameters
 * are attached.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using DeviceModelAdditionBase = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.DeviceModelAdditionBase;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;

public class BaudRateAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<CanBusSpeedParameter>();
    }
}
