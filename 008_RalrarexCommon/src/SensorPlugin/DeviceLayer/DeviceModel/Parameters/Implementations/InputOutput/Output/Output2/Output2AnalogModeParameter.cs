/*
 * Wraps a long-valued device parameter that selects whether analog output 2 produces a voltage or
 * a current signal. GetBuilder declares the variable V_A2_AnalogMode with two raw values, and the
 * two query methods pass the matching enum member to IsStateActive on the decorated parameter.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public class Output2AnalogModeParameter : LongParameterDecoratorBase, IOutput2AnalogModeParameter
{
    public Output2AnalogModeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public bool IsCurrentActive()
    {
        return this.IsStateActive(States.Current);
    }

    public bool IsVoltageActive()
    {
        return this.IsStateActive(States.Voltage);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw value 0 pairs with Voltage and 1 with Current. These pairs are passed through
        // WithOverwritingStates, whereas the pin function builders add each pair with WithState.
        return new LongParameterBuilder<Output2AnalogModeParameter>()
            .WithVariableId("V_A2_AnalogMode")
            .WithTitle("Mode")
            .WithOverwritingStates(
                new DeviceState(0, States.Voltage),
                new DeviceState(1, States.Current)
            );
    }

    public enum States
    {
        [System.ComponentModel.Description("Voltage [0..10 V]")]
        Voltage,

        [System.ComponentModel.Description("Current [4..20 mA]")]
        Current,
    }
}
