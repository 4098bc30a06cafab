/*
 * Describes the standstill dwell time as a long device parameter in microseconds, with no
 * behaviour beyond the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class StandstillDwellTimeParameter : LongParameterDecoratorBase, IStandstillDwellTimeParameter
{
  public StandstillDwellTimeParameter(LongParameter parameter)
    : base(parameter)
  {
  }

  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new LongParameterBuilder<StandstillDwellTimeParameter>() as IDeviceParameterBuilder;
    // Read in the microsecond unit set on the next line, the limits 10 and 1000000 span 10 µs up
    // to 1 s; a change of unit would change what these numbers mean, so the two should be edited
    // together.
    return builder.WithVariableId("SDL_DID_STANDSTILL_DWELL_TIME")
      .WithTitle("Dwell time")
      .WithUnit(Unit.Microsecond)
      .WithMaxLimit(1000000)
      .WithMinLimit(10);
  }
}
