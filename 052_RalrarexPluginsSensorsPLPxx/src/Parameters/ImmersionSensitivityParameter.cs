/*
 * Declares the immersion sensitivity parameter as a long-valued device parameter, and supplies a
 * builder that binds it to sub-index 1 of "V_Transducer_Calibration_Settings".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="ImmersionSensitivityParameter"/>.

/// </summary>

public interface IImmersionSensitivityParameter : ILongParameter

{

}

public class ImmersionSensitivityParameter : LongParameterDecoratorBase, IImmersionSensitivityParameter
{
    public ImmersionSensitivityParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Unlike the damping parameter, this chain sets no states and no limits, so the builder gets
    /// only a variable, a sub-index and a title.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ImmersionSensitivityParameter>()
            .WithVariableId("V_Transducer_Calibration_Settings")
            .WithSubIndex(1)
            .WithTitle("Immersion sensitivity");
    }
}
