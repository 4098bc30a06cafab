/*
 * Wraps a state signal as the sensor's status and provides a static builder that registers it
 * under id Sensor_Status with title Status.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class StatusSignal : StateSignalDecoratorBase
{
    public StatusSignal(StateSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Only id and title are set, with no factor, unit or number format, unlike the numeric speed
    /// signals.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new StateSignalBuilder<StatusSignal>()
            .WithId("Sensor_Status")
            .WithTitle("Status");
}
