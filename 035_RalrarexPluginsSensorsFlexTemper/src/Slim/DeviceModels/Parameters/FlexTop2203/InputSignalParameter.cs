/*
 * Exposes the device variable "Input signal" as a long parameter that acts as the sensor type
 * class. Its value is shown in hexadecimal and through the States enum. Other parameters compare
 * its value against these states, cast to long, to choose between thermocouple and millivolt
 * handling.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.Utils;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class InputSignalParameter : LongParameterDecoratorBase, ISensorTypeClassParameter
{
    public InputSignalParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputSignalParameter>()
              .WithVariableId("Input signal")
              .WithTitle("Sensor type class")
              .WithNumberFormat(NumberFormat.HexaDecimal)
              .WithStates<States>();
    }

    /// <summary>
    /// ThermoCouple is 0 and MilliVolt is 1 by declaration order. The comparisons made elsewhere
    /// depend on these numbers.
    /// </summary>
    public enum States
    {
        [Description("T/C")]
        ThermoCouple,
        [Description("mV")]
        MilliVolt,
    }
}
