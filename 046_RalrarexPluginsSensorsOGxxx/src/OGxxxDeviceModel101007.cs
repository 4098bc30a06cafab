/*
 * Pins this OGxxxDeviceModelBase variant to constant limits: measurement 0 to 255, set point 4 to
 * 75. The constructor has no body of its own and only passes its four dependencies on to the base.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101007 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101007(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        // At 75 this is the second-lowest set point maximum shown, so the set point range covers 4
        // to 75 of the 0 to 255 measurement range.
        return 75L;
    }
}
