/*
 * Declares the calibration table length as a long-valued parameter at sub-index 2 of
 * "V_PV1_Custom_Calibration_Settings", beside the correction mode at sub-index 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="LinearCalibrationTableLengthParameter"/>.

/// </summary>

public interface ILinearCalibrationTableLengthParameter : ILongParameter

{

}

public class LinearCalibrationTableLengthParameter : LongParameterDecoratorBase, ILinearCalibrationTableLengthParameter
{
    public LinearCalibrationTableLengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Passes 3 as the minimum and 30 as the maximum to the builder; no States enum is
        // attached, so the value is a plain number rather than a named choice.
        return new LongParameterBuilder<LinearCalibrationTableLengthParameter>()
            .WithVariableId("V_PV1_Custom_Calibration_Settings")
            .WithSubIndex(2)
            .WithMinLimit(3)
            .WithMaxLimit(30)
            .WithTitle("Table length");
    }
}
