/*
 * Gives this OGxxxDeviceModelBase variant constant limits: measurement 0 to 255, set point 4 to
 * 65. The constructor adds nothing and only passes its four dependencies up to the base.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101013 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101013(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        // These values match OGxxxDeviceModel101009. The 4 to 65 set point range lies inside the 0
        // to 255 measurement range.
        return 65L;
    }
}
