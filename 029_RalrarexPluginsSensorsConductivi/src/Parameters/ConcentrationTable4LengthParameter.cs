#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Represents the concentration table 4 length parameter.
/// </summary>
/// <seealso cref="Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterDecoratorBase" />
/// <seealso cref="Ralrarex.Plugins.Sensors.Conductivity.IConcentrationTable4LengthParameter" />
public class ConcentrationTable4LengthParameter : LongParameterDecoratorBase, IConcentrationTable4LengthParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConcentrationTable4LengthParameter"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ConcentrationTable4LengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Gets a builder for the <see cref="ConcentrationTable4LengthParameter"/>.
    /// </summary>
    /// <returns>A <see cref="LongParameterBuilder{TDecorator}"/> for the <see cref="ConcentrationTable4LengthParameter"/>.</returns>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<ConcentrationTable4LengthParameter>()
            .WithVariableId("V_Conc_Table4")
            .WithSubIndex(1)
            .WithMinLimit(2)
            .WithMaxLimit(30)
            .WithTitle("Calibration points");
}
