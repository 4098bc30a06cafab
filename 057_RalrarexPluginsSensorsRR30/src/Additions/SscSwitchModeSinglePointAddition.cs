using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// Named by the models 5001, 5003 and 5009. Nothing in the tree tells what it attaches: the
/// model base offers SSC 1 and 2 only the device values 0 and 2 and says value 1 is offered only on
/// SSC 4, so it adds no state and attaches nothing.
/// </summary>
public class SscSwitchModeSinglePointAddition : DeviceModelAdditionBase
{
}
