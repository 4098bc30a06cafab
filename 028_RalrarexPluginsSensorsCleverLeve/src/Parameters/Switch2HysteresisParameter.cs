/*
 * Describes switch 2's hysteresis as a long parameter measured in picofarads. It combines
 * HysteresisParameterBase behaviour with the ISwitch2HysteresisParameter contract.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2HysteresisParameter : HysteresisParameterBase, ISwitch2HysteresisParameter
{
    /// <summary>
    /// Passes the wrapped LongParameter straight to the base and keeps no state of its own.
    /// </summary>
    public Switch2HysteresisParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Besides the variable and sub-index 11 of V_Switch_Hysteresis, this builder sets the unit
    /// shown with the value and the title.
    /// </summary>
    public static new IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2HysteresisParameter>()
        .WithVariableId("V_Switch_Hysteresis")
        .WithUnit(Unit.Picofarad)
        .WithTitle("Hysteresis")
        .WithSubIndex(11);
}
