/*
 * Fixes this OGxxxDeviceModelBase variant to constant limits: measurement 0 to 255, set point 4 to
 * 65. The constructor keeps no state and forwards its four dependencies to the base as they are.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101009 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101009(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public override long GetMeasurementRangeMin()
    {
        return 0L;
    }

    public override long GetMeasurementRangeMax()
    {
        return 255L;
    }

    public override long GetSetPointRangeMin()
    {
        return 4L;
    }

    public override long GetSetPointRangeMax()
    {
        // 65 is the lowest set point maximum shown and is shared with OGxxxDeviceModel101013,
        // giving a set point span of 61 units.
        return 65L;
    }
}
