/*
 * Exposes the device's speed-unit setting as a long parameter whose selected state also sets the
 * display unit. The constructor subscribes to ValueChanged, the handler maps the current state
 * flag onto a Unit, and Dispose removes that subscription again. GetBuilder ties the device
 * variable to a raw-value list of states.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class SpeedUnitParameter : LongParameterDecoratorBase, IHogSpeedUnitParameter
{
  /// <summary>
  /// Only five of these ten states are paired with raw values in GetBuilder; the others stay in the
  /// enum but are not listed there.
  /// </summary>
  public enum States
  {
    [Description("deg/s")] UnitsDegPerSec,
    [Description("deg")] UnitsDeg,
    [Description("rad/s")] UnitRadPerSec,
    [Description("rad")] UnitRad,
    [Description("rpm")] UnitRpm,
    [Description("rev")] UnitRevolution,
    [Description("mm/s")] UnitMmPerSec,
    [Description("mm")] UnitMm,
    [Description("inch/s")] UnitInchPerSec,
    [Description("inch")] UnitInch,
  }

  public SpeedUnitParameter(LongParameter parameter) : base(parameter)
  {
    ValueChanged += SpeedUnitParameter_ValueChanged;
  }

  public override void Dispose()
  {
    // Detaches the handler attached in the constructor, before the base teardown runs.
    ValueChanged -= SpeedUnitParameter_ValueChanged;
    base.Dispose();
  }

  /// <summary>
  /// Runs on each value change and picks Unit from ActualStateFlag, so Unit follows the setting
  /// without callers touching it. Empty cases, and states with no case at all (deg, inch), leave
  /// Unit as it was.
  /// </summary>
  private void SpeedUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
  {
    switch (ActualStateFlag)
    {
      case States.UnitsDegPerSec:
        Unit = Unit.DegreePerSecond;
        break;
      case States.UnitRad:
        break;
      case States.UnitRevolution:
        break;
      case States.UnitMm:
        break;
      case States.UnitRpm:
        Unit = Unit.RoundsPerMin;
        break;
      case States.UnitInchPerSec:
        Unit = Unit.InchPerSecond;
        break;
      case States.UnitMmPerSec:
        Unit = Unit.MillimeterPerSecond;
        break;
      case States.UnitRadPerSec:
        Unit = Unit.RadianPerSecond;
        break;
    }
  }
  
  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new LongParameterBuilder<SpeedUnitParameter>() as IDeviceParameterBuilder;
    // Each DeviceState pairs a raw device value with a state; for example raw 1 is UnitRadPerSec,
    // which the handler above turns into Unit.RadianPerSecond.
    return builder.WithVariableId("SDL_DID_SPEED_UNIT")
      .WithTitle("Speed Unit")
      .WithOverwritingStates(new List<DeviceState>()
      {
        new DeviceState(0, States.UnitRpm),
        new DeviceState(1, States.UnitRadPerSec),
        new DeviceState(2, States.UnitsDegPerSec),
        new DeviceState(3, States.UnitMmPerSec),
        new DeviceState(4, States.UnitInchPerSec),
      });
  }
}
