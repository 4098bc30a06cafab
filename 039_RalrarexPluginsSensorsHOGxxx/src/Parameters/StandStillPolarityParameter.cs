/*
 * Gives the standstill polarity setting a builder that reuses the polarity states of
 * PolarityParameterBase instead of declaring its own enum; the constructor adds nothing to the
 * base.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class StandStillPolarityParameter : PolarityParameterBase
{
  public StandStillPolarityParameter(LongParameter parameter)
    : base(parameter)
  {
  }

  /// <summary>
  /// Hides the base GetBuilder with new, so only calls made through this type get this variable id
  /// and the two-state list, where raw 0 is PositiveLogic and raw 1 is NegativeLogic.
  /// </summary>
  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new LongParameterBuilder<StandStillPolarityParameter>() as IDeviceParameterBuilder;
    return builder.WithVariableId("SDL_DID_STANDSTILL_POLARITY")
      .WithTitle("Logic").WithOverwritingStates(new List<DeviceState>
      {
        new DeviceState(0, PolarityParameterBase.States.PositiveLogic),
        new DeviceState(1, PolarityParameterBase.States.NegativeLogic),
      });
  }
}
