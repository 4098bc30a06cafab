using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// IO-Link model of device id 1017, which the type provider names. The tree holds nothing of this
/// variant beyond its id: it has the IO-Link base's commands and parameters, on the measurement
/// scale of its sibling 1011.
/// </summary>
public sealed class CleverLevelIolDeviceModel1017 : CleverLevelIolDeviceModelBase
{
    private const double MeasurementValueScaleFactor = 0.1;

    public CleverLevelIolDeviceModel1017(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public override int MeasurementXMax => 100;

    public override double WindowTriggerFactor => MeasurementValueScaleFactor;

    public override double ThreePointGraphFactor => MeasurementValueScaleFactor;
}
