/*
 * Wraps a long device parameter that reports the device's temperature monitoring state, and
 * supplies a builder that configures it. GetBuilder fixes the variable id, title and sub-index
 * 0x2, and the built LongParameter is handed through the constructor to the decorator base.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
    public class TemperatureMonitoringStateParameter :
        LongParameterDecoratorBase,
        ITemperatureMonitoringStateParameter
    {
        public TemperatureMonitoringStateParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<TemperatureMonitoringStateParameter>()
                .WithVariableId("V_DeviceTemperatureMonitoring")
                .WithTitle("Device temperature monitoring state")
                .WithSubIndex(0x2)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.NotTriggered),
                    new DeviceState(1, States.Triggered)
                });

        /// <summary>
        /// Each member carries its human-readable state text in a Description attribute.
        /// </summary>
        public enum States
        {
            [Description("Triggered")]
            Triggered = 0,

            [Description("Not triggered")]
            NotTriggered = 1
        }
    }
}
