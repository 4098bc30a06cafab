/*
 * Defines the output level mode as a long parameter that wraps a LongParameter. Its raw device
 * values are tied to named states. The builder links each raw value to a member of States, and
 * each member's Description attribute holds the text to display.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
  public class OutputLevelModeParameter : LongParameterDecoratorBase, IOutputLevelModeParameter
  {
    public OutputLevelModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// HtlP and Ttl get the implicit values 0 and 1. However, the link to device values comes from
    /// the DeviceState entries in GetBuilder, not from these enum values.
    /// </summary>
    public enum States
    {
      [Description("HTL-P")]
      HtlP,

      [Description("TTL")]
      Ttl,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      var builder = new LongParameterBuilder<OutputLevelModeParameter>();
      // Raw value 0 maps to HtlP and raw value 1 maps to Ttl. No state is defined here for any
      // other raw value.
      return builder
        .WithVariableId("SDL_DID_PARAM_OUTPUT_STAGE")
        .WithTitle("Output level mode")
        .WithState(new DeviceState(0, States.HtlP))
        .WithState(new DeviceState(1, States.Ttl));
    }
  }
}
