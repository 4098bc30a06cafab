using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// Whether an encoder's electronic gear is on (sub-index 1 of the gear object the device model's
/// gear addition names; 1 on, 0 off).
/// </summary>
public class ElectronicGearSwitchParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public enum States
    {
        [Description("Off")]
        Off = 0,

        [Description("On")]
        On = 1
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ElectronicGearSwitchParameter>()
            .WithSubIndex(1)
            .WithTitle("Electronic gear")
            .WithState(0, States.Off)
            .WithState(1, States.On);
    }
}
