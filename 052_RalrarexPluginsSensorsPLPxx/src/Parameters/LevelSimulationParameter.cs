/*
 * Declares the simulation mode as a long-valued parameter with five named states, bound to
 * sub-index 12 of "V_Remote_Opperation"; LevelSimulationValueParameter holds a float at sub-index
 * 13 of the same variable.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="LevelSimulationParameter"/>.

/// </summary>

public interface ILevelSimulationParameter : ILongParameter

{

}

public class LevelSimulationParameter : LongParameterDecoratorBase, ILevelSimulationParameter
{
    public LevelSimulationParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Hides an inherited States member so that WithStates&lt;States&gt;() uses these values, 0 to
    /// 4; Description texts such as "Simulation value" for Value are labels distinct from the
    /// member names.
    /// </summary>
    public new enum States
    {
        [Description("Off")]
        Off = 0,

        [Description("Simulation value")]
        Value = 1,

        [Description("Raw value")]
        RawValue = 2,

        [Description("Min. value")]
        MinValue = 3,

        [Description("Max. value")]
        MaxValue = 4
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LevelSimulationParameter>()
            .WithVariableId("V_Remote_Opperation")
            .WithSubIndex(12)
            .WithTitle("Simulation mode")
            .WithStates<States>();
    }
}
