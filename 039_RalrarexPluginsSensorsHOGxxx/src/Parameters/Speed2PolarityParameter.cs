/*
 * Describes the device variable for the switching logic of speed channel 2. It mirrors speed 1 and
 * uses the same two named states under the title "Logic".
 */
using System.Collections.Generic;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters; 

/// <summary>
/// Builds on PolarityParameterBase with the LongParameter from the constructor. It differs from
/// Speed1PolarityParameter only in its variable id.
/// </summary>
public class Speed2PolarityParameter : PolarityParameterBase
{
    public Speed2PolarityParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw value 0 maps to ActiveHigh and 1 maps to ActiveLow, the same mapping as speed 1. The
        // third DeviceState argument is null in both entries.
        return new LongParameterBuilder<Speed2PolarityParameter>()
            .WithVariableId("SDL_DID_SPEED2_POLARITY")
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0L, States.ActiveHigh, null),
                new DeviceState(1L, States.ActiveLow, null)
            });
    }
}
