/*
 * Derives the output mode from the PWM time period, and applies a chosen mode by rewriting the
 * period, its lower limit and the matching range or zoom parameters. Reading reports PwmMode
 * whenever the period is positive. Writing sets the period to 0.2 or 0, and that period is what
 * the next read tests.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
  public class CalculatedOutputModeParameter : CalculatedLongParameterDecoratorBase
  {
    public CalculatedOutputModeParameter(CalculatedLongParameter parameter) : base(parameter)
    {
      parameter.CalcScaledValueFunc = CalcScaledValueFunc;
      parameter.WriteScaledValueAction = WriteScaledValueAction;
    }

    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
      var pwmTimePeriodParameterSource = GetSourceParameter<PwmTimePeriodParameter>();
      // If the period source cannot be resolved, the write does nothing, and no range or zoom
      // value changes.
      if (pwmTimePeriodParameterSource is null)
      {
        return;
      }

      // Both sides are cast to int. PwmMode is 0 by declaration order, so a written scaled value
      // of 0 selects PWM and any other value selects the else branch.
      if ((int)scaledValue == (int)States.PwmMode)
      {
        // The minimum is raised to 0.2 before the period is set to 0.2, so the new value stays
        // within the limit.
        pwmTimePeriodParameterSource.Limiter.Min = 0.2f;
        pwmTimePeriodParameterSource.ScaledValue = 0.2;
        // Entering PWM mode resets the zoom window to the full span, 0 to 100 percent.
        GetSourceParameter<AnalogZoomFromScaledParameter>().ScaledValue = 0;
        GetSourceParameter<AnalogZoomToScaledParameter>().ScaledValue = 100;
      }
      else
      {
        // The minimum is lowered to 0 first so that a period of 0 is allowed. A period of 0 makes
        // the next calculation report TriggerMode.
        pwmTimePeriodParameterSource.Limiter.Min = 0;
        pwmTimePeriodParameterSource.ScaledValue = 0;
        // Entering trigger mode resets the range window to 0–100 instead of the zoom window.
        GetSourceParameter<RangeMinScaledParameter>().ScaledValue = 0;
        GetSourceParameter<RangeMaxScaledParameter>().ScaledValue = 100;
      }
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
      var pwmTimePeriod = GetSourceParameter<PwmTimePeriodParameter>().Value;
      // Any positive period, such as 0.2, gives PwmMode. A period of zero or below gives
      // TriggerMode.
      if (pwmTimePeriod > 0)
      {
        return (long)States.PwmMode;
      }

      return (long)States.TriggerMode;
    }
    
    /// <summary>
    /// All five parameters that the write action touches are listed as sources, because
    /// GetSourceParameter can only reach declared sources.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
      new CalculatedLongParameterBuilder<CalculatedOutputModeParameter>()
        .WithSubIndex(0)
        .WithTitle("Output mode")
        .WithSourceParameter<PwmTimePeriodParameter>()
        .WithSourceParameter<RangeMinScaledParameter>()
        .WithSourceParameter<RangeMaxScaledParameter>()
        .WithSourceParameter<AnalogZoomFromScaledParameter>()
        .WithSourceParameter<AnalogZoomToScaledParameter>()
        .WithStates<States>();

    /// <summary>
    /// Declaration order makes PwmMode 0 and TriggerMode 1, and the Description attributes supply
    /// the display text for each state.
    /// </summary>
    public enum States
    {
      [Description("PWM mode")]
      PwmMode,
      [Description("Trigger mode")]
      TriggerMode,
    }
  }
}
