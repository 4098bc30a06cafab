/*
 * Defines the output filter mode as a long parameter whose value is one of the named States.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output
{
    public class OutputFilterModeParameter : LongParameterDecoratorBase
    {
        public OutputFilterModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The unqualified States here cannot be the enum nested in LedDisplayModeParameter,
        /// because that enum is only reachable through its own class.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputFilterModeParameter>()
                .WithVariableId("ALGO Filter mode")
                .WithTitle("Filter mode")
                .WithStates<States>();
    }
}
