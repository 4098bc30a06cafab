/*
 * Declares the level correction mode as a long-valued parameter with four named states, bound to
 * sub-index 1 of "V_PV1_Custom_Calibration_Settings"; LinearCalibrationTableLengthParameter uses
 * sub-index 2 of the same variable.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="LevelCorrectionParameter"/>.

/// </summary>

public interface ILevelCorrectionParameter : ILongParameter

{

}

public class LevelCorrectionParameter : LongParameterDecoratorBase, ILevelCorrectionParameter
{
    public LevelCorrectionParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Hides an inherited States member so that GetBuilder picks up this enum; each Description
    /// attribute carries display text that can differ from the member name, for example OnePoint is
    /// labelled "1 point".
    /// </summary>
    public new enum States
    {
        [Description("Disabled")]
        Disabled = 0,

        [Description("1 point")]
        OnePoint = 1,

        [Description("2 point")]
        TwoPoint = 2,

        [Description("Linear")]
        Linear = 3
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LevelCorrectionParameter>()
            .WithVariableId("V_PV1_Custom_Calibration_Settings")
            .WithSubIndex(1)
            .WithTitle("Mode")
            .WithStates<States>();
    }
}
