/*
 * Positions a slider marker over a gauge whose coloured bands are split at a lower and an upper
 * threshold. The value comes either from a long device parameter or from a float value handler,
 * depending on which constructor is used. Change events from that source go through
 * SetValueOnGauge, which raises ConvertedValue. The view must call SetGaugeWidth and
 * SetSliderWidth to fix the pixel scale; until a width is set the multiplier is zero and
 * ConvertedValue stays 0.
 */
using System;

using System.Windows.Media;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.ValueHandler;

using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;

public class LinearGaugeStateIndicatorViewModel : PropertyChangedBase, IDisposable
{
  /// <summary>
  /// Width of the colour blend around each threshold, as a fraction of the gauge; each gradient
  /// offset is the threshold divided by the maximum range, shifted by half of this value either
  /// way.
  /// </summary>
  private const double NormalizedInterpolationSize = 0.04;

  private readonly ILongParameter? _assignedParameter;

  private readonly double _lowerThreshold;

  private readonly double _maxRange;

  private readonly double _minRange;

  private readonly double _upperThreshold;

  private readonly IValueHandler<float>? _valueHandler;


  private double _controlSizeMultiplier;

  private double _gaugeWidth;

  private double _maxRangeControlSize;

  private double _minRangeControlSize;

  private double _sliderWidth;

  private double _value;

  public LinearGaugeStateIndicatorViewModel(
    double minRange, double maxRange, double lowerThreshold, double upperThreshold,
    ILongParameter assignedParameter) {
    _minRange = minRange;
    _assignedParameter = assignedParameter;

    _maxRange = maxRange;

    _upperThreshold = upperThreshold;
    _lowerThreshold = lowerThreshold;

    // Reads the value before subscribing; a parameter value of 0 leaves _value at its initial 0
    // and raises no change notification.
    UpdateValueOnGauge();
    if (_assignedParameter != null)
      _assignedParameter.ValueChanged += AssignedParameter_ValueChanged;
  }

  public LinearGaugeStateIndicatorViewModel(
    double minRange, double maxRange, double lowerThreshold, double upperThreshold,
    IValueHandler<float> valueHandler) {
    _minRange = minRange;
    _maxRange = maxRange;
    _upperThreshold = upperThreshold;

    _valueHandler = valueHandler;
    _lowerThreshold = lowerThreshold;

    _valueHandler.ValueChanged += ValueHandler_ValueChanged;

    SetValueOnGauge(_valueHandler.GetValue());
  }

  // ReSharper disable once UnusedMember.Global
  public double LowerGradientBrushOffset =>
    _lowerThreshold / _maxRange - NormalizedInterpolationSize / 2;

  // ReSharper disable once UnusedMember.Global
  public double MiddleLowerGradientBrushOffset =>
    _lowerThreshold / _maxRange + NormalizedInterpolationSize / 2;

  // ReSharper disable once UnusedMember.Global
  public double MiddleUpperGradientBrushOffset =>
    _upperThreshold / _maxRange - NormalizedInterpolationSize / 2;

  // ReSharper disable once UnusedMember.Global
  public double UpperGradientBrushOffset =>
    _upperThreshold / _maxRange + NormalizedInterpolationSize / 2;

  // ReSharper disable once UnusedMember.Global
  public Color OkColor => SignalColors.OkColor;

  // ReSharper disable once UnusedMember.Global
  public Color WarningColor => SignalColors.WarningColor;

  // ReSharper disable once UnusedMember.Global
  public Color AlertColor => SignalColors.AlertColor;

  // ReSharper disable once UnusedMember.Global
  public double ConvertedValue => CalculateConvertedValue();

  public void Dispose() {
    if (_assignedParameter != null)
      _assignedParameter.ValueChanged -= AssignedParameter_ValueChanged;

    if (_valueHandler != null)
      _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
  }

  public void SetGaugeWidth(double newWidth) {
    _gaugeWidth = newWidth;
    // Pixels per value unit; the range boundaries are scaled by it so that later results are
    // measured in pixels.
    _controlSizeMultiplier = _gaugeWidth / (_maxRange - _minRange);

    _minRangeControlSize = _minRange * _controlSizeMultiplier;
    _maxRangeControlSize = _maxRange * _controlSizeMultiplier;

    NotifyOfPropertyChange(nameof(ConvertedValue));
  }

  public void SetSliderWidth(double newSliderWidth) {
    _sliderWidth = newSliderWidth;

    NotifyOfPropertyChange(nameof(ConvertedValue));
  }

  private void UpdateValueOnGauge() {
    if (_assignedParameter != null)
      SetValueOnGauge(_assignedParameter.Value);
  }

  private double CalculateConvertedValue() {
    // Left edge of the slider, centred on the value in pixels, then clamped so the slider stays
    // inside the range. Example: a range of 20 to 120 with gauge width 200 gives multiplier 2 and
    // bounds 40 and 240. With a 10-pixel slider, value 20 maps to 35, clamps to 40 and returns 0;
    // value 120 maps to 235, clamps to 230 and returns 190.
    var convertedValue = _value * _controlSizeMultiplier - _sliderWidth / 2;

    if (convertedValue < _minRangeControlSize)
      convertedValue = _minRangeControlSize;
    else if (convertedValue > _maxRangeControlSize - _sliderWidth)
      convertedValue = _maxRangeControlSize - _sliderWidth;

    return convertedValue - _minRangeControlSize;
  }

  private void SetValueOnGauge(double value) {
    // Changes smaller than 0.0001 are dropped, so no property change is raised for them.
    if (Math.Abs(_value - value) < 0.0001)
      return;

    _value = value;
    NotifyOfPropertyChange(nameof(ConvertedValue));
  }

  private void AssignedParameter_ValueChanged(object sender,
    ValueChangedEventArgs<object> e) {
    UpdateValueOnGauge();
  }

  private void ValueHandler_ValueChanged(object sender,
    ValueChangedEventArgs<float> e) {
    SetValueOnGauge(e.Value);
  }
}
