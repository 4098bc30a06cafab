/*
 * Describes switch 2's output function as a long parameter whose states come from the nested
 * States enum. It wraps the LongParameter through LongParameterDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2OutputFunctionParameter: LongParameterDecoratorBase, ISwitch2OutputFunctionParameter
{
    /// <summary>
    /// By C# default numbering, Ssc2State is 0 and Ssc2Pwm is 1. The Description attributes hold
    /// the display text.
    /// </summary>
    public enum States
    {    
        [Description("SSC2 State")]
        Ssc2State,

        [Description("SSC2 PWM")]
        Ssc2Pwm
    }

    /// <summary>
    /// Casts the parameter to ILongParameter before handing it to the decorator base.
    /// </summary>
    public Switch2OutputFunctionParameter(LongParameter parameter) : base((ILongParameter)parameter)
    {
    }

    /// <summary>
    /// Unlike the other switch 2 builders, this one is not declared new. It sets no sub-index and
    /// takes its states from the States enum.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2OutputFunctionParameter>()
            .WithTitle("Output Function")
            .WithVariableId("Sw2OutputFunction")
            .WithStates<Switch2OutputFunctionParameter.States>();
}
