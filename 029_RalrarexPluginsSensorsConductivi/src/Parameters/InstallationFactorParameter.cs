/*
 * Declares the installation factor as a float parameter wrapping the FloatParameter given to its
 * constructor, unlike the long-based parameters beside it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class InstallationFactorParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IInstallationFactorParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 9 of V_Adjustment_parameter; no factor or states are set.
        return new FloatParameterBuilder<InstallationFactorParameter>()
            .WithVariableId("V_Adjustment_parameter")
            .WithSubIndex(9)
            .WithTitle("Installation factor");
    }
}
