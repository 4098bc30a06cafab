/*
 * Gives this OGxxxDeviceModelBase variant constant limits: measurement 0 to 255, set point 4 to
 * 84. The constructor adds no state and hands its four dependencies straight to the base, so these
 * four overrides are all this model changes.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public sealed class OGxxxDeviceModel101003 : OGxxxDeviceModelBase
{
    public OGxxxDeviceModel101003(ISensor sensor, IVariableSyncManager variableSyncManager,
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
        // The span is 4 to 84, which is 80 units wide and ends 171 below the measurement maximum
        // of 255.
        return 84L;
    }
}
