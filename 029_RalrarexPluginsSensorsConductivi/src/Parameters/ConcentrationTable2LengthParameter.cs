#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Represents the concentration table 2 length parameter.
/// </summary>
/// <seealso cref="Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterDecoratorBase" />
/// <seealso cref="Ralrarex.Plugins.Sensors.Conductivity.IConcentrationTable2LengthParameter" />
public class ConcentrationTable2LengthParameter : LongParameterDecoratorBase, IConcentrationTable2LengthParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConcentrationTable2LengthParameter"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ConcentrationTable2LengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Gets a builder for the <see cref="ConcentrationTable2LengthParameter"/>.
    /// </summary>
    /// <returns>A <see cref="LongParameterBuilder{TDecorator}"/> for the <see cref="ConcentrationTable2LengthParameter"/>.</returns>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<ConcentrationTable2LengthParameter>()
            .WithVariableId("V_Conc_Table2")
            .WithSubIndex(1)
            .WithMinLimit(2)
            .WithMaxLimit(30)
            .WithTitle("Calibration points");
}
