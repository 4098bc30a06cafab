/*
 * Wraps the device's long States variable and supplies a builder that reads the variable by id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class StatesParameter : LongParameterDecoratorBase, IStatesParameter
    {
        public StatesParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The 1000 ms update interval asks for this value to be refreshed once per second. None of
        /// the other builders shown here set an interval.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<StatesParameter>()
                .WithVariableId("States")
                .WithUpdateIntervalMs(1000);
        }
    }
}
