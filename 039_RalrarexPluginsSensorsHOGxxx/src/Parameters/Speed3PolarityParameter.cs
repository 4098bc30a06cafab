/*
 * Defines the speed 3 output logic as an integer device parameter built on PolarityParameterBase.
 * Its static builder maps the raw device values to named polarity states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class Speed3PolarityParameter : PolarityParameterBase
{
    /// <summary>
    /// Passes the LongParameter straight to PolarityParameterBase; this class declares no state of
    /// its own.
    /// </summary>
    public Speed3PolarityParameter(
        LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The overwriting states pair raw value 0 with ActiveLow and raw value 1 with ActiveHigh.
    /// These two values therefore carry those state labels instead of plain numbers.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<Speed3PolarityParameter>()
            .WithVariableId("SDL_DID_SPEED3_POLARITY")
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, PolarityParameterBase.States.ActiveLow),
                new DeviceState(1, PolarityParameterBase.States.ActiveHigh)
            });
}
