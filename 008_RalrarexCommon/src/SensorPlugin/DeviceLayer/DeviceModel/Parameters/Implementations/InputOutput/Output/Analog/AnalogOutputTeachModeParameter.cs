/*
 * Wraps a long-valued device parameter that chooses how the analog output scaler is taught. Its
 * builder binds it to variable "V_PV_AnalogOutputScalerTeach", sub-index 1, and registers the two
 * teach modes as device states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

public class AnalogOutputTeachModeParameter : LongParameterDecoratorBase, IAnalogOutputTeachModeParameter
{
    public AnalogOutputTeachModeParameter(LongParameter parameter)
        : base(parameter)
    {
        // nothing to do
    }

    #region Parameter states

    /// <summary>
    /// Explicit values fix SinglePoint at 0 and FixedSlopeGradient at 1.
    /// </summary>
    public enum States
    {
        [Description("Single point")]
        SinglePoint = 0,

        [Description("Fixed slope gradient")]
        FixedSlopeGradient = 1
    }
    #endregion

    #region Builder

    public static new IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AnalogOutputTeachModeParameter>()
            .WithVariableId("V_PV_AnalogOutputScalerTeach")
            .WithSubIndex(1)
            .WithTitle("Teach mode")
            .WithState(new DeviceState(1, States.SinglePoint, null))
            .WithState(new DeviceState(2, States.FixedSlopeGradient, null));
    }

    #endregion
}
