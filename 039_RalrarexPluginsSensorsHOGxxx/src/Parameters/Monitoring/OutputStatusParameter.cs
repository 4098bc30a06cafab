/*
 * Wraps the live output status reading as a long-valued parameter and provides a builder that sets
 * its variable id, title and an update interval of 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    public class OutputStatusParameter : LongParameterDecoratorBase, IOutputStatusParameter
    {
        public OutputStatusParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No states are set here, unlike the event switch that shares this title; the update
            // interval of 1000 milliseconds equals one second.
            return new LongParameterBuilder<OutputStatusParameter>()
                .WithVariableId("SDL_DID_OUTPUT_STATUS")
                .WithTitle("Output status")
                .WithUpdateIntervalMs(1000);
        }
    }
}
