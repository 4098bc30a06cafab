/*
 * Declares the boolean switch for the linearisation table. It wraps a BooleanParameter and offers
 * a static builder that sets its variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    /// <summary>
    /// Implements the shared linearisation interface rather than one from this plugin's Interfaces
    /// namespace.
    /// </summary>
    public class LookUpTableEnableParameter : BooleanParameterDecoratorBase, ILinearizationTableEnableParameter
    {
        public LookUpTableEnableParameter(BooleanParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the numeric parameters, no limits or unit are set for this boolean.
            return new BoolParameterBuilder<LookUpTableEnableParameter>()
                .WithVariableId("EnableLookupTable")
                .WithTitle("Linearisation table");
        }
    }
}
