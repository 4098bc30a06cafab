/*
 * Declares the immersion damping parameter as a long-valued device parameter with an on/off state
 * set, and supplies the builder that binds it to sub-index 1 of "V_Response_delay".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="ImmersionDampingParameter"/>.

/// </summary>

public interface IImmersionDampingParameter : ILongParameter

{

}

public class ImmersionDampingParameter : LongParameterDecoratorBase, IImmersionDampingParameter
{
    public ImmersionDampingParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The new modifier hides an inherited member named States, so WithStates&lt;States&gt;() in
    /// GetBuilder resolves to this two-value enum.
    /// </summary>
    public new enum States
    {
        Disabled = 0,
        Enabled = 1
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ImmersionDampingParameter>()
            .WithVariableId("V_Response_delay")
            .WithSubIndex(1)
            .WithTitle("Immersion damping")
            .WithStates<States>();
    }
}
