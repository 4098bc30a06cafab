/*
 * Returns constant limits for this OGxxxDeviceModelBase variant: measurement 0 to 255, set point 4
 * to 86. Its constructor only forwards its four dependencies to the base, and the class holds no
 * fields.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101011 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101011(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        // These values match OGxxxDeviceModel101005: both set point ranges run from 4 to 86 and
        // both measurement ranges run from 0 to 255.
        return 86L;
    }
}
