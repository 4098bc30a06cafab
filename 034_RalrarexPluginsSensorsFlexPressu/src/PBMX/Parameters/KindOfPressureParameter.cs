/*
 * Declares the pressure-type parameter as a long whose raw value is read through the States enum
 * by WithStates.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class KindOfPressureParameter : LongParameterDecoratorBase
{
    public KindOfPressureParameter(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        [Description("Relative")]
        Relative,

        [Description("Absolute, P ≤ 40 bar")]
        Absolute,

        [Description("Others")]
        Others = 0xFF,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<KindOfPressureParameter>()
            .WithVariableId("Kind of pressure code")
            .WithTitle("Pressure type")
            .WithStates<States>();
    }
}
