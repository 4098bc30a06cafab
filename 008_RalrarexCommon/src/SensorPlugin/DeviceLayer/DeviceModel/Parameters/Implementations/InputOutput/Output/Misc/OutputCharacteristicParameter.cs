/*
 * Wraps a long-valued device parameter as an output characteristic setting and provides a builder
 * that binds it to variable "V_PV_2PointScaler" at sub-index 10. The nested enum names the
 * characteristics, grouped by device family.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;

/// <summary>
/// Adds no members of its own besides the enum and builder, so all value handling comes from the
/// decorator base around the given LongParameter.
/// </summary>
public class OutputCharacteristicParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IOutputCharacteristicParameter
{
    public enum States
    {
        Normal,
        Inverted,

        // The characteristics the OMxx names.
        Rising,
        Falling,
        /// <summary>
        /// The Description text gives a spaced label; the other members carry none.
        /// </summary>
        [Description("Normally de-energized")]
        NormallyDeenergized,
        [Description("Normally energized")]
        NormallyEnergized,

        // The characteristics the OM60 names.
        Linear,
        Invalid,
        [Description("High active")]
        HighActive,
        [Description("Low active")]
        LowActive
    }

    /// <summary>
    /// Sets the builder through an object initializer rather than With calls.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<OutputCharacteristicParameter>
    {
        Id = "V_PV_2PointScaler",
        SubIndex = 10,
        Title = "Inverted characteristic"
    };
}
