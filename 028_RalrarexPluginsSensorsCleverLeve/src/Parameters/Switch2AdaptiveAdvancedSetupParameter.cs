/*
 * Exposes switch 2's adaptive "advanced setup" flag as a boolean parameter. It extends
 * AdaptiveAdvancedSetupParameter for switch 2, and its static builder sets the title, variable id
 * and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2AdaptiveAdvancedSetupParameter : AdaptiveAdvancedSetupParameter, ISwitch2AdaptiveAdvancedSetupParameter
{
    #region Constructors

    public Switch2AdaptiveAdvancedSetupParameter(BooleanParameter parameter) : base(parameter)
    {
    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike its long-valued siblings, this builder is a BoolParameterBuilder, and the
        // constructor takes a BooleanParameter to match. The "(SW2)" suffix on the variable id
        // ties it to switch 2.
        return new BoolParameterBuilder<Switch2AdaptiveAdvancedSetupParameter>()
            .WithTitle("Advanced setup")
            .WithVariableId("Adaptive advanced setup (SW2)")
            .WithSubIndex(0);
    }

    #endregion
}
