/*
 * Declares the ground sensitivity setting as a long parameter in percent, with a minimum limit of
 * 0 and a maximum limit of 100.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class SensitivityGroundParameter : LongParameterDecoratorBase
{
    public SensitivityGroundParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Only the variable id and the title set this builder apart from the crop sensitivity builder,
    /// since the unit and the 0 and 100 limits are the same.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<SensitivityGroundParameter>()
        .WithVariableId("ALGO Sensitivity Ground")
        .WithUnit(Unit.Percentage)
        .WithMaxLimit(100)
        .WithMinLimit(0)
        .WithTitle("Sensitivity ground");
}
