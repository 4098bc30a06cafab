/*
 * Describes the device variable for the switching logic of speed channel 1. The variable holds a
 * whole number, which is shown as one of two named states under the title "Logic".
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
/// Builds on PolarityParameterBase, which receives the LongParameter given to the constructor.
/// </summary>
public class Speed1PolarityParameter : PolarityParameterBase
{
    public Speed1PolarityParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The state list maps raw device value 0 to ActiveHigh and 1 to ActiveLow. A value of 1
        // read from the device is therefore shown as ActiveLow. The third argument is null in both
        // entries, and no min or max limit is set.
        return new LongParameterBuilder<Speed1PolarityParameter>()
            .WithVariableId("SDL_DID_SPEED1_POLARITY")
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0L, States.ActiveHigh, null),
                new DeviceState(1L, States.ActiveLow, null)
            });
    }
}
