#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Represents the concentration table 3 length parameter.
/// </summary>
/// <seealso cref="Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterDecoratorBase" />
/// <seealso cref="Ralrarex.Plugins.Sensors.Conductivity.IConcentrationTable3LengthParameter" />
public class ConcentrationTable3LengthParameter : LongParameterDecoratorBase, IConcentrationTable3LengthParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConcentrationTable3LengthParameter"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ConcentrationTable3LengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Gets a builder for the <see cref="ConcentrationTable3LengthParameter"/>.
    /// </summary>
    /// <returns>A <see cref="LongParameterBuilder{TDecorator}"/> for the <see cref="ConcentrationTable3LengthParameter"/>.</returns>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<ConcentrationTable3LengthParameter>()
            .WithVariableId("V_Conc_Table3")
            .WithSubIndex(1)
            .WithMinLimit(2)
            .WithMaxLimit(30)
            .WithTitle("Calibration points");
}
