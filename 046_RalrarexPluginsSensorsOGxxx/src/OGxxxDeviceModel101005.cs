/*
 * Returns constant limits for this OGxxxDeviceModelBase variant: measurement 0 to 255, set point 4
 * to 86. The constructor stores nothing itself and forwards its four dependencies unchanged to the
 * base class.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101005 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101005(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        // 86 is the highest set point here, 169 below the measurement maximum of 255. The same
        // limits appear in OGxxxDeviceModel101011.
        return 86L;
    }
}
