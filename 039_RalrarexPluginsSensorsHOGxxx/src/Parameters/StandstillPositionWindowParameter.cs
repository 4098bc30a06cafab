/*
 * Describes the standstill position window as a float device parameter in degrees, titled Creep
 * window, adding nothing to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class StandstillPositionWindowParameter : FloatParameterDecoratorBase, IStandstillPositionWindowParameter
{
  public StandstillPositionWindowParameter(FloatParameter parameter)
    : base(parameter)
  {
  }

  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new FloatParameterBuilder<StandstillPositionWindowParameter>() as IDeviceParameterBuilder;
    // Unlike the long parameters beside it, this one is built with FloatParameterBuilder, so
    // fractional degrees can be held; the limits run from 0 to 100 in the degree unit set here.
    return builder.WithVariableId("SDL_DID_STANDSTILL_POSITION_WINDOW")
      .WithTitle("Creep window")
      .WithUnit(Unit.Degree)
      .WithMinLimit(0)
      .WithMaxLimit(100);
  }
}
