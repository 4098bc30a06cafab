/*
 * Supplies fixed limits for this OGxxxDeviceModelBase variant as constants: measurement 0 to 113,
 * set point 4 to 88. The constructor only passes its four dependencies to the base and adds no
 * state of its own.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101001 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101001(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        return 113L;
    }

    public override long GetSetPointRangeMin()
    {
        return 4L;
    }

    public override long GetSetPointRangeMax()
    {
        // 88 is 25 below the measurement maximum of 113, so the set point range 4 to 88 stays
        // inside the measurement range 0 to 113.
        return 88L;
    }
}
