using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// The state of the power supply; the device model names its variable and maps its raw values to
/// the states (plugin 027: <c>V_PowerSupplyStatusUS</c>, 0 to 2 as Normal, Warning and Failure).
/// </summary>
public class PowerSupplyStateParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPowerSupplyStateParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PowerSupplyStateParameter>()
            .WithTitle("Power supply state")
            .WithUpdateIntervalMs(2000);
    }

    public enum States
    {
        Normal,

        Warning,

        Failure
    }
}
