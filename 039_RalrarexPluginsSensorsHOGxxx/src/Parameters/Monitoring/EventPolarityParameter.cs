/*
 * Defines the event polarity parameter on top of PolarityParameterBase, wrapping a LongParameter.
 * Its static builder names the device variable, gives the title "Logic" and replaces the default
 * states with an explicit table of raw values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    public class EventPolarityParameter : PolarityParameterBase
    {
        public EventPolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<EventPolarityParameter>()
                .WithVariableId("SDL_DID_EVENT_POLARITY")
                .WithTitle("Logic")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.ActiveHigh),
                    new DeviceState(1, States.ActiveLow)
                });
        }
    }
}
