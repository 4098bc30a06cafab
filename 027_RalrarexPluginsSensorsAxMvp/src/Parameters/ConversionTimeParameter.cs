/*
 * Exposes the device's conversion time as a long-valued parameter bound to the variable
 * "V_ConversionTime". Its builder maps the raw values 0 to 2 onto three named durations.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class ConversionTimeParameter : LongParameterDecoratorBase, IConversionTimeParameter
{
    public ConversionTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The enum members are one higher than the raw device values they stand for, and no
    /// DeviceState below maps to None. The Description attribute on each member holds its label
    /// text.
    /// </summary>
    public enum States
    {
        None = 0,

        [Description("2 ms")] Ms2 = 1,

        [Description("12 ms")] Ms12 = 2,

        [Description("240ms (50/60Hz)")] Ms240 = 3
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each DeviceState pairs a raw value with an enum member. For example, a raw value of 1
        // gives Ms12, whose description is "12 ms". Raw values other than 0, 1 and 2 have no entry
        // in this list.
        return new LongParameterBuilder<ConversionTimeParameter>()
            .WithVariableId("V_ConversionTime")
            .WithTitle("Conversion time")
            .WithOverwritingStates(
            [
                new DeviceState(0, States.Ms2),
                new DeviceState(1, States.Ms12),
                new DeviceState(2, States.Ms240)
            ]);
    }
}
