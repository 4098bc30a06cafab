#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Represents the concentration table 1 length parameter.
/// </summary>
/// <seealso cref="Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterDecoratorBase" />
/// <seealso cref="Ralrarex.Plugins.Sensors.Conductivity.IConcentrationTable1LengthParameter" />
public class ConcentrationTable1LengthParameter : LongParameterDecoratorBase, IConcentrationTable1LengthParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConcentrationTable1LengthParameter"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ConcentrationTable1LengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Gets a builder for the <see cref="ConcentrationTable1LengthParameter"/>.
    /// </summary>
    /// <returns>A <see cref="LongParameterBuilder{TDecorator}"/> for the <see cref="ConcentrationTable1LengthParameter"/>.</returns>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<ConcentrationTable1LengthParameter>()
            .WithVariableId("V_Conc_Table1")
            .WithSubIndex(1)
            .WithMinLimit(2)
            .WithMaxLimit(30)
            .WithTitle("Calibration points");
}
