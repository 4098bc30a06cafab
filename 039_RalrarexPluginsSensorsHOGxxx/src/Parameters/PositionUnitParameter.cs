/*
 * Defines the position unit as a long parameter with five named states and keeps the parameter's
 * Unit in step with the selected state. The constructor subscribes to ValueChanged, and the
 * handler maps the current state to a Unit. Dispose unsubscribes before the base cleanup runs. The
 * builder supplies the table from raw values to states that the handler relies on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
  public class PositionUnitParameter : LongParameterDecoratorBase, IHogPositionUnitParameter, IUnitProvidingParameter
  {
    /// <summary>
    /// The explicit values match the raw keys in GetBuilder, so each state's number and its
    /// DeviceState key agree.
    /// </summary>
    public enum States
    {
      [Description("deg")]
      UnitsDeg = 0,

      [Description("rad")]
      UnitRad = 1,

      [Description("rev")]
      Revolutions = 2,

      [Description("mm")]
      UnitMm = 3,

      [Description("inch")]
      UnitInch = 4,
    }

    public PositionUnitParameter(LongParameter parameter) : base(parameter)
    {
      // Unit is refreshed only when ValueChanged is raised, not during construction.
      ValueChanged += PositionUnitParameter_ValueChanged;
    }

    public override void Dispose()
    {
      // Removing the handler undoes the constructor's subscription, so the event no longer holds a
      // reference to this instance.
      ValueChanged -= PositionUnitParameter_ValueChanged;
      base.Dispose();
    }

    private void PositionUnitParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
      // The boxed state is compared with each case label by value. A null flag, or a state outside
      // these five, matches no case and leaves Unit unchanged. For example, raw value 3 maps to
      // UnitMm, so Unit becomes Millimeter.
      var actualState = (Enum)ActualStateFlag;
      switch (actualState)
      {
        case States.UnitsDeg:
          Unit = Unit.Degree;
          break;
        case States.UnitRad:
          Unit = Unit.Radian;
          break;
        case States.Revolutions:
          Unit = Unit.Revolutions;
          break;
        case States.UnitMm:
          Unit = Unit.Millimeter;
          break;
        case States.UnitInch:
          Unit = Unit.Inch;
          break;
      }
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      var builder = new LongParameterBuilder<PositionUnitParameter>();
      // The five entries cover raw values 0 through 4, one for each member of States.
      return builder
        .WithVariableId("SDL_DID_POSITION_UNIT")
        .WithTitle("Position Unit")
        .WithOverwritingStates(new List<DeviceState>
        {
          new DeviceState(0, States.UnitsDeg),
          new DeviceState(1, States.UnitRad),
          new DeviceState(2, States.Revolutions),
          new DeviceState(3, States.UnitMm),
          new DeviceState(4, States.UnitInch),
        });
    }
  }
}
