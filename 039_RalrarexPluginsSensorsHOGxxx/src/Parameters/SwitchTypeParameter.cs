/*
 * Describes the switch type as a long device parameter whose two choices come from its own States
 * enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class SwitchTypeParameter : LongParameterDecoratorBase, ISwitchTypeParameter
{
  public enum States
  {
    [Description("Push / Pull")] PushPull,
    [Description("Solid State")] SolidState,
  }

  public SwitchTypeParameter(LongParameter parameter)
    : base(parameter)
  {
  }

  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new LongParameterBuilder<SwitchTypeParameter>() as IDeviceParameterBuilder;
    // WithStates<States>() builds the state list from the enum itself rather than from explicit
    // DeviceState pairs as in the speed unit parameter; no title is set here.
    return builder.WithVariableId("SDL_DID_SWITCH_TYPE").WithStates<States>();
  }
}
