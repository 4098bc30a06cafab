/*
 * Defines the long device parameter with variable id "Accuracy", whose allowed values come from
 * the States enum, and each value is labelled by its Description text.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class AccuracyParameter : LongParameterDecoratorBase
{
    public AccuracyParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The enum numbers 4 and 5 are the long values the parameter holds; other numbers have no
    /// state here.
    /// </summary>
    public enum States
    {
        [Description("0,25%")]
        TwentyFivePercent = 4,
        [Description("0,10%")]
        TenPercent = 5,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AccuracyParameter>()
            .WithVariableId("Accuracy")
            .WithTitle("Accuracy")
            .WithStates<States>();
    }
}
