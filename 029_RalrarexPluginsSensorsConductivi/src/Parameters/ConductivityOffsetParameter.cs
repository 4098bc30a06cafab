#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Represents the conductivity offset parameter.
/// </summary>
/// <seealso cref="Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float.FloatParameterDecoratorBase" />
/// <seealso cref="Ralrarex.Plugins.Sensors.Conductivity.IConductivityOffsetParameter" />
public class ConductivityOffsetParameter : FloatParameterDecoratorBase, IConductivityOffsetParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConductivityOffsetParameter"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ConductivityOffsetParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Gets a builder for the parameter.
    /// </summary>
    /// <returns>A builder.</returns>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<ConductivityOffsetParameter>()
            .WithVariableId("V_User_Offset")
            .WithSubIndex(1)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithTitle("Conductivity offset");
}
